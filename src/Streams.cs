using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The codecvt facet, made once for the locales of the module's file buffers.
    /// </summary>
    internal static unsafe std.locale.facet* codecvtFacet;

    /// <summary>
    /// Ends writing: with no converter (+68) or nothing written (+73) there is nothing to do;
    /// otherwise the converter's unshift sequence is written to the file and +73 cleared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FileBufEndWrite(std.ch* t) {
        if (*(int*)((nint)t + 68) == 0 || *(sbyte*)((nint)t + 73) == 0)
        {
            return true;
        }
        sbyte* buffer = stackalloc sbyte[8];
        sbyte* next;
        if (CodecvtUnshift((std.ao*)(*(int*)((nint)t + 68)), (int*)((nint)t + 76), buffer, (sbyte*)((nint)buffer + 8), &next) == 2)
        {
            return false;
        }
        uint num = (uint)((nint)next - (nint)buffer);
        if (num != 0 && fwrite(buffer, 1u, num, (_iobuf*)(*(int*)((nint)t + 84))) != num)
        {
            return false;
        }
        *(sbyte*)((nint)t + 73) = 0;
        return true;
    }

    internal static unsafe std.ao* UseCodecvt(std.locale* _Loc) {
        LockitLock(0);
        try
        {
            if (codecvtFacet == null)
            {
                std.locale.facet* facet = null;
                CodecvtGetcat(&facet, _Loc);
                FacetRegister(facet);
                codecvtFacet = facet;
            }
            return (std.ao*)codecvtFacet;
        }
        finally
        {
            LockitUnlock(0);
        }
    }

    /// <summary>
    /// The stringstream destructor, given its ios part at +88: the string buffer at +12 of the
    /// stream is tidied and destroyed.
    /// </summary>
    internal static unsafe void StringStreamDestroy(std.dc* t) {
        std.dd* ptr = (std.dd*)((nint)t - 76);
        StringBufTidy(ptr);
        StreamBufDestroy((std.ap*)ptr);
    }

    internal static unsafe void FacetNodeDestroy(std._Fac_node* t) {
        std.locale.facet* ptr = FacetDecref((std.locale.facet*)(*(int*)((nint)t + 4)));
        if (ptr != null)
        {
            FacetDestroy(ptr);
            delete(ptr);
        }
    }
}
