/*
 * State of an open job. The programs neither read nor set a value other than the default, so only
 * that one is defined.
 */
namespace ALTENOR.Common.Enums
{
    public enum JobStatus
    {
        None
    }
}
