/*
 * This test runs the built Example program as a separate dotnet process with the Menu scene, a
 * frame holding JoystickButton0 and then an empty frame. It then checks the exit code and the
 * console text.
 */
using System;
using System.Diagnostics;
using System.IO;
using IllusionPlugin;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsBothPluginsAndRunsTheirJobsUntilQuit()
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        // The empty argument is a frame with no items, so it releases JoystickButton0.
        foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), "Menu", "JoystickButton0", "" })
            start.ArgumentList.Add(argument);
        using var process = Process.Start(start);
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();

        Assert.Equal(0, process.ExitCode);
        foreach (IPlugin plugin in new IPlugin[] { new BSControllerEvents.Plugin(), new LogoFlickerFix.Plugin() })
            Assert.Contains($"Loaded {plugin.Name} {plugin.Version}", output);
        // Nothing else is printed between the frame header and the Down event for JoystickButton0.
        Assert.Contains("Frame 1:\n  ControllerEventsOpenVRDown.RightMenuButtonOrAPressed", output);
        // The stub sign switches its look on each Update, so over the two frames, B's line shows
        // the off colour once.
        Assert.Contains("B RGBA(0.000, 0.000, 0.000, 0.502)", output);
    }
}
