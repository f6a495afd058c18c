// The About dialog (version, portal address, open the log through 001's
// ILogService, the sample error dialog), the toasts of NotificationService as NotificationsView
// sees them through NotificationsViewModel, and the spinner's count.
using System.Security.Authentication;
using CoreUtils.Services;
using Microsoft.Extensions.Logging.Abstractions;

namespace BraleRa.Wpf.Tests.SignIn;

/// <summary>
/// Each test builds its view model or service directly, with a recording ILogService and the test
/// dialog service, so no window opens.
/// </summary>
public class AboutErrorNotificationTests
{
    /// <summary>The About dialog names the HostBaseAddress setting, or says it is missing.</summary>
    [Theory]
    [InlineData("http://127.0.0.1:5080/", "\nPortal API endpoint: http://127.0.0.1:5080/")]
    [InlineData(null, "\nPortal API endpoint: Not Configured")]
    public void About_ShowsPortalAddressSetting(string? setting, string shown)
    {
        // AppSettings is shared by the whole test process, so the old value is saved here and put
        // back in finally, even if an assertion fails.
        var before = ConfigurationManager.AppSettings["HostBaseAddress"];
        // Null removes the setting, which gives the "Not Configured" case.
        ConfigurationManager.AppSettings["HostBaseAddress"] = setting;
        try
        {
            var about = new AboutViewModel(new RecordingLogService(), new TestDialogs());
            // The setting is changed before the view model is built and opened, so whichever of
            // the two reads it sees the test value.
            about.OnDialogOpened(new DialogParameters());
            Assert.Equal(shown, about.PortalApiEndpoint);
        }
        finally
        {
            ConfigurationManager.AppSettings["HostBaseAddress"] = before;
        }
    }

    [Fact]
    public void About_ShowsVersion_OpensLogAndCloses_ShowsSampleError()
    {
        var logService = new RecordingLogService();
        var dialogs = new TestDialogs();
        var about = new AboutViewModel(logService, dialogs);
        IDialogResult? closed = null;
        // The listener stores the result when About asks to close, so null means the dialog is
        // still open.
        DialogUtilities.InitializeListener(about, r => closed = r);

        about.OnDialogOpened(new DialogParameters());

        var name = typeof(AboutViewModel).Assembly.GetName().Name;
        Assert.Matches($@"^{name} version: \d+(\.\d+)*$", about.ApplicationVersion);

        about.TestErrorDialogCommand.Execute(null);
        // The sample error goes through the dialog service as one ErrorDialogView with parameters;
        // it is not thrown.
        var (dialog, parameters) = Assert.Single(dialogs.Shown);
        Assert.Equal("ErrorDialogView", dialog);
        Assert.Equal("We encountered an issue while trying to connect to the server.", parameters.GetValue<string>("UserFriendlyErrorMessage"));
        Assert.IsType<AuthenticationException>(parameters.GetValue<Exception>("ErrorException"));
        // Minimum size 300 by 200, starting size 500 by 250.
        Assert.Equal((300d, 200d, 500d, 250d), (parameters.GetValue<double>("MinDialogWidth"), parameters.GetValue<double>("MinDialogHeight"),
            parameters.GetValue<double>("DialogWidth"), parameters.GetValue<double>("DialogHeight")));
        // Showing the sample error leaves About open.
        Assert.Null(closed);

        about.OpenLogCommand.Execute(null);
        Assert.Equal(1, logService.Opened);
        // Opening the log calls OpenLog once and also closes About with Cancel.
        Assert.Equal(ButtonResult.Cancel, closed!.Result);
    }

    [Fact]
    public async Task Notifications_ShowLiveInView_HideOnceEach()
    {
        // The view model is built on this same service instance, so its LiveToasts follow what the
        // service shows.
        var service = new NotificationService(new InlineDispatcher(), NullLogger<NotificationService>.Instance);
        var view = new NotificationsViewModel(service);

        await service.ShowMessageAsync("Folder owned by jdoe.");
        await service.ShowWarningAsync("Upload failed.");
        // Toasts keep the order of the calls, whatever their kind.
        Assert.Equal(["Folder owned by jdoe.", "Upload failed."], view.LiveToasts.Select(t => t.Message));

        var first = view.LiveToasts[0];
        first.HideCommand.Execute(null);
        // A second hide of the same toast must not remove another toast: "Upload failed." stays.
        first.HideCommand.Execute(null);
        Assert.Equal(["Upload failed."], view.LiveToasts.Select(t => t.Message));
    }

    [Fact]
    public async Task Spinner_ShowsWhileAnyEngageIsUnreleased()
    {
        var spinner = new SpinnerService(NullLogger<SpinnerService>.Instance);
        var changes = new List<bool>();
        // Records IsLoading only when it is raised, so repeated raises with an unchanged value
        // would show up as extra entries.
        spinner.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(spinner.IsLoading)) changes.Add(spinner.IsLoading); };

        await spinner.Engage();
        await spinner.Engage();
        // Two engages and one release leave the counter at 1, so the spinner still shows.
        await spinner.Release();
        Assert.True(spinner.IsLoading);
        Assert.Equal(1, spinner.Counter);

        await spinner.Release();
        // A release with the counter already at 0 keeps it at 0 instead of going to -1.
        await spinner.Release();
        Assert.False(spinner.IsLoading);
        Assert.Equal(0, spinner.Counter);
        // Only two raises: true on the first engage and false when the counter reaches zero.
        Assert.Equal([true, false], changes);
    }

    /// <summary>
    /// Counts OpenLog calls; the other members do nothing.
    /// </summary>
    private sealed class RecordingLogService : ILogService
    {
        public int Opened { get; private set; }

        /// <summary>
        /// Serilog's no-op logger, so nothing is written.
        /// </summary>
        public Serilog.ILogger ConfigureLogging(LoggingConfiguration loggingService = null!) => Serilog.Core.Logger.None;

        public Task CleanupOldLogs() => Task.CompletedTask;

        public Task OpenLog()
        {
            Opened++;
            return Task.CompletedTask;
        }
    }
}
