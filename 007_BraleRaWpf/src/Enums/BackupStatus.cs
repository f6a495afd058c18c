namespace BraleRa.Wpf.Enums;

/// <summary>
/// Represents the status of a job backup operation.
/// </summary>
/// <remarks>The backup status reflects the outcome of an attempted backup, including both successful and
/// unsuccessful results. Use this enumeration to determine the result of a backup operation in your
/// application.</remarks>
public enum BackupStatus
{
	/// The backup was completed successfully. All files were copied to the destination location.
	Success = 0,

	/// The backup operation was not performed.
	Failed = 1,

	/// The backup was partially successful. Some files were not copied and skipped.
	PartialSuccess = 3,
}
