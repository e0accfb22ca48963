using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// The module's global list of viewers (a vector of ViewerClass*), freed at exit by ud.
    /// </summary>
    [FixedAddressValueType]
    internal static std.cb viewerList;

    internal static unsafe void ud() {
        fixed (std.cb* list = &viewerList)
        {
            if (*(int*)list != 0)
            {
                ViewerAllocatorDeallocate((std.cy*)((nint)list + 12), (ViewerClass**)(*(int*)list), (uint)((*(int*)((nint)list + 8) - *(int*)list) >> 2));
            }
            *(int*)list = 0;
            *(int*)((nint)list + 4) = 0;
            *(int*)((nint)list + 8) = 0;
        }
    }
}
