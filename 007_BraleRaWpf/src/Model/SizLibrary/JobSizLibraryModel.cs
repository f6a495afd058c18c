/*
 * Links a SIZ library to a job and converts that link between the shared DTO and the screen model.
 * ToModel and ToDto copy the job id, library id and audit fields one by one. They hand the nested
 * library to SizLibraryMapper, so both levels convert in one call. A null input gives null at
 * either level.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Model.SizLibrary
{
    /// <summary>
    /// Maps between JobSizLibraryDto (ALTENOR.Common) and JobSizLibraryModel (Wpf)
    /// </summary>
    public static class JobSizLibraryMapper
    {
        /// <summary>
        /// Converts JobSizLibraryDto to JobSizLibraryModel
        /// </summary>
        public static JobSizLibraryModel? ToModel(JobSizLibraryDto? dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The initializer runs after the constructor, so dto.AddedOn replaces the UtcNow stamp
            // the constructor set.
            return new JobSizLibraryModel
            {
                JobLogicalId = dto.JobLogicalId,
                LibraryId = dto.LibraryId,
                AddedBy = dto.AddedBy,
                AddedOn = dto.AddedOn,
                SizLibrary = SizLibraryMapper.ToModel(dto.SizLibrary)
            };
        }

        /// <summary>
        /// Converts JobSizLibraryModel to JobSizLibraryDto
        /// </summary>
        public static JobSizLibraryDto? ToDto(JobSizLibraryModel? model)
        {
            if (model == null)
            {
                return null;
            }
            return new JobSizLibraryDto()
            {
                JobLogicalId = model.JobLogicalId,
                LibraryId = model.LibraryId,
                AddedBy = model.AddedBy,
                AddedOn = model.AddedOn   ,
                SizLibrary = SizLibraryMapper.ToDto(model.SizLibrary),
            };
        }
    }
 
    /// <summary>
    /// Model representing a SIZ specification library linked to a job.
    /// </summary> 
    public class JobSizLibraryModel : BaseModel
    {
        public JobSizLibraryModel()
        {
            // Gives links created on screen a default stamp in UTC; the mappers overwrite it.
            // SizLibraryModel stamps in local time instead.
            AddedOn = DateTime.UtcNow;
        }

        public Guid JobLogicalId { get; set; }

        public Guid LibraryId { get; set; }

        public Guid? AddedBy { get; set; }

        public DateTime AddedOn { get; set; }

        public SizLibraryModel? SizLibrary { get; set; }
    }
}
