/*
 * Backs the create and edit task dialogs: the task being edited, the employees to choose from, and
 * the chosen assignee.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model.API;

namespace BraleRa.Wpf.ViewModel
{
    public class TaskEditViewModel : BaseViewModel
    {
        private PersonDto _assignedTo;

        public TaskDto Task { get; set; }

        public ObservableCollection<PersonDto> People { get; set; }

        public PersonDto AssignedTo
        {
            get => _assignedTo;
            set => SetProperty(ref _assignedTo, value);
        }
    }
}
