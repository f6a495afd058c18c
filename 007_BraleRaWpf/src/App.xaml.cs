/*
 * The start: logging (001's LogService, Serilog behind ILogger<T>), the container with every
 * service, view and dialog the code injects or resolves, the static hooks, the settings load, then
 * the main window with MainViewModel and the sign-in that DefaultAppStartLoginAsync opens.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using BraleRa.Wpf.Helper;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels;
using BraleRa.Wpf.ViewModels.BomEditor;
using BraleRa.Wpf.ViewModels.ErrorDialog;
using BraleRa.Wpf.ViewModels.SizLibrary;
using BraleRa.Wpf.Views;
using BraleRa.Wpf.Views.BomEditor;
using BraleRa.Wpf.Views.ErrorDialog;
using BraleRa.Wpf.Views.SizLibrary;
using CoreUtils.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Dialogs;
using Prism.Ioc;
using Serilog;

namespace BraleRa.Wpf;

public partial class App : Application
{
    /// <summary>
    /// The container as a service provider, for code that asks it directly.
    /// </summary>
    public static IServiceProvider Services { get; private set; } = null!;

    public string AppVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "Unknown";

    /// <summary>
    /// The order of steps matters. Logging comes first so AddSerilog gets the configured logger.
    /// The container is registered and finalized before any Resolve. The settings are loaded before
    /// MainViewModel and the window are built. The sign-in runs only after the window is shown.
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        var logService = new LogService();
        // When ConfigureLogging gives null, the logger falls back to Serilog's static Log.Logger.
        var serilogLogger = logService.ConfigureLogging() ?? Log.Logger;
        // The discard means start-up neither waits for nor checks the cleanup.
        _ = logService.CleanupOldLogs();
        // Handled is left false, so after it is logged, the exception still takes WPF's default
        // course.
        DispatcherUnhandledException += (_, args) => serilogLogger.Error(args.Exception, "Unhandled exception");

        var container = new ServiceProviderContainerExtension();
        // dispose: true hands disposal of the Serilog logger to the logging provider.
        container.Services.AddLogging(builder => builder.AddSerilog(serilogLogger, dispose: true));
        container.Services.AddAutoMapper(cfg => cfg.AddProfile<MappingProfileHelper>());
        // Registers the same LogService instance that configured logging, so anything resolving
        // ILogService gets that instance.
        container.RegisterInstance<ILogService>(logService);
        RegisterTypes(container);
        // The locator is set before finalizing, so ContainerLocator.Container (which
        // ViewModelFactory uses) points at this container. FinalizeExtension then builds the
        // provider that every Resolve below needs.
        ContainerLocator.SetContainerExtension(container);
        container.FinalizeExtension();
        Services = container;

        // Static hooks: the UI dispatcher, and the services that keep their instance statically.
        ThreadingUiService.Dispatcher = Dispatcher;
        // The cast requires IAuthService to resolve to AuthService. Any other registration throws
        // InvalidCastException here and stops start-up.
        IAuthService.Instance = (AuthService)container.Resolve<IAuthService>();
        container.Resolve<ISpinnerService>();
        container.Resolve<ISolrifenSettingService>().Load();

        // Resolved after the settings Load, so the view model and the services it receives are
        // created with the settings already loaded.
        var mainViewModel = container.Resolve<MainViewModel>();
        var window = new MainWindow(mainViewModel, container.Resolve<NotificationsViewModel>(), container.Resolve<ISpinnerService>());
        // Set before Show, so Application.MainWindow refers to this shell from the start.
        MainWindow = window;
        window.Show();

        await mainViewModel.DefaultAppStartLoginAsync();
    }

    private static void RegisterTypes(IContainerRegistry registry)
    {
        // Registers Prism's own core services, including the dialog service that the dialog
        // registrations below are opened through.
        registry.RegisterRequiredTypes();
        // Every dialog registered below is hosted in this window type.
        registry.RegisterDialogWindow<ChromelessDialogWindow>();

        // Services, and the two on the WPF dispatcher
        ServiceRegistrations.Register(registry);
        // Registered after ServiceRegistrations, so these two registrations are the ones in force
        // for their interfaces.
        registry.RegisterSingleton<IThreadingUiService, ThreadingUiService>();
        registry.RegisterSingleton<IDispatcher, WpfDispatcher>();

        // Views and view models resolved by name from code (tabs, controls, services)
        foreach (var type in new[]
        {
            typeof(MainViewModel), typeof(NotificationsViewModel),
            typeof(JobView), typeof(TasksView), typeof(SyncView), typeof(DrawingsView), typeof(BOMView),
            typeof(BOMEditorView), typeof(RulesView), typeof(JobControlView),
            typeof(JobViewModel), typeof(TasksViewModel), typeof(SynchronizationViewModel), typeof(DrawingsViewModel),
            typeof(BOMViewModel), typeof(BOMEditorViewModel), typeof(RulesViewModel), typeof(JobControlViewModel),
            typeof(BillOfMaterialsViewModel), typeof(AssemblyViewModel), typeof(PurchaseOrderViewModel),
            typeof(JobBoardViewModel), typeof(ComponentViewModel), typeof(JobStatusViewModel), typeof(SharedFilesViewModel),
            typeof(DxfViewModel), typeof(DxfFileViewerViewModel),
        })
        {
            // Each type is registered as itself with Prism's Register, which is transient: every
            // Resolve gives a new instance.
            registry.Register(type, type);
        }

        // Dialogs, by the names the code opens them with
        registry.RegisterDialog<LoginView, LoginViewModel>();
        // RegisterDialog uses the view's type name as the dialog name by default.
        // FolderSelectionView, for example, is opened as "FolderSelectionView".
        registry.RegisterDialog<FolderSelectionView, FolderSelectionViewModel>();
        registry.RegisterDialog<FindJobView, FindJobViewModel>();
        registry.RegisterDialog<AboutView, AboutViewModel>();
        registry.RegisterDialog<ConfirmationDialogView, ConfirmationDialogViewModel>();
        registry.RegisterDialog<ErrorDialogView, ErrorDialogViewModel>();
        registry.RegisterDialog<ErrorDetailsDialogView, ErrorDetailsDialogViewModel>();
        registry.RegisterDialog<DxfView, DxfViewModel>();
        registry.RegisterDialog<DrawingPrintView, DrawingPrintViewModel>();
        registry.RegisterDialog<JobBoardEditView, JobBoardEditViewModel>();
        // This view model lives in BraleRa.Wpf.ViewModel, which the usings do not import, so it is
        // named in full.
        registry.RegisterDialog<JobBoardHistoryView, BraleRa.Wpf.ViewModel.JobBoardHistoryViewModel>();
        registry.RegisterDialog<RuleDetailsView, RuleDetailsViewModel>();
        registry.RegisterDialog<TaskEditView, TaskEditViewModel>();
        registry.RegisterDialog<AddColdFormAnglesView, AddColdFormAnglesViewModel>();
        registry.RegisterDialog<AddComponentView, AddComponentViewModel>();
        registry.RegisterDialog<AddFrameBoltsFastenersView, AddFrameBoltsFastenersViewModel>();
        registry.RegisterDialog<AddFrameCableView, AddFrameCableViewModel>();
        registry.RegisterDialog<AddFrameFabricatedView, AddFrameFabricatedViewModel>();
        registry.RegisterDialog<AddFramePlatesView, AddFramePlatesViewModel>();
        registry.RegisterDialog<AddFrameSealantsClosuresView, AddFrameSealantsClosuresViewModel>();
        registry.RegisterDialog<AddFrameSecondaryView, AddFrameSecondaryViewModel>();
        registry.RegisterDialog<AddFrameSheetingView, AddFrameSheetingViewModel>();
        registry.RegisterDialog<AddFrameStructuralView, AddFrameStructuralViewModel>();
        registry.RegisterDialog<AddFrameTrimView, AddFrameTrimViewModel>();
        registry.RegisterDialog<OpenApplyLibraryView, OpenApplyLibraryViewModel>();
        registry.RegisterDialog<ManageLibraryView, ManageLibraryViewModel>();
        registry.RegisterDialog<EditLibraryView, EditLibraryViewModel>();
    }
}
