/*
 * Backs up a job given its number and customer name, and returns a status with a list of messages.
 */
using BraleRa.Wpf.Enums;

namespace BraleRa.Wpf.Services
{
    public interface IJobBackupService
    {
        Task<(BackupStatus status, List<string> messages)> BackupAsync(string jobNumber, string customerName, CancellationToken ct = default);
    }
}
