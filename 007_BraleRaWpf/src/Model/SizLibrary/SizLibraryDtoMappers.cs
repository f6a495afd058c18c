/*
 * Holds the spreadsheet files of a SIZ library and moves them between the shared DTO and a
 * bindable screen model. The mappers copy only the ids, file name and content. Status, SourcePath,
 * IsChecked and IsEnabled exist only on the model and are set on screen, with Status choosing the
 * brush in StatusColor. The list helpers turn a null sequence into an empty list and drop any item
 * that maps to null.
 */
using System.IO;
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Model.SizLibrary
{
    /// <summary>
    /// Maps between SizLibraryFileDto (ALTENOR.Common) and SizLibraryFileModel (Wpf)
    /// </summary>
    public static class SizLibraryFileMapper
    {
        /// <summary>
        /// Converts SizLibraryFileDto to SizLibraryFileModel
        /// </summary>
        public static SizLibraryFileModel? ToModel(SizLibraryFileDto? dto)
        {
            if (dto == null)
            {
                return null;
            }

            // SourcePath is left null here, so assign it before reading FullPath.
            return new SizLibraryFileModel
            { 
                FileName = dto.FileName,
                Id = dto.Id,
                LibraryId = dto.LibraryId, 
                Content = dto.Content
            };
        }

        /// <summary>
        /// Converts SizLibraryFileModel to SizLibraryFileDto
        /// </summary>
        public static SizLibraryFileDto? ToDto(SizLibraryFileModel? model, Guid? createdBy = null, DateTime? createdOn = null)
        {
            if (model == null)
            {
                return null;
            }

            // Missing ids become Guid.Empty, and audit values not passed in fall back to
            // Guid.Empty and local DateTime.Now. For example, ToDto(model) with Id null gives Id
            // Guid.Empty, CreatedBy Guid.Empty and CreatedOn the current local time.
            return new SizLibraryFileDto
            {
                Id = model.Id ?? Guid.Empty,
                LibraryId = model.LibraryId ?? Guid.Empty,
                FileName = model.FileName,
                Content = model.Content, 
                CreatedBy = createdBy ?? Guid.Empty,
                CreatedOn = createdOn ?? DateTime.Now
            };
        }

        /// <summary>
        /// Converts a collection of SizLibraryFileDto to a list of SizLibraryFileModel
        /// </summary>
        public static IList<SizLibraryFileModel> ToModelList(IEnumerable<SizLibraryFileDto>? dtos)
        {
            if (dtos == null)
            {
                return new List<SizLibraryFileModel>();
            }

            // Null entries map to null and are filtered out, and Cast only narrows the nullable
            // type. So three items with one null yield two models.
            return dtos
                .Select(dto => ToModel(dto))
                .Where(model => model != null)
                .Cast<SizLibraryFileModel>()
                .ToList();
        }

        /// <summary>
        /// Converts a collection of SizLibraryFileModel to a list of SizLibraryFileDto
        /// </summary>
        public static IList<SizLibraryFileDto> ToDtoList(IEnumerable<SizLibraryFileModel>? models, Guid? createdBy = null, DateTime? createdOn = null)
        {
            if (models == null)
            {
                return new List<SizLibraryFileDto>();
            }

            // Every item gets the same createdBy and createdOn, so a batch shares one audit stamp.
            // When createdOn is null, each DTO reads DateTime.Now separately.
            return models
                .Select(model => ToDto(model, createdBy, createdOn))
                .Where(dto => dto != null)
                .Cast<SizLibraryFileDto>()
                .ToList();
        }
    }

    /// <summary>
    /// Model representing a single Excel file in a SIZ library.
    /// </summary>
    public class SizLibraryFileModel : BaseModel
    {
        public SizLibraryFileModel()
        {

        }

        /// <summary>
        /// The sourcePath default is empty, and with an empty SourcePath, FullPath equals the bare
        /// file name.
        /// </summary>
        public SizLibraryFileModel(string fileName, Enums.SizLibraryFilesStatus status, string sourcePath = "")
        {
            FileName = fileName;
            Status = status;
            SourcePath = sourcePath;
        }

        /// <summary> Database ID </summary>
        public Guid? Id { get; set; }

        /// <summary> Library Id this file belongs to </summary>
        public Guid? LibraryId { get; set; }
         
        /// <summary> Excel file name (e.g. SIZ_x95.xlsx) </summary>
        public string FileName { get; set; }

        public string SourcePath { get; set; }

        /// <summary>
        /// Path.Combine throws on a null part, so both SourcePath and FileName must be assigned
        /// first. With SourcePath empty it returns FileName unchanged.
        /// </summary>
        public string FullPath => Path.Combine(SourcePath, FileName);

        /// <summary> Binary content of the file </summary>
        public byte[]? Content { get; set; }

        /// <summary>
        /// File status: New, Identical, or Overwrite
        /// </summary>
        public Enums.SizLibraryFilesStatus Status
        {
            get => _status;
            set
            {
                // SetProperty returns true only when the value really changed, so StatusColor is
                // announced again only then.
                if (SetProperty(ref _status, value))
                {
                    // StatusColor is computed from Status and has no field of its own, so bindings
                    // see a new brush only through this notification. New shows blue, Identical
                    // gray, Overwrite orange-red and any other value black.
                    RaisePropertyChanged(nameof(StatusColor));
                }
            }
        }

        private Enums.SizLibraryFilesStatus _status;

        /// <summary>
        /// Whether the file is checked for processing
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
        /// <summary>
        /// Starts true, so new files begin checked.
        /// </summary>
        private bool _isChecked = true;

        /// <summary>
        /// Whether the checkbox is enabled
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private bool _isEnabled = true;

        /// <summary>
        /// Color representation for the status in the UI
        /// </summary>
        public System.Windows.Media.Brush StatusColor => Status switch
        {
            Enums.SizLibraryFilesStatus.New => System.Windows.Media.Brushes.DodgerBlue,
            Enums.SizLibraryFilesStatus.Identical => System.Windows.Media.Brushes.LightGray,
            Enums.SizLibraryFilesStatus.Overwrite => System.Windows.Media.Brushes.OrangeRed,
            _ => System.Windows.Media.Brushes.Black
        };
    }
}
