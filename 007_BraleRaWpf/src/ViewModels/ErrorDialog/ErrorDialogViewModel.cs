/*
 * Backs the compact error dialog, which shows a user-friendly message and keeps the full exception
 * text for later use. OnDialogOpened reads the message and the exception from the dialog
 * parameters and sets HasException when an exception was supplied. The Details command opens
 * ErrorDetailsDialogView with that text, packed as ConfirmDialogParameters. Copy and Save work on
 * ErrorDetails in the same way the details dialog does, saving into the Logs folder and opening
 * the file, while Close returns Cancel.
 */
using System;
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

public class ErrorDialogViewModel : DialogViewModelBase
{
	private readonly IDialogService _dialogService;
	private readonly ILogger _logger;
	private readonly IBrowserService _browserService;
	/// <summary>
	/// Stays false until OnDialogOpened receives an "ErrorException" parameter.
	/// </summary>
	private bool _hasException;

	/// <summary>
	/// The version comes from App when the running application is that type; otherwise the title
	/// reads "Error - vUnknown".
	/// </summary>
	protected override string DefaultTitle =>
		$"Error - v{(Application.Current as App)?.AppVersion ?? "Unknown"}";

	private string _errorMessage = string.Empty;
	private string _errorDetails = string.Empty;

	public ErrorDialogViewModel(IDialogService dialogService, ILogger<ErrorDialogViewModel> logger, IBrowserService browserService)
	{
		_dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		_browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));

		// The height is kept small because only the short message is shown here; the full text is
		// in the details dialog.
		DialogWidth = 600;
		DialogHeight = 120;
	}

	public string ErrorMessage
	{
		get => _errorMessage;
		set => SetProperty(ref _errorMessage, value);
	}

	public string ErrorDetails
	{
		get => _errorDetails;
		set => SetProperty(ref _errorDetails, value);
	}

	public bool HasException
	{
		get => _hasException;
		set => SetProperty(ref _hasException, value);
	}

	public ICommand DetailsCommand => new DelegateCommand(DetailsCommandMethod);

	public ICommand CopyCommand => new DelegateCommand(CopyCommandMethod);

	public ICommand SaveCommand => new AsyncDelegateCommand(OnSaveAsync);

	public ICommand CloseCommand => new DelegateCommand(CloseCommandMethod);

	private void CopyCommandMethod()
	{
		Clipboard.SetText(ErrorDetails ?? string.Empty);
	}

	private void CloseCommandMethod()
	{
		RequestClose.Invoke(ButtonResult.Cancel);
	}

	private void DetailsCommandMethod()
	{
		// The title "Error Details" and the full text travel together, and
		// ToDialogParametersWithTitle turns them into the parameters the details dialog reads when
		// it opens.
		ConfirmDialogParameters parameters = new("Error Details", ErrorDetails);

		_dialogService.ShowDialog("ErrorDetailsDialogView", parameters.ToDialogParametersWithTitle());
	}

	/// <summary>
	/// Writes ErrorDetails to Logs\ErrorDetails-yyyyMMdd-HHmmss.txt under the base directory, then
	/// opens the file; failures are logged and shown in another error dialog.
	/// </summary>
	private async Task OnSaveAsync()
	{
		try
		{
			string assemblyFolder = AppDomain.CurrentDomain.BaseDirectory;
			string filePath = Path.Combine(assemblyFolder, "Logs");
			if (!Directory.Exists(filePath))
			{
				Directory.CreateDirectory(filePath);
			}

			string currentdatetime = DateTime.Now.ToString("yyyyMMdd-HHmmss");
			string fileName = $"ErrorDetails-{currentdatetime}.txt";
			filePath = Path.Combine(filePath, fileName);


			await File.WriteAllTextAsync(filePath, ErrorDetails);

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

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		#region --[INITIALIZE ERROR MESSAGE USING UFM PARAMS]------------------

		// A missing key leaves ErrorMessage empty, and a key present with a null value also gives
		// an empty string.
		if (parameters.TryGetValue<string>("UserFriendlyErrorMessage", out var errorMessage))
		{
			ErrorMessage = errorMessage ?? string.Empty;
		}
		#endregion

		#region --[INITIALIZE ERROR DETAILS USING EXCEPTION]-------------------

		if (parameters.TryGetValue<Exception>("ErrorException", out var exception))
		{
			// Exception.ToString includes the type, message, stack trace and any inner exceptions,
			// so the details carry more than the message alone.
			ErrorDetails = exception.ToString();
			// HasException is only ever set to true; nothing in this class sets it back to false.
			HasException = true;
		}
		#endregion
	}
}
