/*
 * Tests LogService: ConfigureLogging returns a Serilog logger that writes to a file under
 * LogDirectory, and CleanupOldLogs deletes aged AppLog files.
 */
using CoreUtils.Services;

namespace CoreUtils.Services.Tests;

public class LogServiceTests
{
    private readonly LogService _service = new();

    [Fact]
    public void ConfigureLogging_WritesEventsToTheLogFile()
    {
        var logger = _service.ConfigureLogging(new LoggingConfiguration(fileName: "ConfigureTest.log", rollingInterval: Serilog.RollingInterval.Infinite));

        logger.Information("job folder opened");
        // Flushing the global Serilog logger pushes buffered events to the file before it is read
        // below.
        Serilog.Log.CloseAndFlush();

        var text = File.ReadAllText(Path.Combine(_service.LogDirectory, "ConfigureTest.log"));
        Assert.Contains("[INF] job folder opened", text);
    }

    [Fact]
    public async Task CleanupOldLogs_RemovesOnlyAppLogsOlderThanSevenDays()
    {
        Directory.CreateDirectory(_service.LogDirectory);
        string old = Path.Combine(_service.LogDirectory, "AppLog20000101.log");
        string recent = Path.Combine(_service.LogDirectory, "AppLog29990101.log");
        string otherOld = Path.Combine(_service.LogDirectory, "Other20000101.log");
        foreach (var file in new[] { old, recent, otherOld })
        {
            File.WriteAllText(file, "x");
        }
        // Only old and otherOld are set eight days back. Recent keeps its new creation time.
        File.SetCreationTime(old, DateTime.Now.AddDays(-8));
        File.SetCreationTime(otherOld, DateTime.Now.AddDays(-8));

        await _service.CleanupOldLogs();

        Assert.False(File.Exists(old));
        Assert.True(File.Exists(recent));
        // otherOld is as old as old but lacks the AppLog prefix, so it survives.
        Assert.True(File.Exists(otherOld));
    }
}
