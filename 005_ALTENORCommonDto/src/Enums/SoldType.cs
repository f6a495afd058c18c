/*
 * Whether a job is sold or still being estimated; sold jobs live under the SOLD root folder.
 */
namespace ALTENOR.Common.Enums
{
    public enum SoldType
    {
        NotSold,
        Sold
    }
}
