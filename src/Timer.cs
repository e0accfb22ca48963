internal partial class Module1
{
    /// <summary>
    /// StopWatchWin constructor: counters, times, flag and count zeroed; the divisor at +40 is the
    /// performance counter's ticks per millisecond, so times come out in milliseconds.
    /// </summary>
    internal static unsafe StopWatchWin* StopWatchConstruct(StopWatchWin* t) {
        *(long*)((nint)t + 8) = 0L;
        *(long*)((nint)t + 16) = 0L;
        *(float*)((nint)t + 24) = 0f;
        *(float*)((nint)t + 28) = 0f;
        *(sbyte*)((nint)t + 32) = 0;
        *(int*)((nint)t + 36) = 0;
        _LARGE_INTEGER frequency;
        QueryPerformanceFrequency(&frequency);
        *(double*)((nint)t + 40) = (double)*(long*)&frequency / 1000.0;
        return t;
    }
}
