internal partial class Module1
{
    internal static int fileBufInitialState;

    internal static unsafe SystemClass* applicationHandle;

    internal static bool oe;

    internal static bool of;

    internal static bool og;

    internal static int oh;

    internal static bool ok;

    internal static unsafe std._Fac_node* oq;

    /// <summary>
    /// Entry count of the process exit list, zeroed by _exit_callback together with both encoded
    /// bounds.
    /// </summary>
    internal static uint __exit_list_size;

    internal static unsafe void* __onexitbegin_m;

    internal static unsafe void* __onexitend_m;

    /// <summary>
    /// zb throws while this is __initializing and moves it from __uninitialized to __initialized,
    /// setting ok only on that move.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;
}
