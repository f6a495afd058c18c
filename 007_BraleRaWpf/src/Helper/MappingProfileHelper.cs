/*
 * Registers AutoMapper type maps that copy server DTOs into the client's models and back, and turn
 * parsed job pieces and frame components into BOM editor rows. Most pairs map by matching member
 * names in both directions. Explicit rules cover members whose names differ, whose source value is
 * nested, or whose text must be derived from metric numbers through the editor's value converters.
 */
using AutoMapper;
using BraleRa.Wpf.Model.SizLibrary;
using ALTENOR.Common.Dto;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.Converters;
using CaltaNia.Models.Assemblies;
using CaltaNia.Models.Ship;

namespace BraleRa.Wpf.Helper
{
    /// <summary>
    /// AutoMapper profile for converting server DTOs to client models and back, and parsed job
    /// files to BOM editor rows. Members with matching names map by convention, so renaming a
    /// property on only one side silently leaves it unmapped.
    /// </summary>
    public class MappingProfileHelper : Profile
    {
        /// <summary>
        /// Every map is registered once, when AutoMapper builds its configuration from this
        /// profile. Mapping a pair of types that is not listed here fails at run time rather than
        /// returning an empty object.
        /// </summary>
        public MappingProfileHelper()
        {
            // The names differ on the two sides, so each direction maps the hash explicitly. The
            // reverse rule sends ServerMd5 back into Md5 when a FileModel is turned into a
            // FileDto.
            CreateMap<FileDto, FileModel>()
                .ForMember(dest => dest.ServerMd5, opt => opt.MapFrom(src => src.Md5))
                .ReverseMap()
                .ForMember(dest => dest.Md5, opt => opt.MapFrom(src => src.ServerMd5));  // Bidirectional mapping for Md5


            CreateMap<JobDto, JobModel>().ReverseMap();
            CreateMap<JobBoardDto, JobBoardModel>().ReverseMap();
            // Both JobBoardDto and JobBoardListItemDto map to JobBoardModel and back. When mapping
            // from a JobBoardModel, the caller's destination type decides which DTO is produced.
            CreateMap<JobBoardListItemDto, JobBoardModel>().ReverseMap();
            CreateMap<JobBoardLogDto, JobBoardLogModel>().ReverseMap();
            CreateMap<JobFolderScanDto, JobFolderScan>().ReverseMap();
            CreateMap<SharedFileDto, SharedFileModel>().ReverseMap();
            CreateMap<TaskDto, TaskModel>().ReverseMap();


            //Siz Library
            CreateMap<JobSizLibraryDto, JobSizLibraryModel>().ReverseMap();
            CreateMap<SizLibraryDto, SizLibraryModel>().ReverseMap();
            CreateMap<SizLibraryFileDto, SizLibraryFileModel>().ReverseMap();

            // The model type is the source here, unlike the pairs above, but ReverseMap makes both
            // directions available either way.
            CreateMap<JobInfo, JobInfoDto>().ReverseMap();

            //for query 
            CreateMap<FolderJobInfoDto, FolderModel>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.JobInfoDto.CloudFolderId))
                .ForMember(dest => dest.JobLogicalId, opt => opt.MapFrom(src => src.JobInfoDto.JobLogicalId))
                .ForMember(dest => dest.JobSheetQuoteUrl, opt => opt.MapFrom(src => src.JobInfoDto.JobSheetQuoteUrl))
                .ForMember(dest => dest.LastSync, opt => opt.MapFrom(src => src.LastModifiedOn))
                 .ForMember(dest => dest.LastBuildingDescription, opt => opt.MapFrom(src => src.LastBuildingDescription))
                .ReverseMap();

            // This map runs one way only. Unlike the FolderJobInfoDto map above, which pulls Id
            // and job fields out of the nested JobInfoDto and can also reverse, it copies
            // FolderDto's own members by name and renames LastModifiedOn to LastSync.
            CreateMap<FolderDto, FolderModel>()
                .ForMember(dest => dest.LastSync, opt => opt.MapFrom(src => src.LastModifiedOn));

            // BOM editor rows from ship.ini pieces whose Length and Weight are already metric, and
            // frame components from ASM_FAB: the feet-inch and pound text comes through the
            // editor's converters, as the Add dialogs fill it.
            var feetInches = new MmToFtInConverter();
            // One instance of each converter serves every Piece and ComponentPart map below, so a
            // converter must not keep state from one value to the next.
            var pounds = new KgToLbConverter();
            // Structural rows keep the metric numbers as well as the converted text, so LengthMm
            // and UnitWeightKg are copied straight from Length and Weight, beside the derived
            // LengthFt and UnitWeightLb.
            CreateMap<Piece, StructuralModel>()
                .ForMember(dest => dest.LengthMm, opt => opt.MapFrom(src => src.Length))
                .ForMember(dest => dest.UnitWeightKg, opt => opt.MapFrom(src => src.Weight))
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            // Punch arrives from the piece as text and is parsed into a list of doubles. This is
            // the only map here that builds its converter inline.
            CreateMap<Piece, SecondaryModel>()
                .ForMember(dest => dest.Punch, opt => opt.ConvertUsing(new StringToListOfDoubleConverter(), src => src.Punch))
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, SheetingModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, PlatesModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, FabricatedAnglesModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, ColdFormAnglesModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, TrimModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            CreateMap<Piece, CablesModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            // Only the length is converted for sealants and closures. UnitWeightLb is left to name
            // matching, so it is filled only if Piece has a member that AutoMapper matches to it.
            CreateMap<Piece, SealantsClosuresModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length));
            CreateMap<Piece, BoltsFastenersModel>()
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.Weight));
            // Frame components name their kind Type, which fills Part. Their weight comes from
            // WeightKg rather than Weight, and it goes through the same pound converter as the
            // pieces.
            CreateMap<ComponentPart, FramesComponentsModel>()
                .ForMember(dest => dest.Part, opt => opt.MapFrom(src => src.Type))
                .ForMember(dest => dest.LengthFt, opt => opt.ConvertUsing(feetInches, src => src.Length))
                .ForMember(dest => dest.UnitWeightLb, opt => opt.ConvertUsing(pounds, src => src.WeightKg));
        }
    }

}
