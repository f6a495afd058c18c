/*
 * Reports the outcome of opening a job locally. The two factories keep the states apart: a success
 * carries the local path and logical ID, and a failure carries only a message.
 */
namespace BraleRa.Wpf.Model
{
    /// <summary>
    /// Result of attempting to open a job locally
    /// </summary>
    public class JobOpenResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string LocalPath { get; set; }
        public Guid? JobLogicalId { get; set; }

        public static JobOpenResult SuccessResult(string localPath, Guid jobLogicalId)
        {
            return new JobOpenResult
            {
                Success = true,
                LocalPath = localPath,
                JobLogicalId = jobLogicalId
            };
        }

        /// <summary>
        /// LocalPath and JobLogicalId stay null on a failure.
        /// </summary>
        public static JobOpenResult ErrorResult(string errorMessage)
        {
            return new JobOpenResult
            {
                Success = false,
                ErrorMessage = errorMessage
            };
        }
    }
}
