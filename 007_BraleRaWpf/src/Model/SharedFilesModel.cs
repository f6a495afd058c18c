/*
 * Groups a job's IDs and number with its shared file DTOs. These are plain auto-properties, so
 * changing them raises no notification despite the BaseModel base.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using System;
using System.Collections.Generic;

namespace BraleRa.Wpf.Model
{
    public class SharedFilesModel : BaseModel
    {
        // job passed with the request to show modal 
        public Guid JobId { get; set; }
        public Guid JobLogicalId { get; set; }
        public string JobNumber { get; set; }
        public List<SharedFileDto> Files { get; set; } = [];
        public SharedFilesModel()
        {

        }

        /// <summary>
        /// The copy receives the same Files list object, so adding or removing files through either
        /// instance affects both.
        /// </summary>
        public SharedFilesModel Instance()
        {
            return new SharedFilesModel
            {
                JobId = JobId,
                JobLogicalId = JobLogicalId,
                JobNumber = JobNumber,
                Files = Files
            };
        }
    }
}
