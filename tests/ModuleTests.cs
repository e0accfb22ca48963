/*
 * Checks the frame timer, the keyboard and mouse state, the narrow-to-wide text conversion and its
 * buffer cleanup, and the module's identity helpers, each through the module's native entry
 * points.
 */
using System;
using System.Reflection;
using System.Threading;
using Xunit;

public unsafe class ModuleTests
{
    [Fact]
    public void FrameTimerMeasuresMilliseconds()
    {
        StopWatchInterface* timer;
        Assert.True(Module1.sdkCreateTimer(&timer));
        StopWatchWin* watch = (StopWatchWin*)timer;
        // A timer that has never run reports an average of 0.
        Assert.Equal(0f, Module1.StopWatchGetAverageTime(watch));
        Module1.StopWatchStart(watch);
        Thread.Sleep(30);
        Module1.StopWatchStop(watch);
        float average = Module1.StopWatchGetAverageTime(watch);
        // After sleeping 30 ms the average must lie between 25 and 2000, so the unit is
        // milliseconds; the wide upper bound allows for slow machines.
        Assert.InRange(average, 25f, 2000f);
        Module1.StopWatchReset(watch);
        Assert.Equal(0f, Module1.StopWatchGetAverageTime(watch));
    }

    [Fact]
    public void InputStateTracksKeysMouseAndWheel()
    {
        InputClass* input = Module1.InputConstruct((InputClass*)Module1.@new(292u));
        Module1.InputKeyDown(input, 65u);
        Assert.True(Module1.InputIsKeyDown(input, 65u));
        Module1.InputKeyUp(input, 65u);
        Assert.False(Module1.InputIsKeyDown(input, 65u));
        Module1.InputMouseDown(input, 100u, 50u);
        Module1.InputMouseMove(input, 90u, 60u);
        // The press at (100, 50) followed by the move to (90, 60) leaves -10 at offset 0 and 10 at
        // offset 4.
        Assert.Equal(-10, *(int*)input);
        Assert.Equal(10, *(int*)((nint)input + 4));
        // Reading the moved flag clears it, so a second take returns false; the wheel flag behaves
        // the same way, while its direction stays readable afterward.
        Assert.True(Module1.InputTakeMouseMoved(input));
        Assert.False(Module1.InputTakeMouseMoved(input));
        Module1.InputMouseWheel(input, -1);
        Assert.True(Module1.InputTakeWheelMoved(input));
        Assert.False(Module1.InputTakeWheelMoved(input));
        Assert.Equal(-1, Module1.InputGetWheelDirection(input));
    }

    [Fact]
    public void TextConvertsToWideCharsAndBuffersAreFreed()
    {
        sbyte* text = (sbyte*)Module1.@new(4u);
        text[0] = (sbyte)'a';
        text[1] = (sbyte)'b';
        text[2] = (sbyte)'c';
        text[3] = 0;
        // The count of 4 for three characters includes the terminator.
        Assert.Equal(4u, Module1.WideCharCount(text, 3u));
        char* wide = (char*)Module1.@new(8u);
        Module1.ConvertToWideChar(wide, 4u, text, 3u);
        Assert.Equal("abc", new string(wide));
        // A destination of 3 leaves no room for the terminator, so the call throws.
        Assert.Throws<ArgumentException>(() => Module1.ConvertToWideChar(wide, 3u, text, 3u));

        void* buffer = Module1.@new(40u);
        // The destroy helpers take a cell holding the pointer as a 32-bit int; getting the same
        // address from the next 40-byte allocation shows that the block was freed.
        int cell = (int)buffer;
        Module1.CharBufferDestroy((msclr.interop.details.cr*)&cell);
        Assert.Equal((nint)buffer, (nint)Module1.@new(40u));
        Module1.WideCharBufferDestroy((msclr.interop.details.cs*)&cell);
        Assert.Equal((nint)buffer, (nint)Module1.@new(40u));
    }

    [Fact]
    public void ModuleIdentityResolvesItsOwnMethods()
    {
        byte* raw = stackalloc byte[16];
        Guid expected = new Guid("00112233-4455-6677-8899-aabbccddeeff");
        byte[] bytes = expected.ToByteArray();
        for (int i = 0; i < 16; i++)
        {
            raw[i] = bytes[i];
        }
        Assert.Equal(expected, Module1.ToManagedGuid((_GUID*)raw));
        // The handle must be Module1's own module, and the metadata token of
        // IsNativeInitializationAllowed must resolve to a callable pointer that returns true.
        Assert.Equal(typeof(Module1).Module.ModuleHandle, Module1.GetThisModuleHandle());
        MethodInfo method = typeof(Module1).GetMethod("IsNativeInitializationAllowed", BindingFlags.NonPublic | BindingFlags.Static);
        delegate*<bool> pointer = (delegate*<bool>)Module1.ResolveMethodPointer((delegate*<void*>)method.MetadataToken);
        Assert.True(pointer());
    }
}
