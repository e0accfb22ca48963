using System;

internal partial class Module1
{
    internal static int Main(string[] args) {
        throw new NotImplementedException("the start (issue 7)");
    }
}
