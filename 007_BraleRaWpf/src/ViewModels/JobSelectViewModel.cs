/*
 * Holds the job number it was created with, loads every job from the server into AvailableJobs on
 * request, and keeps the user's SelectedJob. AvailableJobs stays null until RetrieveJobsAsync is
 * awaited.
 */
using AutoMapper;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.ViewModels
{
    public class JobSelectViewModel : BaseViewModel
    {
        private List<JobModel> _availableJobs;
        private JobModel? _selectedJob;
        private string _jobNumber;

        private readonly IHttpService _httpServiceInstance;
        private readonly IMapper _mapper;
        public JobSelectViewModel(string jobNumber, IHttpService httpServiceInstance, IMapper mapper)
        {
            // Assigned through the property so that change notification runs from the start.
            JobNumber = jobNumber;
            _httpServiceInstance = httpServiceInstance;
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }
        public string JobNumber
        {
            get => _jobNumber;
            set => SetProperty(ref _jobNumber, value);
        }

        /// <summary>
        /// Replaces AvailableJobs with a new list on each call, which raises change notification
        /// for the whole list; a SelectedJob chosen from an earlier list is not cleared.
        /// </summary>
        public async Task RetrieveJobsAsync()
        {
            var jobs = await _httpServiceInstance.GetAsync<IList<JobDto>>("jobs");
            AvailableJobs = _mapper.Map<List<JobModel>>(jobs);
        }

        public List<JobModel> AvailableJobs
        {
            get => _availableJobs;
            set => SetProperty(ref _availableJobs, value);
        }

        /// <summary>
        /// One of the mapped jobs of AvailableJobs.
        /// </summary>
        public JobModel? SelectedJob
        {
            get => _selectedJob;
            set => SetProperty(ref _selectedJob, value);
        }
    }
}
