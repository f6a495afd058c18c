/*
 * A job board entry of the full board list, with the job's sale type.
 */
using ALTENOR.Common.Enums;

namespace ALTENOR.Common.Dto
{
    public record JobBoardListItemDto : JobBoardDto
    {
        public SoldType SoldType { get; set; }
    }
}
