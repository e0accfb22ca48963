/*
 * Runs Viewer.exe under mono with piped streams, sends three input lines, and checks that it exits
 * on its own within a minute with code 0 and output starting "4 frames, ".
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void ProgramRendersAFrameForEachMessageAndEndsByItself()
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "Viewer.exe")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write("256 65 0\n257 65 0\n513 1 3276900\n");
            // Closing input signals end of stream, and reading all output before waiting keeps a
            // full pipe from stalling the exit.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(0, process.ExitCode);
            Assert.StartsWith("4 frames, ", output);
        }
    }
}
