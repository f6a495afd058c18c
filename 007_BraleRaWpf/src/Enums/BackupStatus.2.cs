/*
 * Outcome of a job backup, returned together with messages by IJobBackupService.
 */
namespace BraleRa.Wpf.Enums
{
    public enum BackupStatus
    {
        Success,
        PartialSuccess,
        Failed
    }
}
