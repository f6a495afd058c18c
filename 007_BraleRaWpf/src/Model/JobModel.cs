/*
 * Bindable summary of a job holding its ID, project name and number. FromDto maps a JobDto onto
 * it, and Instance makes a detached copy with the same three values.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using System;

namespace BraleRa.Wpf.Model
{
    public class JobModel : BaseModel
    {
        private string _projectName;
        private Guid _id;
        private string _jobNumber;

        public Guid Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { SetProperty(ref _projectName, value); }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set { SetProperty(ref _jobNumber, value); }
        }

        public static JobModel FromDto(JobDto job)
        {
            return new JobModel
            {
                Id = job.Id,
                ProjectName = job.ProjectName,
                JobNumber = job.JobNumber,
            };
        }

        /// <summary>
        /// Returns a new object, so edits to the copy neither change the original nor raise
        /// notifications on it.
        /// </summary>
        public JobModel Instance()
        {
            return new JobModel
            {
                Id = Id,
                ProjectName = ProjectName,
                JobNumber = JobNumber
            };
        }
    }
}
