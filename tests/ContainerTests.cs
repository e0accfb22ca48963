/*
 * Exercises the module's native string, pair-vector, viewer-list and text-file-reader routines by
 * building objects with Module1.@new and reading their fields back at fixed offsets. A string is
 * 28 bytes, with its data pointer at 0, its length at 16 and its capacity at 20. A pair is two
 * strings at 0 and 28, 56 bytes in all, and a vector holds first, last and end pointers at 0, 4
 * and 8. The helpers below bake in these layouts and 32-bit pointers, so any change to the native
 * structures must be mirrored here.
 */
using Xunit;

public unsafe class ContainerTests
{
    private static std.cv* Pair(string first, string second)
    {
        // Allocates 56 bytes, the size of two 28-byte strings, and fills them through the overload
        // below.
        return Pair((std.cv*)Module1.@new(56u), first, second);
    }

    /// <summary>
    /// Constructs the first string at offset 0 and the second at 28 in storage the caller supplies,
    /// so it can also initialize slots inside an existing array.
    /// </summary>
    private static std.cv* Pair(std.cv* pair, string first, string second)
    {
        Module1.StringConstruct((std.am*)pair, Native.CString(first));
        Module1.StringConstruct((std.am*)((nint)pair + 28), Native.CString(second));
        return pair;
    }

    private static string PairText(std.cv* pair)
    {
        // Joins key and value with "=", so a pair of two empty strings reads as "=".
        return Native.Text((std.am*)pair) + "=" + Native.Text((std.am*)((nint)pair + 28));
    }

    private static std.cv* Element(std.ct* vector, int index)
    {
        // Reads the vector's first pointer as an int and steps 56 bytes per pair; no count is
        // consulted, so callers keep index below Count.
        return (std.cv*)(*(int*)vector + index * 56);
    }

    private static int Count(std.ct* vector)
    {
        // Divides the byte distance from first (offset 0) to last (offset 4) by the 56-byte pair
        // size; a zeroed vector gives 0.
        return (*(int*)((nint)vector + 4) - *(int*)vector) / 56;
    }

    [Fact]
    public void StringsAssignAppendAndTidy()
    {
        std.am* s = Native.String("hello");
        Assert.Equal("hello", Native.Text(s));
        // A new short string keeps capacity 15 at offset 20, so it is using the inline buffer.
        Assert.Equal(15, *(int*)((nint)s + 20));
        // sh is given a pointer one past the start of s's own data and a count of 3, so source and
        // destination overlap; the result must still be "ell".
        Module1.sh(s, Module1.StringData(s) + 1, 3u);
        Assert.Equal("ell", Native.Text(s));
        std.am* heap = Native.String("a string longer than fifteen");
        Module1.StringCopyAssign(s, heap);
        Module1.StringAppendChar(s, (sbyte)'!');
        Assert.Equal("a string longer than fifteen!", Native.Text(s));
        // The 29 characters exceed the inline capacity of 15, so the capacity must have grown to
        // at least 29.
        Assert.True(*(int*)((nint)s + 20) >= 29);
        // After StringTidy the string is empty and back at capacity 15.
        Module1.StringTidy(s);
        Assert.Equal("", Native.Text(s));
        Assert.Equal(15, *(int*)((nint)s + 20));
    }

    [Fact]
    public void StringsMoveAssignFromInlineAndHeapSources()
    {
        std.am* target = Native.String("old value that lives on the heap");
        std.am* heap = Native.String("another value on the heap");
        // Remembers the heap source's data pointer so the move can be checked to take over that
        // buffer rather than copy it.
        int buffer = *(int*)heap;
        Module1.StringMoveAssign(target, heap);
        Assert.Equal("another value on the heap", Native.Text(target));
        Assert.Equal(buffer, *(int*)target);
        Assert.Equal("", Native.Text(heap));
        // Moving from a short inline source brings the capacity back to 15, so the target no
        // longer keeps its heap buffer.
        Module1.StringMoveAssign(target, Native.String("abc"));
        Assert.Equal("abc", Native.Text(target));
        Assert.Equal(15, *(int*)((nint)target + 20));
    }

    [Fact]
    public void StringsFindAndCompare()
    {
        std.am* s = Native.String("find the needle here");
        // In "find the needle here" the n of needle is at 9, and searching "e" from 10 finds the e
        // at 10 itself, so the start position is inclusive.
        Assert.Equal(9u, Module1.StringFind(s, Native.CString("needle"), 0u));
        Assert.Equal(10u, Module1.StringFind(s, Native.CString("e"), 10u));
        // Not found is reported as uint.MaxValue.
        Assert.Equal(uint.MaxValue, Module1.StringFind(s, Native.CString("absent"), 0u));
        // With "xyzh" the first matching character is the h at 6; with "dl" from 4 the answer is
        // the d at 12, and the d at 3 before the start is skipped.
        Assert.Equal(6u, Module1.StringFindFirstOf(s, Native.CString("xyzh"), 0u));
        Assert.Equal(12u, Module1.StringFindFirstOf(s, Native.String("dl"), 4u));
        Assert.Equal(uint.MaxValue, Module1.StringFindFirstOf(s, Native.CString("xyz"), 0u));
        // StringNotEqual compares length as well as content, so both a prefix and a longer string
        // count as different.
        Assert.False(Module1.StringNotEqual(s, Native.CString("find the needle here")));
        Assert.True(Module1.StringNotEqual(s, Native.CString("find")));
        Assert.True(Module1.StringNotEqual(s, Native.CString("find the needle here!")));
        // The last character at 19 is inside the string; the position one past the end at 20 is
        // not.
        Assert.True(Module1.StringInside(s, Module1.StringData(s) + 19));
        Assert.False(Module1.StringInside(s, Module1.StringData(s) + 20));
        Assert.Equal(-1, Module1.CompareChars(Native.CString("ab"), Native.CString("ac"), 2u));
        // The UTF-8 encoding of é starts with byte 0xC3, which compares greater than 'a' (0x61),
        // so CompareChars treats bytes as unsigned.
        Assert.Equal(1, Module1.CompareChars(Native.CString("\u00e9"), Native.CString("a"), 1u));
        Assert.Equal(0, Module1.CompareChars(Native.CString("ab"), Native.CString("ab"), 2u));
        // A count of 0 compares nothing and gives 0 even for different strings.
        Assert.Equal(0, Module1.CompareChars(Native.CString("a"), Native.CString("b"), 0u));
    }

    [Fact]
    public void ViewerListGrowsTakesItsOwnElementAndIsFreed()
    {
        // viewerList is a static field of Module1, so it is pinned with fixed and its own address
        // is passed.
        fixed (std.cb* list = &Module1.viewerList)
        {
            // ud is called here and again at the end; after the second call, first and last both
            // read zero.
            Module1.ud();
            int pushed = 0;
            do
            {
                ViewerClass* viewer = (ViewerClass*)Module1.@new(528u);
                Module1.ViewerListPushBack(list, &viewer);
                // After each push, the slot just before last holds the viewer that was just
                // pushed.
                Assert.Equal((int)viewer, *(int*)(*(int*)((nint)list + 4) - 4));
                pushed++;
            }
            while (pushed < 10 || *(int*)((nint)list + 4) != *(int*)((nint)list + 8));
            int third = *(int*)(*(int*)list + 8);
            // Pushes a pointer to the list's own third slot while the list is full; the value
            // stored after growth must still equal third.
            Module1.ViewerListPushBack(list, (ViewerClass**)(*(int*)list + 8));
            Assert.Equal((pushed + 1) * 4, *(int*)((nint)list + 4) - *(int*)list);
            Assert.Equal(third, *(int*)(*(int*)((nint)list + 4) - 4));
            Module1.ud();
            Assert.Equal(0, *(int*)list);
            Assert.Equal(0, *(int*)((nint)list + 4));
        }
    }

    [Fact]
    public void PairVectorsPushMoveCopyAndTidy()
    {
        std.ct* vector = Native.Zeroed<std.ct>(16u);
        for (int i = 0; i < 6; i++)
        {
            // Six distinct pairs give known contents at indexes 0 to 5.
            Module1.PairVectorPushBack(vector, Pair("key" + i, "value" + i));
        }
        // Fills to capacity so that the aliasing push below forces growth.
        while (*(int*)((nint)vector + 4) != *(int*)((nint)vector + 8))
        {
            Module1.PairVectorPushBack(vector, Pair("more", "pairs"));
        }
        int count = Count(vector);
        // Pushes an element of the same vector while it is full; the copy that lands at index
        // count must still read key2=value2.
        Module1.PairVectorPushBack(vector, Element(vector, 2));
        Assert.Equal(count + 1, Count(vector));
        Assert.Equal("key0=value0", PairText(Element(vector, 0)));
        Assert.Equal("key5=value5", PairText(Element(vector, 5)));
        Assert.Equal("key2=value2", PairText(Element(vector, count)));

        // Room for two pairs, constructed empty so that CopyPairs can assign into them.
        std.cv* copies = (std.cv*)Module1.@new(112u);
        Pair(copies, "", "");
        Pair((std.cv*)((nint)copies + 56), "", "");
        // CopyPairs copies the range [0, 2) and returns one past the last pair written, copies +
        // 112.
        Assert.Equal((nint)copies + 112, (nint)Module1.CopyPairs(Element(vector, 0), Element(vector, 2), copies));
        Assert.Equal("key1=value1", PairText((std.cv*)((nint)copies + 56)));
        // MovePairs moves [3, 5) over the two copies, leaving element 4 with two empty strings,
        // which reads as "=".
        Module1.MovePairs(Element(vector, 3), Element(vector, 5), copies);
        Assert.Equal("key3=value3", PairText(copies));
        Assert.Equal("key4=value4", PairText((std.cv*)((nint)copies + 56)));
        Assert.Equal("=", PairText(Element(vector, 4)));

        std.ct* other = Native.Zeroed<std.ct>(16u);
        // Move assignment transfers all count + 1 pairs and leaves the source's first pointer
        // zero.
        Module1.VectorMoveAssign(other, vector);
        Assert.Equal(count + 1, Count(other));
        Assert.Equal(0, *(int*)vector);
        // After VectorTidy, both first and end are zero.
        Module1.VectorTidy(other);
        Assert.Equal(0, *(int*)other);
        Assert.Equal(0, *(int*)((nint)other + 8));
    }

    [Fact]
    public void TextFileReaderAssignCopiesShorterLongerAndEqualSources()
    {
        TextFileReader* target = Reader(false, 2);
        TextFileReader* longer = Reader(true, 5);
        // A 5-pair source assigned into a 2-pair target grows the target vector, and the open flag
        // and the "name" string at offset 60 are copied.
        Module1.TextFileReaderAssign(target, longer);
        Assert.True(Module1.TextFileReaderIsOpen(target));
        Assert.Equal("name", Native.Text((std.am*)((nint)target + 60)));
        // The reader's pair vector sits at offset 116.
        std.ct* pairs = (std.ct*)((nint)target + 116);
        Assert.Equal(5, Count(pairs));
        Assert.Equal("key4=value4", PairText(Element(pairs, 4)));

        // A shorter source shrinks the target to 2 pairs and clears the open flag.
        Module1.TextFileReaderAssign(target, Reader(false, 2));
        Assert.False(Module1.TextFileReaderIsOpen(target));
        Assert.Equal(2, Count(pairs));
        // Growing back to 4 pairs must bring over every new pair up to key3=value3.
        Module1.TextFileReaderAssign(target, Reader(false, 4));
        Assert.Equal(4, Count(pairs));
        Assert.Equal("key3=value3", PairText(Element(pairs, 3)));
        // A source with an equal count replaces the 4 pairs, and element 0 reads the new source's
        // key0=value0.
        Module1.TextFileReaderAssign(target, Reader(true, 4));
        Assert.Equal(4, Count(pairs));
        Assert.Equal("key0=value0", PairText(Element(pairs, 0)));
    }

    /// <summary>
    /// Builds a zeroed 132-byte reader: byte 0 is the open flag, strings sit at 4, 32, 60 and 88
    /// (60 holds "name", the others "field"), and pairs are pushed into the vector at 116.
    /// </summary>
    private static TextFileReader* Reader(bool open, int pairs)
    {
        TextFileReader* reader = Native.Zeroed<TextFileReader>(132u);
        *(byte*)reader = (byte)(open ? 1 : 0);
        for (int offset = 4; offset <= 88; offset += 28)
        {
            Module1.StringConstruct((std.am*)((nint)reader + offset), Native.CString(offset == 60 ? "name" : "field"));
        }
        for (int i = 0; i < pairs; i++)
        {
            Module1.PairVectorPushBack((std.ct*)((nint)reader + 116), Pair("key" + i, "value" + i));
        }
        return reader;
    }
}
