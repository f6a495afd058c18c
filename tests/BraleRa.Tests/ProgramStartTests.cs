/*
 * Runs the built program as its own process under a virtual X display, with a fresh job folder as
 * its working directory. It polls that folder's bralera.ini until the project name appears. It
 * then checks that the process is still alive and that the dealer code and job number were split
 * out of the folder name. The whole process tree is killed in finally, whether the checks pass or
 * fail.
 */
using System.Diagnostics;

namespace BraleRa.Tests;

/// <summary>Starts the Windows Forms program under Mono and Xvfb (.ci/run installs them) from a job folder.</summary>
public class ProgramStartTests
{
    [Fact]
    public async Task Started_in_a_job_folder_it_reads_the_folder_name_into_bralera_ini()
    {
        string folder = JobFiles.NewFolder("ABC12345_Shop");
        JobFiles.WriteBom(folder);
        // Two directory levels up from the test's base directory is the build configuration
        // folder, for example Debug, so the program is taken from the same configuration's output.
        string exe = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../006_BraleRa/bin",
            Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(AppContext.BaseDirectory))!), "net48/BraleRa.exe"));
        Assert.True(File.Exists(exe), exe);

        var start = new ProcessStartInfo("xvfb-run", $"-a mono \"{exe}\"") { WorkingDirectory = folder, UseShellExecute = false };
        using var program = Process.Start(start)!;
        string ini = Path.Combine(folder, "bralera.ini");
        try
        {
            // This makes at most 120 polls half a second apart, about a minute. It stops early
            // once the project name has been written.
            for (int i = 0; i < 120 && !(File.Exists(ini) && File.ReadAllText(ini).Contains("Project Name = Shop")); i++)
            {
                await Task.Delay(500);
            }
            Assert.False(program.HasExited);
            string text = File.ReadAllText(ini);
            Assert.Contains("Dealer Code = ABC", text);
            Assert.Contains("Job Number = ABC12345", text);
        }
        finally
        {
            program.Kill(entireProcessTree: true);
        }
    }
}
