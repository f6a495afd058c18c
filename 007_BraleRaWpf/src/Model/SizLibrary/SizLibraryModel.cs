/*
 * Describes a SIZ specification library and converts it between the shared DTO and the screen
 * model. Both mapper directions copy the same six fields one to one, and a null input returns
 * null. The constructor gives a fresh id and a local creation time, which a mapped model then
 * replaces.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Model.SizLibrary
{
    /// <summary>
    /// Maps between SizLibraryDto (ALTENOR.Common) and SizLibraryModel (Wpf)
    /// </summary>
    public static class SizLibraryMapper
    {
        /// <summary>
        /// Converts SizLibraryDto to SizLibraryModel
        /// </summary>
        public static SizLibraryModel? ToModel(SizLibraryDto? dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The initializer overwrites the Guid and the timestamp that the constructor just
            // generated with the stored values.
            return new SizLibraryModel
            {
                Id = dto.Id,
                Name = dto.Name,
                CreatedBy = dto.CreatedBy,
                CreatedOn = dto.CreatedOn,
                ModifiedBy = dto.ModifiedBy,
                ModifiedOn = dto.ModifiedOn
            };
        }

        /// <summary>
        /// Converts SizLibraryModel to SizLibraryDto
        /// </summary>
        public static SizLibraryDto? ToDto(SizLibraryModel? model)
        {
            if (model == null)
            {
                return null;
            }

            return new SizLibraryDto
            {
                Id = model.Id,
                Name = model.Name,
                CreatedBy = model.CreatedBy,
                CreatedOn = model.CreatedOn,
                ModifiedBy = model.ModifiedBy,
                ModifiedOn = model.ModifiedOn
            };
        }
    }

    /// <summary>
    /// Model representing a SIZ specification library.
    /// </summary>
    public class SizLibraryModel : BaseModel
    {
        public SizLibraryModel()
        {
            // Every construction draws a new Guid, so two separately built models never share an
            // id unless one is assigned.
            Id = Guid.NewGuid();
            // Local time, unlike the UTC AddedOn of a job link.
            CreatedOn = DateTime.Now;
        }

        /// <summary> Unique identifier </summary>
        public Guid Id { get; set; }

        /// <summary> Friendly name (e.g. "RALDEMEX-L400-2000-500-X-2400N-SIZ-Library") </summary>
        public string Name { get; set; }

        /// <summary> User ID who created the library </summary>
        public Guid CreatedBy { get; set; }

        /// <summary> Date/time when the library was created </summary>
        public DateTime CreatedOn { get; set; }

        /// <summary> User ID who last modified the library </summary>
        public Guid? ModifiedBy { get; set; }

        /// <summary> Date/time when the library was last modified </summary>
        public DateTime? ModifiedOn { get; set; }
    }
}
