using System;

// Placeholders until their issues fill them.
internal partial class Module1
{
}
