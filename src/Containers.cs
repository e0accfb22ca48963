/*
 * Works on raw 32-bit layouts of a string, a vector of viewer pointers and a vector of 56-byte
 * string pairs, all through fixed offsets. A string keeps its characters at +0 (inline while
 * capacity is below 16, otherwise a heap pointer), its size at +16 and its capacity at +20. Each
 * vector keeps first, last and end-of-storage pointers at +0, +4 and +8, with its allocator at
 * +12. Every string write goes through StringGrow, then memmove, then StringSetSize, so the
 * terminator always follows the new size. Vector growth gets a capacity from VectorGrowTo, moves
 * the elements into new storage and frees the old storage.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The module's global list of viewers (a vector of ViewerClass*), freed at exit by ud.
    /// </summary>
    [FixedAddressValueType]
    internal static std.cb viewerList;

    /// <summary>
    /// The count passed to the allocator is the capacity, (end - first) / 4. For example, first
    /// 0x1000 and end 0x1010 give 4 pointers.
    /// </summary>
    internal static unsafe void ud() {
        fixed (std.cb* list = &viewerList)
        {
            // All three pointers are zeroed afterwards, so a second call finds first == 0 and
            // frees nothing.
            if (*(int*)list != 0)
            {
                ViewerAllocatorDeallocate((std.cy*)((nint)list + 12), (ViewerClass**)(*(int*)list), (uint)((*(int*)((nint)list + 8) - *(int*)list) >> 2));
            }
            *(int*)list = 0;
            *(int*)((nint)list + 4) = 0;
            *(int*)((nint)list + 8) = 0;
        }
    }

    /// <summary>
    /// The characters of a string: the inline buffer below capacity 16, else the heap pointer at 0.
    /// </summary>
    internal static unsafe sbyte* StringData(std.am* t) {
        // The heap pointer at +0 is only valid once capacity reaches 16. Below that, the 16 bytes
        // themselves hold up to 15 characters and the terminator.
        return (16u <= *(uint*)((nint)t + 20)) ? ((sbyte*)(*(int*)t)) : ((sbyte*)t);
    }

    /// <summary>
    /// Makes room for _Newsize characters and a terminator. A new heap buffer takes the capacity
    /// grown by half (or what is needed) and keeps the first _Keep characters.
    /// </summary>
    internal static unsafe void StringGrow(std.am* t, uint _Newsize, uint _Keep) {
        if (_Newsize > 4294967294u)
        {
            ThrowLengthError((sbyte*)Marshal.StringToHGlobalAnsi("string too long"));
        }
        // The check against capacity leaves a large enough buffer untouched, including its
        // contents beyond _Keep.
        uint capacity = *(uint*)((nint)t + 20);
        if (capacity < _Newsize)
        {
            uint grown = capacity + capacity / 2u;
            // This takes the larger of _Newsize rounded up to end in binary 1111 and the capacity
            // grown by half. For capacity 15 and _Newsize 20: grown is 22 and 20 | 15 is 31, so 31
            // is taken and 32 bytes are allocated. If grown wraps below capacity, the rounded
            // _Newsize is used.
            uint num = ((_Newsize | 15u) > grown || grown < capacity) ? (_Newsize | 15u) : grown;
            sbyte* ptr = (sbyte*)@new(num + 1u);
            // The copy must come before the pointer at +0 and the capacity at +20 are rewritten.
            // StringData still points at the old buffer here, and storing the pointer would
            // overwrite the first inline bytes.
            memmove(ptr, StringData(t), _Keep);
            // Only a heap buffer is freed. An inline buffer is part of the string itself.
            if (16u <= capacity)
            {
                delete((void*)(*(int*)t));
            }
            *(int*)t = (int)ptr;
            *(int*)((nint)t + 20) = (int)num;
        }
    }

    /// <summary>
    /// Writes the size at +16 and a zero byte right after the last character.
    /// </summary>
    internal static unsafe void StringSetSize(std.am* t, uint _Newsize) {
        *(int*)((nint)t + 16) = (int)_Newsize;
        *(sbyte*)((nint)StringData(t) + (nint)_Newsize) = 0;
    }

    /// <summary>
    /// Assigns _Count characters from _Ptr. A source inside this string is taken as a substring of
    /// it, so it is read before anything moves.
    /// </summary>
    internal static unsafe std.am* sh(std.am* t, sbyte* _Ptr, uint _Count) {
        if (StringInside(t, _Ptr))
        {
            // The offset is the source's distance from the start of this string's own characters.
            return sh(t, t, (uint)((nint)_Ptr - (nint)StringData(t)), _Count);
        }
        // Nothing is kept (_Keep 0) because every character is replaced.
        StringGrow(t, _Count, 0u);
        memmove(StringData(t), _Ptr, _Count);
        StringSetSize(t, _Count);
        return t;
    }

    /// <summary>
    /// Assigns at most _Count characters of _Right from _Roff; past the size is out of range.
    /// </summary>
    internal static unsafe std.am* sh(std.am* t, std.am* _Right, uint _Roff, uint _Count) {
        uint size = *(uint*)((nint)_Right + 16);
        if (size < _Roff)
        {
            ThrowOutOfRange((sbyte*)Marshal.StringToHGlobalAnsi("invalid string position"));
        }
        // This is the shorter of what remains and _Count. For size 10, _Roff 4 and _Count
        // uint.MaxValue, num is 6.
        uint num = ((size - _Roff < _Count) ? (size - _Roff) : _Count);
        // Assigning a string a part of itself needs no growth, because num is no more than the
        // size already held. memmove handles the overlap when copying toward the front.
        if ((nint)t == (nint)_Right)
        {
            memmove(StringData(t), (sbyte*)((nint)StringData(t) + (nint)_Roff), num);
        }
        else
        {
            StringGrow(t, num, 0u);
            memmove(StringData(t), (sbyte*)((nint)StringData(_Right) + (nint)_Roff), num);
        }
        StringSetSize(t, num);
        return t;
    }

    internal static unsafe std.am* rn(std.am* t, uint _Count, sbyte _Ch) {
        uint size = *(uint*)((nint)t + 16);
        // Rejects any append that would make the size exceed 4294967294. Written as a subtraction,
        // the test cannot wrap around.
        if (4294967294u - size < _Count)
        {
            ThrowLengthError((sbyte*)Marshal.StringToHGlobalAnsi("string too long"));
        }
        // The existing size characters are kept, so they survive a reallocation before the _Count
        // copies of _Ch are written after them.
        StringGrow(t, size + _Count, size);
        sbyte* ptr = StringData(t);
        for (uint num = 0u; num < _Count; num++)
        {
            *(sbyte*)((nint)ptr + (nint)(size + num)) = _Ch;
        }
        StringSetSize(t, size + _Count);
        return t;
    }

    /// <summary>
    /// Compares at most _N0 characters from _Off with _Count characters at _Ptr: the characters
    /// first, then the lengths.
    /// </summary>
    internal static unsafe int vt(std.am* t, uint _Off, uint _N0, sbyte* _Ptr, uint _Count) {
        uint size = *(uint*)((nint)t + 16);
        if (size < _Off)
        {
            ThrowOutOfRange((sbyte*)Marshal.StringToHGlobalAnsi("invalid string position"));
        }
        // The compared part of this string is clamped to what remains after _Off.
        uint num = ((size - _Off < _N0) ? (size - _Off) : _N0);
        int result = CompareChars((sbyte*)((nint)StringData(t) + (nint)_Off), _Ptr, (num < _Count) ? num : _Count);
        if (result != 0)
        {
            return result;
        }
        // A shorter equal prefix orders first. For "abc" against "abcd", num is 3 and _Count is 4,
        // giving -1.
        return (num < _Count) ? (-1) : ((num != _Count) ? 1 : 0);
    }

    /// <summary>
    /// Finds the first position at or after _Off where the _Count characters at _Ptr occur, or
    /// returns uint.MaxValue.
    /// </summary>
    internal static unsafe uint ws(std.am* t, sbyte* _Ptr, uint _Off, uint _Count) {
        uint size = *(uint*)((nint)t + 16);
        if (_Count == 0)
        {
            // An empty pattern is found at _Off itself, as long as _Off does not pass the end.
            return (_Off <= size) ? _Off : uint.MaxValue;
        }
        if (_Off < size && _Count <= size - _Off)
        {
            sbyte* ptr = StringData(t);
            // The last start tried is size - _Count. For size 5 and _Count 2, the starts are 0 to
            // 3.
            for (uint num = _Off; num <= size - _Count; num++)
            {
                if (CompareChars((sbyte*)((nint)ptr + (nint)num), _Ptr, _Count) == 0)
                {
                    return num;
                }
            }
        }
        return uint.MaxValue;
    }

    /// <summary>
    /// Returns the first position at or after _Off whose character is one of the _Count characters
    /// at _Ptr, or uint.MaxValue. An empty set never matches.
    /// </summary>
    internal static unsafe uint wt(std.am* t, sbyte* _Ptr, uint _Off, uint _Count) {
        uint size = *(uint*)((nint)t + 16);
        if (_Count != 0)
        {
            sbyte* ptr = StringData(t);
            for (uint num = _Off; num < size; num++)
            {
                if (memchr(_Ptr, (byte)(*(sbyte*)((nint)ptr + (nint)num)), _Count) != null)
                {
                    return num;
                }
            }
        }
        return uint.MaxValue;
    }

    /// <summary>
    /// New capacity for a vector of _Size elements that must take _Count more: the capacity grown
    /// by half, or what is needed when that is more. Past _Max elements the length is refused.
    /// </summary>
    internal static unsafe uint VectorGrowTo(uint _Size, uint _Capacity, uint _Count, uint _Max) {
        if (_Max - _Size < _Count)
        {
            ThrowLengthError((sbyte*)Marshal.StringToHGlobalAnsi("vector<T> too long"));
        }
        // If growing by half would pass _Max, num becomes 0 and the needed size is used instead.
        // The result is therefore never more than _Max.
        uint num = ((_Max - _Capacity / 2u < _Capacity) ? 0u : (_Capacity + _Capacity / 2u));
        // For size 4, capacity 4 and _Count 1: grown is 6, which is at least 5, so 6 is returned.
        return (num < _Size + _Count) ? (_Size + _Count) : num;
    }

    /// <summary>
    /// Makes room for _Count more viewer pointers. Size and capacity are counted in 4-byte
    /// elements.
    /// </summary>
    internal static unsafe void tg(std.cb* t, uint _Count) {
        uint size = (uint)((*(int*)((nint)t + 4) - *(int*)t) >> 2);
        uint capacity = (uint)((*(int*)((nint)t + 8) - *(int*)t) >> 2);
        if (capacity - size < _Count)
        {
            uint num = VectorGrowTo(size, capacity, _Count, 1073741823u);
            ViewerClass** ptr = (ViewerClass**)@new(num * 4u);
            // The elements are moved into the new block before the old one is freed. last and end
            // are then set from the new base.
            ViewerListMove(t, (ViewerClass**)(*(int*)t), (ViewerClass**)(*(int*)((nint)t + 4)), ptr);
            if (*(int*)t != 0)
            {
                ViewerAllocatorDeallocate((std.cy*)((nint)t + 12), (ViewerClass**)(*(int*)t), capacity);
            }
            *(int*)t = (int)ptr;
            *(int*)((nint)t + 4) = (int)ptr + (int)(size * 4u);
            *(int*)((nint)t + 8) = (int)ptr + (int)(num * 4u);
        }
    }

    /// <summary>
    /// This is the same growth as tg, for 56-byte elements.
    /// </summary>
    internal static unsafe void wz(std.ct* t, uint _Count) {
        uint size = (uint)((*(int*)((nint)t + 4) - *(int*)t) / 56);
        uint capacity = (uint)((*(int*)((nint)t + 8) - *(int*)t) / 56);
        if (capacity - size < _Count)
        {
            uint num = VectorGrowTo(size, capacity, _Count, 76695844u);
            std.cv* ptr = (std.cv*)@new(num * 56u);
            VectorMoveRange(t, (std.cv*)(*(int*)t), (std.cv*)(*(int*)((nint)t + 4)), ptr);
            if (*(int*)t != 0)
            {
                // Unlike the pointer vector, the moved-from elements are destroyed before their
                // storage is freed.
                VectorDestroyRange(t, (std.cv*)(*(int*)t), (std.cv*)(*(int*)((nint)t + 4)));
                PairAllocatorDeallocate((std.cx*)((nint)t + 12), (std.cv*)(*(int*)t), capacity);
            }
            *(int*)t = (int)ptr;
            *(int*)((nint)t + 4) = (int)ptr + (int)(size * 56u);
            *(int*)((nint)t + 8) = (int)ptr + (int)(num * 56u);
        }
    }

    /// <summary>
    /// The strings are destroyed in reverse of construction: the one at +28 first, then the one at
    /// +0.
    /// </summary>
    internal static unsafe void tp(std.cz* t) {
        StringTidy((std.am*)((nint)t + 28));
        StringTidy((std.am*)t);
    }

    internal static unsafe std.cz* ur(std.cz* t, std.am* _Val1, std.am* _Val2) {
        // Offset 0 and count uint.MaxValue copy the whole of _Val1, because the substring length
        // is clamped.
        StringConstruct((std.am*)t, _Val1, 0u, uint.MaxValue);
        StringConstruct((std.am*)((nint)t + 28), _Val2, 0u, uint.MaxValue);
        return t;
    }

    internal static unsafe std.cz* xg(std.cz* t, std.cz* _Right) {
        return ur(t, (std.am*)_Right, (std.am*)((nint)_Right + 28));
    }

    internal static unsafe std.cv* xf(std.cv* t, std.cv* _Right) {
        return (std.cv*)xg((std.cz*)t, (std.cz*)_Right);
    }

    /// <summary>
    /// Move-constructs each 56-byte element into _Dest and returns the end of what was written.
    /// </summary>
    internal static unsafe std.cv* up(std.cv* _First, std.cv* _Last, std.cv* _Dest, std.cx* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; (nint)_First != (nint)_Last; _First = (std.cv*)((nint)_First + 56))
        {
            PairAllocatorConstructMove(_Al, _Dest, _First);
            _Dest = (std.cv*)((nint)_Dest + 56);
        }
        return _Dest;
    }

    /// <summary>
    /// The iterator's first 4 bytes are its element pointer, which is advanced by 56 for each
    /// element copied.
    /// </summary>
    internal static unsafe std.cv* xh(std.cw _First, std.cw _Last, std.cv* _Dest, std.cx* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; IteratorNotEqual(&_First, &_Last); *(int*)(&_First) += 56)
        {
            PairAllocatorConstructCopy(_Al, _Dest, (std.cv*)(*(int*)(&_First)));
            _Dest = (std.cv*)((nint)_Dest + 56);
        }
        return _Dest;
    }

    internal static unsafe std.cv* xi(std.cv* _First, std.cv* _Last, std.cv* _Dest, std.cx* _Al, uint _Unused, std._Nonscalar_ptr_iterator_tag tag) {
        for (; (nint)_First != (nint)_Last; _First = (std.cv*)((nint)_First + 56))
        {
            PairAllocatorConstruct(_Al, _Dest, _First);
            _Dest = (std.cv*)((nint)_Dest + 56);
        }
        return _Dest;
    }

    /// <summary>
    /// Copy-assign: a source no longer than this vector is copied over its elements and the rest
    /// destroyed; one that fits the capacity is copied over, then the tail constructed; a larger
    /// one gets new storage.
    /// </summary>
    internal static unsafe std.ct* ui(std.ct* t, std.ct* _Right) {
        // Assigning a vector to itself changes nothing.
        if ((nint)t != (nint)_Right)
        {
            std.cv* first = (std.cv*)(*(int*)_Right);
            std.cv* last = (std.cv*)(*(int*)((nint)_Right + 4));
            // num and size are byte counts, not element counts.
            int num = (int)((nint)last - (nint)first);
            int size = *(int*)((nint)t + 4) - *(int*)t;
            if (num <= size)
            {
                std.cv* ptr = CopyPairs(first, last, (std.cv*)(*(int*)t));
                VectorDestroyRange(t, ptr, (std.cv*)(*(int*)((nint)t + 4)));
                *(int*)((nint)t + 4) = (int)ptr;
            }
            else if (num <= *(int*)((nint)t + 8) - *(int*)t)
            {
                // For example: t holds 2 elements (112 bytes), _Right holds 3 (168), and the
                // capacity is 4 (224). The first 2 are copied over, and the third is constructed
                // after them.
                std.cv* middle = (std.cv*)((nint)first + size);
                CopyPairs(first, middle, (std.cv*)(*(int*)t));
                *(int*)((nint)t + 4) = (int)VectorCopyPairs(t, middle, last, (std.cv*)(*(int*)((nint)t + 4)));
            }
            else
            {
                if (*(int*)t != 0)
                {
                    VectorDestroyRange(t, (std.cv*)(*(int*)t), (std.cv*)(*(int*)((nint)t + 4)));
                    PairAllocatorDeallocate((std.cx*)((nint)t + 12), (std.cv*)(*(int*)t), (uint)((*(int*)((nint)t + 8) - *(int*)t) / 56));
                }
                // The new block is exactly the source's byte size, so capacity equals size
                // afterwards.
                std.cv* ptr2 = (std.cv*)@new((uint)num);
                std.cw begin = default(std.cw);
                std.cw end = default(std.cw);
                *(int*)(&begin) = (int)first;
                *(int*)(&end) = (int)last;
                *(int*)t = (int)ptr2;
                *(int*)((nint)t + 8) = (int)ptr2 + num;
                *(int*)((nint)t + 4) = (int)VectorCopyRange(t, begin, end, ptr2);
            }
        }
        return t;
    }
}
