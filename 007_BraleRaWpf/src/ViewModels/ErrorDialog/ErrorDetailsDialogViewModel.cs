/*
 * Shows the full error text handed over by another dialog and lets the user copy it, save it as a
 * text file that is then opened, or close the dialog. OnDialogOpened fills ErrorDetails from the
 * "ConfirmDialogMessage" parameter, and both Copy and Save read that property. Save failures are
 * logged and reported through a further error dialog instead of being thrown to the caller.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;

using Microsoft.Extensions.Logging;

using Prism.Commands;
using Prism.Dialogs;

using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;

namespace BraleRa.Wpf.ViewModels.ErrorDialog;

public class ErrorDetailsDialogViewModel : DialogViewModelBase
{
	private readonly IDialogService _dialogService;
	private readonly ILogger _logger;
	private readonly IBrowserService _browserService;

	protected override string DefaultTitle => "Error Details";

	public string ErrorDetails
	{
		get => _errorDetails;
		set => SetProperty(ref _errorDetails, value);
	}

	private string _errorDetails = string.Empty;

	public ErrorDetailsDialogViewModel(IDialogService dialogService, ILogger<ErrorDetailsDialogViewModel> logger, IBrowserService browserService)
	{
		_dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		_browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));

		// The dialog size is fixed here: 570 wide by 430 high.
		DialogWidth = 570;
		DialogHeight = 430;
	}

	/// <summary>
	/// Each read of these properties builds a new command instance around the same handler.
	/// </summary>
	public ICommand CopyCommand => new DelegateCommand(CopyCommandMethod);

	public ICommand SaveCommand => new AsyncDelegateCommand(SaveCommandAsync);

	public ICommand CloseCommand => new DelegateCommand(CloseCommandMethod);

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);
		// Only a non-null string under "ConfirmDialogMessage" replaces the text; otherwise
		// ErrorDetails keeps its empty-string initial value.
		if (parameters.TryGetValue<string>("ConfirmDialogMessage", out var confirmDialogMessage) &&
			confirmDialogMessage is not null)
		{
			ErrorDetails = confirmDialogMessage;
		}
	}

	private void CopyCommandMethod()
	{
		// The null fallback covers a null assigned through the public setter.
		Clipboard.SetText(ErrorDetails ?? string.Empty);
	}

	private void CloseCommandMethod()
	{
		// Closing reports Cancel and returns no parameters to the caller.
		RequestClose.Invoke(ButtonResult.Cancel);
	}

	private async Task SaveCommandAsync()
	{
		try
		{
			string assemblyFolder = AppDomain.CurrentDomain.BaseDirectory;
			// Files go to a "Logs" folder under the application's base directory, which is created
			// on first save.
			string filePath = Path.Combine(assemblyFolder, "Logs");
			if (!Directory.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
			}

			string currentdatetime = DateTime.Now.ToString("yyyyMMdd-HHmmss");
			// The name is stamped to the second, so two saves within the same second write to the
			// same file and the second write replaces the first.
			string fileName = $"ErrorDetails-{currentdatetime}.txt";
			filePath = Path.Combine(filePath, fileName);


			await File.WriteAllTextAsync(filePath, ErrorDetails);

			// The file is opened only after the write has finished without an exception.
			_browserService.OpenFile(filePath);
		}
		catch (UnauthorizedAccessException ex)
		{
			_logger.LogError(ex, "Failed to save error details: access denied");
			await _dialogService.ShowErrorDialogAsync("Unable to save error details: access denied.");
		}
		catch (IOException ex)
		{
			_logger.LogError(ex, "Failed to save error details: I/O error");
			await _dialogService.ShowErrorDialogAsync("Unable to save error details due to an I/O error.");
		}
		catch (Exception ex)
		{
			_logger.LogError(ex, "Failed to save error details");
			await _dialogService.ShowErrorDialogAsync("Unable to save error details.");
		}
	}
}
