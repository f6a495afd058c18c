using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using Serilog.Sinks.File;
using Serilog.Events;
using System.Diagnostics;
namespace CoreUtils.Services
{
	public class LoggingConfiguration
	{
		public string FileName { get; }
		public RollingInterval RollingInterval { get; }
		public int RetainedFileCountLimit { get; }
		public long FileSizeLimitBytes { get; }
		public bool RollOnFileSizeLimit { get; }

		public LoggingConfiguration(
			string fileName = "AppLog.log",
			RollingInterval rollingInterval = RollingInterval.Day,
			int retainedFileCountLimit = 7,
			long fileSizeLimitBytes = 10000000,
			bool rollOnFileSizeLimit = true)
		{
			FileName = fileName;
			RollingInterval = rollingInterval;
			RetainedFileCountLimit = retainedFileCountLimit;
			FileSizeLimitBytes = fileSizeLimitBytes;
			RollOnFileSizeLimit = rollOnFileSizeLimit;
		}
	}

	/// <summary>
	/// Defines the contract for application logging services
	/// </summary>
	public interface ILogService
	{

		/// <summary>
		/// Configures the logging system with file rotation, size limits, and debug output
		/// </summary>
		/// <param name="loggingService">Logging settings; defaults are used when null</param>
		/// <returns>Configured logger instance or null if configuration fails</returns>
		Serilog.ILogger ConfigureLogging(LoggingConfiguration loggingService = null);

		/// <summary>
		/// Removes log files older than 7 days from the log directory
		/// </summary>
		Task CleanupOldLogs();

		/// <summary>
		/// Opens the most recent log file in the default system application
		/// </summary>
		Task OpenLog();
	}

	/// <summary>
	/// Provides core application logging functionality
	/// </summary>
	public class LogService : ILogService
	{
		/// <summary>
		/// The directory sits beside the application binaries, so the process needs write access
		/// there.
		/// </summary>
		public readonly string LogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

		/// <summary>
		/// Configures logging with specified parameters and sets up debug and file outputs
		/// </summary>
		/// <returns>Configured logger instance or null if configuration fails</returns>
		public Serilog.ILogger ConfigureLogging(LoggingConfiguration loggingService = null)
		{
			try
			{
				if (loggingService == null) { loggingService = new LoggingConfiguration(); }
				// Ensure log directory exists
				if (!Directory.Exists(LogDirectory)) { Directory.CreateDirectory(LogDirectory); }

				var loggerConfiguration = new Serilog.LoggerConfiguration()
				.MinimumLevel.Debug()
				.WriteTo.Debug(
					outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}"
					);

				string logFilePath1 = Path.Combine(LogDirectory, loggingService.FileName);

				// The file sink allows Verbose, but the Debug minimum set above still drops
				// Verbose events before they reach any sink.
				var builder = loggerConfiguration.WriteTo.File(
				path: logFilePath1,
				restrictedToMinimumLevel: LogEventLevel.Verbose,
				outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
				rollingInterval: loggingService.RollingInterval,
				retainedFileCountLimit: loggingService.RetainedFileCountLimit,
				fileSizeLimitBytes: loggingService.FileSizeLimitBytes,
				rollOnFileSizeLimit: loggingService.RollOnFileSizeLimit
				);

				// On any failure the global logger is left unchanged and null is returned, so
				// callers must handle a null logger.
				var logger = builder.CreateLogger();

				// Set as the default logger
				Serilog.Log.Logger = logger;

				return logger;
			}
			catch (Exception) { }

			return null;
		}

		/// <summary>
		/// Deletes log files that are older than 7 days
		/// </summary>
		public Task CleanupOldLogs()
		{
			try
			{
				if (!Directory.Exists(LogDirectory))
				{
					string msg = $"Log directory not found.";
					Serilog.Log.Warning(msg);
					return Task.CompletedTask;
				}

				// Only files starting with "AppLog" are matched, so logs written under a different
				// configured FileName are never removed here. Serilog puts the date or size-roll
				// suffix before the extension, so rolled files still match.
				var logFiles = Directory.GetFiles(LogDirectory, "AppLog*.log");
				if (logFiles.Length <= 0) { return Task.CompletedTask; }

				foreach (var file in logFiles)
				{
					var fileInfo = new FileInfo(file);
					// Age is judged by creation time against local time, so a file is deleted once
					// it was created more than 7 days before this call.
					if (fileInfo.CreationTime < DateTime.Now.AddDays(-7))
					{
						try
						{
							File.Delete(file);
							Serilog.Log.Information($"Deleted log file: {file}");
						}
						catch (Exception ex) { Serilog.Log.Error(ex, $"Failed to delete log file: {file}."); }
					}
				}
			}
			catch (Exception) { }

			return Task.CompletedTask;
		}

		/// <summary>
		/// Opens the most recently created log file in the default text editor
		/// </summary>
		public Task OpenLog()
		{
			try
			{
				if (!Directory.Exists(LogDirectory))
				{
					return Task.CompletedTask;
				}

				// Any .log file in the directory qualifies, and the newest is chosen by creation
				// time rather than by name or last write.
				var lastLog = Directory.GetFiles(LogDirectory)
					.Where(f => f.EndsWith(".log", StringComparison.OrdinalIgnoreCase))
					.OrderByDescending(f => new FileInfo(f).CreationTime)
					.FirstOrDefault();

				if (lastLog != null)
				{
					// UseShellExecute must be true to open a document with its associated
					// application. With it false, .NET would try to run the .log file as an
					// executable.
					Process.Start(new ProcessStartInfo
					{
						FileName = lastLog,
						UseShellExecute = true
					});
				}
			}
			catch (Exception) { }

			return Task.CompletedTask;
		}

	}
}
