using System.Text;

/// <summary>
/// Native objects for the tests, made with the module's own new.
/// </summary>
internal static unsafe class Native
{
    internal static sbyte* CString(string text)
    {
        return (sbyte*)Module1.NewCopy(Encoding.UTF8.GetBytes(text + "\0"));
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
        return (T*)Module1.NewCopy(new byte[size]);
    }
}
