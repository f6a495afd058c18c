/*
 * Manages the files shared for the current job. It loads them from the HTTP service, uploads files
 * picked in a file dialog or dropped on the view, and copies or opens a file's URL. Load and
 * upload each engage the spinner under a name and release that same name in a finally block. They
 * then replace SharedFiles with a freshly mapped collection and rebuild SharedFilesView over it on
 * the UI dispatcher. Both need job data with a JobLogicalId; loading also needs an AuthService
 * session and returns silently without one, while uploading shows a warning.
 */
using AutoMapper;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using ALTENOR.Common.Dto;
using BraleRa.Wpf.Services.PrismDialogService;

using Clipboard = System.Windows.Forms.Clipboard;

namespace BraleRa.Wpf.ViewModels;

public class SharedFilesViewModel : BaseViewModel
{
    private ICollectionView? _sharedFilesView;
    private readonly INotificationService _notificationService;
    private readonly IHttpService _httpService;
    private readonly ISpinnerService _spinnerService;
    private readonly IJobDataService _jobDataService;
    private readonly IDialogService _dialogService;
    private readonly IMapper _mapper;
    private readonly ILogger<SharedFilesViewModel>? _logger;

    private ObservableCollection<SharedFileModel>? _sharedFiles;

    public SharedFilesViewModel(INotificationService notificationService, ISpinnerService spinnerService, IJobDataService jobDataService, 
        IHttpService httpService, IDialogService dialogService, IMapper mapper)
    {
        _notificationService = notificationService;
        _httpService = httpService;
        _spinnerService = spinnerService;
        _dialogService = dialogService;
        _jobDataService = jobDataService;
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

        // Resolved from the Prism container rather than taken as a constructor argument; every use
        // goes through ?. so a null logger only skips logging.
        _logger = ContainerLocator.Container.Resolve<ILogger<SharedFilesViewModel>>();

        UploadFileCommand = new AsyncDelegateCommand(UploadSharedFileAsync);

        // DelegateCommand discards the Task these lambdas return, so nothing awaits the copy or
        // open; both methods therefore catch their own errors.
        CopyFileUrlCommand =
            new DelegateCommand<SharedFileModel>((SharedFileModel sharedFileDto) => CopyFileUrlAsync(sharedFileDto));

        OpenFileUrlCommand =
            new DelegateCommand<SharedFileModel>((SharedFileModel sharedFileDto) => OpenFileUrlAsync(sharedFileDto));

        FilesDroppedCommand =
            new AsyncDelegateCommand<string[]>((string[] sharedFileDto) => FileDroppedAsync(sharedFileDto));

        // SharedFiles starts as an empty collection, while SharedFilesView stays null until the
        // first load or upload builds it.
        SharedFiles = new ObservableCollection<SharedFileModel>();
    }

    private async Task FileDroppedAsync(string[]? files)
    {
        // A null drop is ignored; an empty array still reaches UploadSharedFiles, which warns
        // about it.
        if (files is not null)
            await UploadSharedFiles(files);
    }

    public ICommand UploadFileCommand { get; }

    public ICommand CopyFileUrlCommand { get; }

    public ICommand OpenFileUrlCommand { get; }

    public ICommand FilesDroppedCommand { get; }

    public ICollectionView? SharedFilesView
    {
        get => _sharedFilesView;
        set => SetProperty(ref _sharedFilesView, value);
    }

    public ObservableCollection<SharedFileModel>? SharedFiles
    {
        get => _sharedFiles;
        set => SetProperty(ref _sharedFiles, value);
    }

    public async Task GetDataAsync()
    {
        // Runs the load on a thread-pool thread, which is why GetSharedFilesAsync marshals every
        // change to SharedFiles and SharedFilesView through the dispatcher.
        await Task.Run(async () => { await GetSharedFilesAsync(); });
    }

    private async Task GetSharedFilesAsync()
    {
        if (_jobDataService.Data == null || AuthService.Instance.Session == null || !_jobDataService.JobLogicalId.HasValue)
            return;

        try
        {
            await _spinnerService.Engage("GetSharedFilesAsync");

            // The doubled braces in the interpolated string produce a literal "{jobLogicalId}",
            // which Replace then swaps for the id, so job 42 requests "sharedfiles/42".
            var response = await _httpService.GetAsync<IList<SharedFileDto>>($"sharedfiles/{{jobLogicalId}}"
                .Replace("{jobLogicalId}", _jobDataService.JobLogicalId.Value.ToString()));

            await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // With no files the existing collection is only cleared and kept. With files it is
                // replaced by a new mapped instance. The view is rebuilt in both cases so it
                // follows whichever collection SharedFiles now holds.
                SharedFiles?.Clear();

                if (response.Count == 0)
                {
                    _logger?.LogInformation("No shared files found for this job.");
                }
                else
                {
                    SharedFiles = _mapper.Map<ObservableCollection<SharedFileModel>>(response);
                    _logger?.LogInformation("Shared Files loaded.");
                }

                SharedFilesView = CollectionViewSource.GetDefaultView(SharedFiles);
                SharedFilesView.Refresh();
            });
        }
        catch (Exception ex)
        {
            // Failures are logged and reported to the user on the UI thread.
            _logger?.LogError(ex, "Error loading shared files.");
            // Dispatcher.Invoke returns the Task from ShowErrorDialogAsync, and awaiting it holds
            // the finally block, and so the spinner release, until that task completes.
            await System.Windows.Application.Current.Dispatcher.Invoke(() =>
                _dialogService.ShowErrorDialogAsync("Something went wrong, please contact support.", ex));
        }
        finally
        {
            await _spinnerService.Release("GetSharedFilesAsync");
        }
    }

    public async Task UploadSharedFileAsync()
    {
        var openFileDialog = new Microsoft.Win32.OpenFileDialog
        {
            Title = "Select files to upload to Shared Files",
            Multiselect = true
        };

        // ShowDialog returns bool?; a cancelled or closed dialog gives false or null and nothing
        // is uploaded. The main window owns the dialog.
        var dialogResult = openFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
        if (dialogResult != true) return;

        await UploadSharedFiles(openFileDialog.FileNames);
    }

    public async Task UploadSharedFiles(string[] files)
    {
        // Both guards return before the spinner is engaged, so neither needs a matching Release.
        if (_jobDataService.Data == null || !_jobDataService.JobLogicalId.HasValue)
        {
            await _notificationService.ShowWarningAsync("No job selected or job ID is missing.");
            return;
        }

        if (!files.Any())
        {
            await _notificationService.ShowWarningAsync("No files selected for upload.");
            return;
        }

        try
        {
            await _spinnerService.Engage("UploadSharedFiles");

            // Built the same way as the load path, so job 42 posts to "sharedfiles/42/content".
            var response = await _httpService.UploadSharedFilesAsync<SharedFilesDto>(
                files,
                $"sharedfiles/{{jobLogicalId}}/content"
                    .Replace("{jobLogicalId}", _jobDataService.JobLogicalId.Value.ToString())
            );
            
            // A null response shows an error and leaves the current list and view untouched.
            if (response == null)
            {
                await _dialogService.ShowErrorDialogAsync("An error occurred while uploading shared files.");
                return;
            }
            
            await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                SharedFiles?.Clear();
                // The whole collection is replaced, so afterwards the view shows exactly the
                // entries in response.Files rather than the old list with the new files appended.
                SharedFiles = _mapper.Map<ObservableCollection<SharedFileModel>>(response.Files);

                SharedFilesView = CollectionViewSource.GetDefaultView(SharedFiles);
                SharedFilesView.Refresh();
            });
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Error uploading files.");
            await _dialogService.ShowErrorDialogAsync("An error occurred while uploading.", ex);
        }
        finally
        {
            await _spinnerService.Release("UploadSharedFiles");
        }
    }

    private async Task CopyFileUrlAsync(SharedFileModel commandParameter)
    {
        var sharedFileDto = commandParameter;
        // A null parameter shows a generic error instead of reaching Clipboard.SetText.
        if (sharedFileDto == null)
        {
            await _dialogService.ShowErrorDialogAsync("Something went wrong, please contact support.");
            return;
        }

        try
        {
            // The Windows Forms clipboard throws on a null or empty string and when it cannot
            // access the clipboard; both cases land in the catch below.
            Clipboard.SetText(sharedFileDto.Url);
            await _notificationService.ShowMessageAsync("Copied URL for " + sharedFileDto.Name + " file.");
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Error copying URL to the clipboard.");
            await _dialogService.ShowErrorDialogAsync("An error occurred while trying to copy the URL. Please contact support.",
                ex);
        }
    }

    private async Task OpenFileUrlAsync(SharedFileModel commandParameter)
    {
        var sharedFileDto = commandParameter;
        if (sharedFileDto == null)
        {
            await _dialogService.ShowErrorDialogAsync("Something went wrong, please contact support.");
            return;
        }

        try
        {
            // UseShellExecute hands the URL to the shell, which opens it with the handler
            // registered for its scheme; without it, Process.Start would try to run the URL as an
            // executable file.
            var psi = new ProcessStartInfo
            {
                FileName = sharedFileDto.Url,
                UseShellExecute = true
            };
            Process.Start(psi);
            _logger?.LogInformation(sharedFileDto.Url + " was opened in the default web browser.");
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Error opening URL in the default web browser.");
            await _dialogService.ShowErrorDialogAsync("An error occurred while trying to open the URL. Please contact support.",
                ex);
        }
    }
}
