/*
 * Holds a job number, the jobs fetched from the server and the user's pick among them;
 * AvailableJobs stays empty until RetrieveJobs runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.Services;

namespace BraleRa.Wpf.ViewModel
{
    public class JobSelectViewModel : BaseViewModel
    {
        public JobSelectViewModel(string jobNumber) {
            JobNumber = jobNumber;
        }

        private string _jobNumber;
        public string JobNumber
        {
            get => _jobNumber;
            set => SetProperty(ref _jobNumber, value);
        }

        public async Task RetrieveJobs()
        {
            // Requests the "jobs" endpoint through HttpService as a JobDto array; assigning
            // AvailableJobs notifies bindings.
            AvailableJobs = await HttpService.Get<JobDto[]>("jobs");
        }

        private JobDto[] _availableJobs;
        public JobDto[] AvailableJobs
        {
            get => _availableJobs;
            set => SetProperty(ref _availableJobs, value);
        }

        private JobDto _selectedJob;
        public JobDto SelectedJob {
            get => _selectedJob;
            set => SetProperty(ref _selectedJob, value);
        }

    }
}
