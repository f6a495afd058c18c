/*
 * Base for job view models that wires Generate and Overwrite commands to abstract methods a
 * subclass supplies, and exposes a MirrorPunches flag that starts true and raises change
 * notification when set.
 */
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using Prism.Commands;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels
{
    public abstract class JobBaseViewModel : BaseViewModel
    {
        private JobViewModel _jobData;
        private bool _mirrorPunches = true;
        public ICommand OverwriteCommand { get; set; }
        public ICommand GenerateCommand { get; set; }
        public bool MirrorPunches
        {
            get => _mirrorPunches;

            set => SetProperty(ref _mirrorPunches, value);
        }

        protected JobBaseViewModel()
        {
            GenerateCommand = new DelegateCommand(Generate);
            OverwriteCommand = new DelegateCommand(Overwrite);
        }

        protected abstract void Overwrite();

        protected abstract void Generate();
    }
}
