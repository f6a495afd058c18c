using AutoMapper;
using BraleRa.Wpf.Model.SizLibrary;
using ALTENOR.Common.Dto;
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.Helper
{
    /// <summary>
    /// AutoMapper profile for converting server DTOs to client models and back. Members with
    /// matching names map by convention, so renaming a property on only one side silently leaves it
    /// unmapped.
    /// </summary>
    public class MappingProfileHelper : Profile
    {
        public MappingProfileHelper()
        {
            // The server hash arrives as Md5 but is kept as ServerMd5 on the model, so both
            // directions need an explicit member mapping.
            CreateMap<FileDto, FileModel>()
                .ForMember(dest => dest.ServerMd5, opt => opt.MapFrom(src => src.Md5))
                .ReverseMap()
                .ForMember(dest => dest.Md5, opt => opt.MapFrom(src => src.ServerMd5));  // Bidirectional mapping for Md5


            CreateMap<JobDto, JobModel>().ReverseMap();
            CreateMap<JobBoardDto, JobBoardModel>().ReverseMap();
            CreateMap<JobBoardListItemDto, JobBoardModel>().ReverseMap();
            CreateMap<JobBoardLogDto, JobBoardLogModel>().ReverseMap();
            CreateMap<JobFolderScanDto, JobFolderScan>().ReverseMap();
            CreateMap<SharedFileDto, SharedFileModel>().ReverseMap();
            CreateMap<TaskDto, TaskModel>().ReverseMap();


            //Siz Library
            CreateMap<JobSizLibraryDto, JobSizLibraryModel>().ReverseMap();
            CreateMap<SizLibraryDto, SizLibraryModel>().ReverseMap();
            CreateMap<SizLibraryFileDto, SizLibraryFileModel>().ReverseMap();

            // Maps from the client JobInfo to JobInfoDto, the reverse of the other maps here.
            CreateMap<JobInfo, JobInfoDto>().ReverseMap();

            //for query 
            CreateMap<FolderJobInfoDto, FolderModel>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.JobInfoDto.CloudFolderId))
                .ForMember(dest => dest.JobLogicalId, opt => opt.MapFrom(src => src.JobInfoDto.JobLogicalId))
                .ForMember(dest => dest.JobSheetQuoteUrl, opt => opt.MapFrom(src => src.JobInfoDto.JobSheetQuoteUrl))
                .ForMember(dest => dest.LastSync, opt => opt.MapFrom(src => src.LastModifiedOn))
                 .ForMember(dest => dest.LastBuildingDescription, opt => opt.MapFrom(src => src.LastBuildingDescription))
                .ReverseMap();

            // One-way only: nothing maps FolderModel back to FolderDto. LastSync takes the
            // server's last modification time.
            CreateMap<FolderDto, FolderModel>()
                .ForMember(dest => dest.LastSync, opt => opt.MapFrom(src => src.LastModifiedOn));
        }
    }

}
