using System.Text;

/// <summary>
/// Native objects for the tests, made with the module's own new.
/// </summary>
internal static unsafe class Native
{
    internal static sbyte* CString(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        sbyte* ptr = (sbyte*)Module1.@new((uint)bytes.Length + 1u);
        for (int i = 0; i < bytes.Length; i++)
        {
            ptr[i] = (sbyte)bytes[i];
        }
        ptr[bytes.Length] = 0;
        return ptr;
    }

    internal static std.am* String(string text)
    {
        return Module1.StringConstruct((std.am*)Module1.@new(28u), CString(text));
    }

    internal static string Text(std.am* s)
    {
        return new string(Module1.StringData(s), 0, *(int*)((nint)s + 16));
    }

    internal static T* Zeroed<T>(uint size) where T : unmanaged
    {
        byte* ptr = (byte*)Module1.@new(size);
        for (uint i = 0; i < size; i++)
        {
            ptr[i] = 0;
        }
        return (T*)ptr;
    }
}
