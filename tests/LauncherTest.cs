/*
 * Runs the launcher from a temporary folder whose update.xml names version 2.5 and a shell entry
 * point, then checks that the entry ran inside the 2.5 folder. Test parallelism is off for the
 * whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LauncherTest
{
    [Fact]
    public void startsTheEntryProgramInItsVersionFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string version = Path.Combine(dir, "2.5");
        Directory.CreateDirectory(version);
        foreach (string exe in new[] { "Dota2Laucher.exe", "UpdateDift.exe" })
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), Path.Combine(dir, exe));
        }
        File.WriteAllText(Path.Combine(dir, "update.xml"),
            "<root><local><Version>2.5</Version><EntryPoint>entry.sh</EntryPoint></local></root>");
        File.WriteAllText(Path.Combine(version, "entry.sh"), "#!/bin/sh\npwd > started_in\n");
        // The script has to be executable before it can be started.
        Process.Start("chmod", "+x " + Path.Combine(version, "entry.sh")).WaitForExit();

        Process launcher = Process.Start(new ProcessStartInfo(Path.Combine(dir, "Dota2Laucher.exe"))
        {
            WorkingDirectory = dir,
            UseShellExecute = false
        });
        // A launcher that is still running after 30 seconds is killed, and the test fails.
        bool exited = launcher.WaitForExit(30000);
        if (!exited)
        {
            launcher.Kill();
        }
        Assert.True(exited, "the launcher waits on a message box");
        string record = Path.Combine(version, "started_in");
        // The entry may still be running after the launcher exits, so this polls for its record
        // for up to 10 seconds.
        for (int i = 0; i < 100 && !File.Exists(record); i++)
        {
            Thread.Sleep(100);
        }
        Assert.Equal(version, File.ReadAllText(record).Trim());
    }
}
