/*
 * Bindable view of one shared file: its ID, logical ID, name, creation time and URL, each raising
 * change notification through SetProperty.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using System;

namespace BraleRa.Wpf.Model
{
    public class SharedFileModel: BaseModel
    {
        private Guid _id;
        private Guid _logicalId;
        private string _name;
        private DateTime _creationDateTime;
        private string _url;

        public Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public Guid LogicalId
        {
            get => _logicalId;
            set => SetProperty(ref _logicalId, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public DateTime CreationDateTime
        {
            get => _creationDateTime;
            set => SetProperty(ref _creationDateTime, value);
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        /// <summary>
        /// Copies all five DTO values through the setters. The result keeps no link to the DTO, so
        /// later changes to either are not shared.
        /// </summary>
        public static SharedFileModel FromDto(SharedFileDto sharedFileDto)
        {
            return new SharedFileModel
            {
                Id = sharedFileDto.Id,
                LogicalId = sharedFileDto.LogicalId,
                Name = sharedFileDto.Name,
                CreationDateTime = sharedFileDto.CreationDateTime,
                Url = sharedFileDto.Url
            };
        }
    }
}
