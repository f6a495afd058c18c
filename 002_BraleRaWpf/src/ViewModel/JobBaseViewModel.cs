/*
 * Base for job view models. It holds the shared JobDataViewModel and binds the Generate and
 * Overwrite commands to abstract methods that subclasses implement. It also deserializes Config
 * from a JSON resource when the view model is constructed, and keeps a MirrorPunches flag that
 * subclasses can pass on to their writers.
 */
using System.Windows.Input;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Properties;
using CaltaNia.Config;
using Newtonsoft.Json;

namespace BraleRa.Wpf.ViewModel;

public abstract class JobBaseViewModel : BaseViewModel
{
    private readonly JobDataViewModel _jobData;
    /// <summary>
    /// Punch mirroring is on by default until the user changes it.
    /// </summary>
    private bool _mirrorPunches = true;

    protected JobBaseViewModel(JobDataViewModel jobData)
    {
        _jobData = jobData;
        GenerateCommand = new RelayCommand(Generate);
        OverwriteCommand = new RelayCommand(Overwrite);
        LoadConfig();
    }

    private void LoadConfig()
    {
        // Config has a private setter and is assigned only here, so this check just skips loading
        // if Config is already set.
        if (Config != null) return;

        Config = JsonConvert.DeserializeObject<Config>(Resources.ConfigBomSummary ?? string.Empty);
    }

    protected abstract void Overwrite();
    protected abstract void Generate();

    public ICommand OverwriteCommand { get; set; }
    public ICommand GenerateCommand { get; set; }

    protected Config Config { get; private set; }

    public bool MirrorPunches
    {
        get => _mirrorPunches;
        set => SetProperty(ref _mirrorPunches, value);
    }

    public JobDataViewModel JobData => _jobData;
}
