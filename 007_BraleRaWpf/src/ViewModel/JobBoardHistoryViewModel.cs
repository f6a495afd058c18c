/*
 * Shows a list of job board log entries in a dialog. The opener passes the collection under the
 * "JobBoardLogList" key, OnDialogOpened stores it in JobBoardLogModel for binding, and
 * CloseCommand closes the dialog with a Cancel result.
 */
using System.Collections.ObjectModel;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModel;

public class JobBoardHistoryViewModel : DialogViewModelBase
{
    private ObservableCollection<JobBoardLogModel>? _jobBoardLogModel;

    public ObservableCollection<JobBoardLogModel>? JobBoardLogModel
    {
        get => _jobBoardLogModel;
        set => SetProperty(ref _jobBoardLogModel, value);
    }

    public JobBoardHistoryViewModel()
    {
        CloseCommand = new DelegateCommand(OnCloseExecute);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // A missing key or a null value leaves whatever collection was already held.
        if (parameters.TryGetValue("JobBoardLogList", out ObservableCollection<JobBoardLogModel>? jobBoardLogList))
        {
            if (jobBoardLogList != null) JobBoardLogModel = jobBoardLogList;
        }
    }

    private void OnCloseExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    protected override string DefaultTitle => "Job Status History";

    public System.Windows.Input.ICommand CloseCommand { get; }
}
