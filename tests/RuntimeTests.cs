/*
 * Runs the managed module start-up and tear-down: Initialize with a LanguageSupport object,
 * DomainUnload, the two exit-callback lists and the reference-counted lock. The tests share
 * Module1's static state and restore it. NewLanguageSupport calls ResetUninitialized first, tests
 * that start the module unload it again, and tests that force __native_startup_state set it back
 * to __uninitialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public unsafe class RuntimeTests
{
    /// <summary>
    /// Records callback names in the order the exit lists run them.
    /// </summary>
    private static readonly List<string> calls = new List<string>();

    private static void First() { calls.Add("first"); }

    private static void Second() { calls.Add("second"); }

    /// <summary>
    /// Resets the module's uninitialized state before constructing, so each start-up begins from
    /// the same point.
    /// </summary>
    private static b.LanguageSupport* NewLanguageSupport()
    {
        Module1.ResetUninitialized();
        return Module1.LanguageSupportConstruct((b.LanguageSupport*)Module1.@new(4u));
    }

    [Fact]
    public void ModuleStartFinishesEveryStep()
    {
        Module1.Initialize(NewLanguageSupport());
        Assert.Equal(b.Progress.State.Finished, Module1.vtablesState);
        Assert.Equal(b.Progress.State.Finished, Module1.nativeState);
        Assert.Equal(b.Progress.State.Finished, Module1.perProcessState);
        Assert.Equal(b.Progress.State.Finished, Module1.perAppDomainState);
        Assert.Equal(1, Module1.initialized);
        // Initialize must set up both exit lists, create the lock object and register
        // DomainUnload; the final call unloads again so that later tests start clean.
        Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
        Assert.True(Module1.LockObjectExists());
        Assert.Contains(b.ModuleUninitializer._ModuleUninitializer.ToArray(), h => ((EventHandler)h).Method.Name == "DomainUnload");
        Module1.DomainUnload(null, EventArgs.Empty);
    }

    [Fact]
    public void ModuleStartFailureCarriesTheStepMessageAndGivesBackTheDomain()
    {
        b.LanguageSupport* support = NewLanguageSupport();
        int domains = Module1.oh;
        // A native start-up already in progress makes Initialize throw b.ModuleLoadException with
        // that step's message.
        Module1.__native_startup_state = __enative_startup_state.__initializing;
        try
        {
            Module1.Initialize(support);
            Assert.Fail("Initialize should throw");
        }
        catch (b.ModuleLoadException exception)
        {
            Assert.Equal("The C++ module failed to load during native initialization.\n", exception.Message);
        }
        finally
        {
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
        }
        // oh must be back at its value from before the failed call.
        Assert.Equal(domains, Module1.oh);
    }

    [Fact]
    public void ModuleEndRunsExitCallbacksOnceAndResets()
    {
        Module1.Initialize(NewLanguageSupport());
        calls.Clear();
        // Registering an app-domain callback returns 0 on success.
        Assert.Equal(0, Module1._atexit_m_appdomain(&First));
        Module1.DomainUnload(null, EventArgs.Empty);
        // The second DomainUnload must run nothing, so First is recorded once.
        Module1.DomainUnload(null, EventArgs.Empty);
        Assert.Equal(new[] { "first" }, calls);
        // After unloading, the native state is uninitialized, NeedsInitialization is true and the
        // lock object is gone.
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Assert.True(Module1.NeedsInitialization());
        Assert.False(Module1.LockObjectExists());
    }

    [Fact]
    public void ModuleEndLeavesANativeRuntimeItDidNotStart()
    {
        // With the native runtime already marked initialized, Initialize leaves ok false, and
        // DomainUnload keeps the state at __initialized.
        Module1.__native_startup_state = __enative_startup_state.__initialized;
        Module1.Initialize(NewLanguageSupport());
        Assert.False(Module1.ok);
        Module1.DomainUnload(null, EventArgs.Empty);
        Assert.Equal(__enative_startup_state.__initialized, Module1.__native_startup_state);
        Module1.__native_startup_state = __enative_startup_state.__uninitialized;
    }

    [Fact]
    public void ExitListsRunNewestFirstAndGrow()
    {
        calls.Clear();
        Assert.Equal(1, Module1._initatexit_m());
        // A null callback is refused with -1.
        Assert.Equal(-1, Module1._atexit_m(null));
        Assert.Equal(0, Module1._atexit_m(&First));
        for (int i = 0; i < 32; i++)
        {
            Assert.Equal(0, Module1._atexit_m(&Second));
        }
        // After 33 registrations the list size is 64.
        Assert.Equal(64u, Module1.__exit_list_size);
        Module1._exit_callback();
        // Callbacks run newest first: the 32 Second calls, then First.
        Assert.Equal(Enumerable.Repeat("second", 32).Concat(new[] { "first" }), calls);

        calls.Clear();
        Module1._initatexit_app_domain();
        Module1._atexit_m_appdomain(&First);
        Module1._atexit_m_appdomain(&Second);
        Module1._app_exit_callback();
        Assert.Equal(new[] { "second", "first" }, calls);
        // The app-domain list also runs newest first, and its callback leaves no lock object
        // behind.
        Assert.False(Module1.LockObjectExists());
    }

    [Fact]
    public void ExitListGrowsByTwoEntriesWhenOnlyTheSmallerBlockCanBeHad()
    {
        // A full list whose larger growth (capacity * 4 + 2048 bytes) overflows an int.
        const uint capacity = 0x1FFFFE00u;
        Assert.Equal(1, Module1._initatexit_m());
        // Sets the end pointer capacity * 4 bytes past begin, so the list looks full without
        // holding entries; 0x1FFFFE00 * 4 + 2048 is 0x80000000.
        Module1.__onexitend_m = Module1.EncodePointer((void*)((nint)Module1.DecodePointer(Module1.__onexitbegin_m) + capacity * 4));
        Module1.__exit_list_size = capacity;
        Assert.Equal(0, Module1._atexit_m(&First));
        // Registration still succeeds, and the size grows by exactly 2, to 0x1FFFFE02.
        Assert.Equal(capacity + 2, Module1.__exit_list_size);
        // Empties the list again so that _exit_callback calls none of the pretended entries.
        Module1.__onexitend_m = Module1.__onexitbegin_m;
        Module1._exit_callback();
    }

    [Fact]
    public void LockIsReferenceCounted()
    {
        // With no references there is no lock to enter.
        Assert.False(Module1.TryEnterLock());
        Module1.AddLockReference();
        Module1.AddLockReference();
        Assert.True(Module1.TryEnterLock());
        Assert.True(Module1.TryExitLock());
        // One remaining reference keeps the object; removing the last one destroys it, and
        // TryExitLock then fails.
        Module1.RemoveLockReference();
        Assert.True(Module1.LockObjectExists());
        Module1.RemoveLockReference();
        Assert.False(Module1.LockObjectExists());
        Assert.False(Module1.TryExitLock());
    }
}
