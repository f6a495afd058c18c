/*
 * The program's services, as App.RegisterTypes registers them (one instance each). Kept free of
 * WPF types: App adds the two that need the WPF dispatcher (IThreadingUiService, IDispatcher).
 */
using ALTENOR.Common.Helpers;
using ALTENOR.Common.Services;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Services.FileParser;
using BraleRa.Wpf.Services.FolderWatcher;
using BraleRa.Wpf.ViewModels;
using CaltaNia.Resolver;

namespace BraleRa.Wpf.Services;

public static class ServiceRegistrations
{
    /// <summary>
    /// Each RegisterSingleton maps an interface, or a concrete type, to one instance per container,
    /// created when it is first resolved. Every consumer of an interface therefore shares the same
    /// object and its state.
    /// </summary>
    public static void Register(IContainerRegistry registry)
    {
        registry.RegisterSingleton<IHttpService, HttpService>();
        // PortalApi is a second HttpService-derived singleton, separate from the IHttpService
        // instance. Its requests go through the static Client, so both use the same client and
        // session.
        registry.RegisterSingleton<IPortalApi, PortalApi>();
        registry.RegisterSingleton<IAuthService, AuthService>();
        registry.RegisterSingleton<INotificationService, NotificationService>();
        registry.RegisterSingleton<ISpinnerService, SpinnerService>();
        // JobDataService is shared by JobOpeningService and the view models that read FolderPath
        // and JobLogicalId, so they all see the job that was opened last.
        registry.RegisterSingleton<IJobDataService, JobDataService>();
        registry.RegisterSingleton<IJobOpeningService, JobOpeningService>();
        registry.RegisterSingleton<IJobBackupService, JobBackupService>();
        registry.RegisterSingleton<IJobFolderSyncService, JobFolderSyncService>();
        // One folder selection: the folder JobOpeningService picks is the one JobFolderSyncService reads.
        registry.RegisterSingleton<OnlineFolderSelectionViewModel>();
        // RegisterInstance hands this one options object, built with its parameterless
        // constructor, to every consumer instead of letting the container construct it.
        registry.RegisterInstance(new SolrifenSettingOptions());
        registry.RegisterSingleton<FileOperationRetryHelper>();
        registry.RegisterSingleton<ISolrifenSettingService, SolrifenSettingService>();
        registry.RegisterSingleton<IJobFolderWatcherManager, JobFolderWatcherManager>();
        // The watcher is a singleton, so every resolution of IJobFolderWatcher, including the one
        // the manager receives, is the same watcher object.
        registry.RegisterSingleton<IJobFolderWatcher, JobFolderWatcher>();
        registry.RegisterSingleton<IFileChangeParsingManager, FileChangeParsingManager>();
        registry.RegisterSingleton<IFileChangeParsingService, FileChangeParsingService>();
        registry.RegisterSingleton<IFileParserService, FileParserService>();
        registry.RegisterSingleton<IFileParserResolver, FileParserResolver>();
        registry.RegisterSingleton<IFolderMoveService, FolderMoveService>();
        registry.RegisterSingleton<IBrowserService, BrowserService>();
        registry.RegisterSingleton<ISizLibraryService, SizLibraryService>();
        registry.RegisterSingleton<IFileSyncWhitelistService, FileSyncWhitelistService>();
        registry.RegisterSingleton<IMbsColorService, MbsColorService>();
        registry.RegisterSingleton<ISheetsFactory, SheetsFactory>();
        registry.RegisterSingleton<IGenericFilterService, GenericFilterService>();
        // BOMEditorViewModel creates its tab view models through this factory.
        registry.RegisterSingleton<IViewModelFactory, ViewModelFactory>();
    }
}
