/*
 * Runs the module's managed startup and shutdown. zb steps through the vtable, native, per-process
 * and per-domain phases in order, recording each phase in a progress state and first rooting a
 * failure message that names it. Two exit lists, one for the process and one for the domain, hold
 * encoded function pointers added by _atexit_m and _atexit_m_appdomain. Their callbacks run each
 * list once through RunExitList, newest entry first, then reset it. A GCHandle kept in lockHandle
 * holds a lock object between AllocLockHandle and FreeLockHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The body of LanguageSupport's initialization. Each step puts its failure message in the root
    /// before it starts, so a throw is reported with the message of the step that failed.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void zb(b.LanguageSupport* t) {
        // Read first because the branch below initializes the default domain only when running in
        // a non-default one.
        isDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
        GcRootSet((dr*)t, "The C++ module failed to load during vtable initialization.\n");
        vtablesState = b.Progress.State.Started;
        vtablesState = b.Progress.State.Finished;
        if (!isDefaultDomain && NeedsInitialization())
        {
            InitializeDefaultAppDomain(t);
        }
        // Set before the native phase; ze checks it, so the default domain is uninitialized only
        // once zb has got this far.
        of = true;
        if (yk())
        {
            GcRootSet((dr*)t, "The C++ module failed to load during native initialization.\n");
            nativeState = b.Progress.State.Started;
            // Reaching here while still __initializing throws; only __uninitialized moves to
            // __initialized and sets ok, so an already initialized state changes nothing but og.
            if (__native_startup_state == __enative_startup_state.__initializing)
            {
                throw new InvalidOperationException("Native start-up is already in progress.");
            }
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                __native_startup_state = __enative_startup_state.__initialized;
                ok = true;
            }
            og = true;
            nativeState = b.Progress.State.Finished;
        }
        if (yj())
        {
            GcRootSet((dr*)t, "The C++ module failed to load during process initialization.\n");
            perProcessState = b.Progress.State.Started;
            _initatexit_m();
            oe = true;
            perProcessState = b.Progress.State.Finished;
        }
        // Unlike the two phases above, this one has no guard and always runs.
        GcRootSet((dr*)t, "The C++ module failed to load during appdomain initialization.\n");
        perAppDomainState = b.Progress.State.Started;
        _initatexit_app_domain();
        RegisterFacetRelease();
        RegisterExitCleanup();
        perAppDomainState = b.Progress.State.Finished;
        // initialized is set last, so it stays unset if any step above throws.
        InitializeUninitializer(t);
        initialized = 1;
    }

    /// <summary>
    /// The module has per-process initializers (its exit list).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool yj() {
        // Constant true, so zb always runs its per-process phase.
        return true;
    }

    /// <summary>
    /// The module has native initializers (its C++ globals).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool yk() {
        // Constant true, so zb always runs its native phase.
        return true;
    }

    /// <summary>
    /// Runs the keep-alive callback in the default domain, which here is the only one.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void yn() {
        KeepAliveCallback(null);
    }

    [SecurityCritical]
    internal static unsafe void ze() {
        if (of)
        {
            UninitializeDefaultDomain(null);
        }
    }

    [SecurityCritical]
    internal static unsafe void AllocLockHandle(object value) {
        // The handle is a normal one, so the object stays reachable until FreeLockHandle frees it.
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    [SecurityCritical]
    internal static object GetLockObject() {
        // A null handle gives null rather than an exception.
        ValueType handle = GetLockObjectHandle();
        return (handle != null) ? ((GCHandle)handle).Target : null;
    }

    [SecurityCritical]
    internal static unsafe void FreeLockHandle() {
        // Needs a handle made by AllocLockHandle; the pointer is cleared afterward.
        GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
        lockHandle = null;
    }

    [SecurityCritical]
    internal static unsafe int _atexit_m(delegate*<void> func) {
        // Entries are stored encoded, and RunExitList decodes each one before calling it.
        delegate*<void> encoded = (delegate*<void>)EncodePointer((void*)func);
        fixed (uint* size = &__exit_list_size)
        fixed (void** end = &__onexitend_m)
        fixed (void** begin = &__onexitbegin_m)
        {
            return _atexit_helper(encoded, size, end, begin);
        }
    }

    [SecurityCritical]
    internal static unsafe int _atexit_m_appdomain(delegate*<void> func) {
        delegate*<void> encoded = (delegate*<void>)EncodePointer((void*)func);
        fixed (uint* size = &__exit_list_size_app_domain)
        fixed (void** end = &__onexitend_app_domain)
        fixed (void** begin = &__onexitbegin_app_domain)
        {
            return _atexit_helper(encoded, size, end, begin);
        }
    }

    [SecurityCritical]
    internal static unsafe void _exit_callback() {
        // A null begin means the list is empty or has already run, so repeat calls do nothing.
        if (__onexitbegin_m != null)
        {
            RunExitList(__onexitbegin_m, __onexitend_m);
            __onexitbegin_m = null;
            __onexitend_m = null;
            __exit_list_size = 0u;
            TerminateLock();
        }
    }

    [SecurityCritical]
    internal static unsafe void _app_exit_callback() {
        if (__onexitbegin_app_domain != null)
        {
            RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
            __onexitbegin_app_domain = null;
            __onexitend_app_domain = null;
            __exit_list_size_app_domain = 0u;
            TerminateLock();
        }
    }

    /// <summary>
    /// Calls the encoded 4-byte entries of an exit list from the newest to the oldest, then frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void RunExitList(void* encodedBegin, void* encodedEnd) {
        void* begin = DecodePointer(encodedBegin);
        // Each entry is 4 bytes and the end is exclusive: with begin at 1000 and end at 1012, the
        // entries at 1008, 1004 and 1000 run in that order.
        for (nint entry = (nint)DecodePointer(encodedEnd) - 4; entry >= (nint)begin; entry -= 4)
        {
            ((delegate*<void>)DecodePointer((void*)(*(int*)entry)))();
        }
        // The list block is freed with Marshal.FreeHGlobal once every entry has run.
        Marshal.FreeHGlobal(new IntPtr(begin));
    }
}
