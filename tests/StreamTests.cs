/*
 * Exercises native stream-buffer routines on Module1 through raw byte offsets in their objects.
 * File-buffer tests bind a buffer to a temporary file, read it with fgetc, and track Eback, Gptr
 * and Egptr through put-back, rebuffering and close. String-buffer tests set the get and put areas
 * by hand, and the facet test runs the exit callback.
 */
using System.IO;
using Xunit;

public unsafe class StreamTests
{
    /// <summary>
    /// Writes the text to a temporary file, opens it, binds an 88-byte buffer to it, and hands the
    /// file back for fgetc.
    /// </summary>
    private static std.ch* OpenFileBuffer(string text, out _iobuf* file)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        file = Module1.OpenFileShared(Native.CString(path), 1, 64);
        Assert.True(file != null);
        std.ch* buffer = Native.Zeroed<std.ch>(88u);
        Module1.FileBufInit(buffer, file, std.ch._Initfl._Openfl);
        return buffer;
    }

    [Fact]
    public void FileBufferReadsThroughTheFileAndPutsBack()
    {
        std.ch* buffer = OpenFileBuffer("hello", out _iobuf* file);
        std.ap* stream = (std.ap*)buffer;
        // FileBufInit leaves the byte at offset 80 set to 1.
        Assert.Equal(1, *(sbyte*)((nint)buffer + 80));
        Module1.FileBufLock(buffer);
        // Reading 'h' leaves "ello" buffered: Gptr sits at Eback + 1 with four characters before
        // Egptr.
        Assert.Equal('h', Module1.fgetc(file));
        Module1.FileBufUnlock(buffer);
        Assert.Equal((nint)Module1.Eback(stream) + 1, (nint)Module1.Gptr(stream));
        Assert.Equal(4, (int)((nint)Module1.Egptr(stream) - (nint)Module1.Gptr(stream)));
        // Putting back the character just read only steps Gptr back to Eback.
        Assert.Equal('h', Module1.FileBufPutBackFail(buffer, 'h'));
        Assert.Equal((nint)Module1.Eback(stream), (nint)Module1.Gptr(stream));
        Assert.Equal('h', Module1.fgetc(file));
        Assert.Equal('e', Module1.fgetc(file));
        // After 'h' and 'e' Gptr is at Eback + 2, so putting back 'x' moves it to Eback + 1 and
        // stores 'x' for the next read.
        Assert.Equal('x', Module1.FileBufPutBackFail(buffer, 'x'));
        Assert.Equal((nint)Module1.Eback(stream) + 1, (nint)Module1.Gptr(stream));
        Assert.Equal('x', Module1.fgetc(file));

        *(int*)((nint)buffer + 68) = 1;
        // With offset 68 nonzero, 'y' is placed at offset 72 inside the object, a second put-back
        // fails, and FileBufResetBack restores the end saved here.
        sbyte* end = Module1.Egptr(stream);
        Assert.Equal('y', Module1.FileBufPutBackFail(buffer, 'y'));
        Assert.Equal((nint)buffer + 72, (nint)Module1.Gptr(stream));
        Assert.Equal(-1, Module1.FileBufPutBackFail(buffer, 'z'));
        Module1.FileBufResetBack(buffer);
        Assert.Equal((nint)end, (nint)Module1.Gptr(stream));
        Assert.Equal((nint)end, (nint)Module1.Egptr(stream));
        *(int*)((nint)buffer + 68) = 0;
        Assert.Equal((nint)buffer, (nint)Module1.FileBufClose(buffer));
    }

    [Fact]
    public void FileBufferSetsItsBufferAndConverter()
    {
        std.ch* buffer = OpenFileBuffer("abcdef", out _iobuf* file);
        std.ap* stream = (std.ap*)buffer;
        // A null buffer of length 0 keeps nothing read ahead, so Gptr equals Egptr after 'a'.
        Assert.Equal((nint)buffer, (nint)Module1.FileBufSetBuffer(buffer, null, 0L));
        Assert.Equal('a', Module1.fgetc(file));
        Assert.Equal((nint)Module1.Gptr(stream), (nint)Module1.Egptr(stream));
        sbyte* own = (sbyte*)Module1.@new(16u);
        // With the 16-byte buffer, "bcdef" is loaded and 'b' is read, which leaves four
        // characters.
        Assert.Equal((nint)buffer, (nint)Module1.FileBufSetBuffer(buffer, own, 16L));
        Assert.Equal('b', Module1.fgetc(file));
        Assert.Equal((nint)own, (nint)Module1.Eback(stream));
        Assert.Equal(4, (int)((nint)Module1.Egptr(stream) - (nint)Module1.Gptr(stream)));

        *(int*)((nint)buffer + 68) = 7;
        // Initialising the converter from a zeroed locale resets offset 68 from 7 to 0.
        Module1.FileBufInitCodecvt(buffer, Native.Zeroed<std.locale>(4u));
        Assert.Equal(0, *(int*)((nint)buffer + 68));

        *(int*)((nint)buffer + 68) = (int)Module1.codecvtFacet;
        *(sbyte*)((nint)buffer + 73) = 1;
        // Closing clears byte 73 and the ints at 68 and 84. A second close returns null but still
        // clears byte 80, and put-back fails after it.
        Assert.Equal((nint)buffer, (nint)Module1.FileBufClose(buffer));
        Assert.Equal(0, *(sbyte*)((nint)buffer + 73));
        Assert.Equal(0, *(int*)((nint)buffer + 68));
        Assert.Equal(0, *(int*)((nint)buffer + 84));
        *(sbyte*)((nint)buffer + 80) = 1;
        Assert.True(Module1.FileBufClose(buffer) == null);
        Assert.Equal(0, *(sbyte*)((nint)buffer + 80));
        Assert.Equal(-1, Module1.FileBufPutBackFail(buffer, 'q'));
    }

    [Fact]
    public void StringBufferPutsBackAndUnderflows()
    {
        std.dd* buffer = Native.Zeroed<std.dd>(68u);
        std.ap* stream = (std.ap*)buffer;
        sbyte* text = Native.CString("abcdefghij");
        Module1.StreamBufInit(stream);
        Module1.Setg(stream, text, text + 2, text + 4);
        // 'b' matches text[1], just before Gptr, so it succeeds. 'x' fails while offset 64 holds 2
        // and succeeds at 0 by overwriting text[0], after which nothing more can go back.
        Assert.Equal('b', Module1.StringBufPutBackFail(buffer, 'b'));
        *(int*)((nint)buffer + 64) = 2;
        Assert.Equal(-1, Module1.StringBufPutBackFail(buffer, 'x'));
        *(int*)((nint)buffer + 64) = 0;
        Assert.Equal('x', Module1.StringBufPutBackFail(buffer, 'x'));
        Assert.Equal((sbyte)'x', text[0]);
        Assert.Equal(-1, Module1.StringBufPutBackFail(buffer, 'y'));

        Module1.Setg(stream, text, text + 4, text + 4);
        Module1.Setp(stream, text + 7, text + 10);
        *(int*)((nint)buffer + 64) = 4;
        // Underflow fails while offset 64 holds 4. At 0 it returns 'e' from text + 4, extends
        // Egptr to the first Setp pointer, text + 7, and records that at offset 60.
        Assert.Equal(-1, Module1.StringBufUnderflow(buffer));
        *(int*)((nint)buffer + 64) = 0;
        Assert.Equal('e', Module1.StringBufUnderflow(buffer));
        Assert.Equal((nint)text + 7, (nint)Module1.Egptr(stream));
        Assert.Equal((int)text + 7, *(int*)((nint)buffer + 60));
    }

    [Fact]
    public void StringBufferTidyFreesOnlyItsOwnBufferOnce()
    {
        std.dd* buffer = Native.Zeroed<std.dd>(68u);
        sbyte* text = (sbyte*)Module1.@new(32u);
        Module1.StreamBufInit((std.ap*)buffer);
        Module1.Setg((std.ap*)buffer, text, text, text + 8);
        // With offset 64 at zero, Tidy drops the pointers without freeing text, so the next
        // 32-byte block is a different one.
        Module1.StringBufTidy(buffer);
        Assert.True(Module1.Eback((std.ap*)buffer) == null);
        Assert.NotEqual((nint)text, (nint)Module1.@new(32u));

        std.dc* stream = Native.Zeroed<std.dc>(176u);
        std.dd* inner = (std.dd*)((nint)stream + 12);
        Module1.StreamBufInit((std.ap*)inner);
        Module1.Setg((std.ap*)inner, text, text, text + 8);
        *(int*)((nint)inner + 64) = 3;
        // With 3 at offset 64, destroying the buffer embedded at byte 12 frees text once and
        // leaves 2, so only one allocation reuses it.
        Module1.StringStreamDestroyBase(stream);
        Assert.True(Module1.Gptr((std.ap*)inner) == null);
        Assert.Equal(2, *(int*)((nint)inner + 64));
        Assert.Equal((nint)text, (nint)Module1.@new(32u));
        Assert.NotEqual((nint)text, (nint)Module1.@new(32u));
    }

    [Fact]
    public void FacetsAreReleasedWhenTheirCountDrops()
    {
        Module1.ReleaseFacets();
        std.locale.facet* once = Native.Zeroed<std.locale.facet>(8u);
        std.locale.facet* twice = Native.Zeroed<std.locale.facet>(8u);
        *(int*)((nint)once + 4) = 1;
        *(int*)((nint)twice + 4) = 2;
        Module1.FacetRegister(once);
        Module1.FacetRegister(twice);
        // Registration prepends: the head node holds twice at offset 4 and links to the node
        // holding once.
        Assert.Equal((int)twice, *(int*)((nint)Module1.oq + 4));
        Assert.Equal((int)once, *(int*)(*(int*)Module1.oq + 4));

        Module1._initatexit_app_domain();
        Module1.RegisterFacetRelease();
        // The exit callback empties the list and drops each count by one. once reaches 0 and is
        // freed.
        Module1._app_exit_callback();
        Assert.True(Module1.oq == null);
        Assert.Equal(0, *(int*)((nint)once + 4));
        Assert.Equal(1, *(int*)((nint)twice + 4));
        Module1.@new(8u); // the last node, freed after its facet
        Assert.Equal((nint)once, (nint)Module1.@new(8u));
        Module1.codecvtFacet = null;
    }
}
