/*
 * Turns a list of drawing files into PDFs. The files arrive as a dialog parameter, and the user
 * picks the paper size, combining and monochrome options. Submit then asks for either a save path
 * or a folder and hands the chosen path to a local callback. That callback builds
 * DxfToPdfConverter parameters, runs the conversion and reports the outcome through the
 * notification service. Generated names join the date, customer initials and the job number's last
 * three characters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using BraleRa.Wpf.Utilities;
using CaltaNia.Common.Extensions;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels;

public class DrawingPrintViewModel : DialogViewModelBase
{
    private IEnumerable<string> _files;
    private FileSelectedMode _fileSelectedMode;
    
    private readonly IJobDataService _jobDataService;
    private readonly ISpinnerService _spinnerService;
    private readonly INotificationService _notificationService;
    private readonly ILogger<DrawingPrintViewModel> _logger;
    private readonly IDialogService _dialogService;

    private PaperSize _selectedPaperSize = PaperSize.AnsiC22X17;
    private bool _combineIntoOnePdf = true;
    private bool _convertToMonochrome = true;
    
    public DrawingPrintViewModel(ILogger<DrawingPrintViewModel> logger, IJobDataService jobDataService, ISpinnerService spinnerService, INotificationService notificationService, IDialogService dialogService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
        _spinnerService = spinnerService ?? throw new ArgumentNullException(nameof(spinnerService));
        _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        
        // Pairs each PaperSize value with its display name for the picker. The default is set
        // again through the property so that change notification fires.
        PaperSizes = EnumExtensions.GetEnumValuesWithDisplayNames<PaperSize>();
        SelectedPaperSize = PaperSize.AnsiC22X17;
        
        CancelCommand = new DelegateCommand(OnCloseExecute);
        SubmitCommand = new DelegateCommand(OnSubmitExecute);
    }
    
    private void OnSubmitExecute()
    {
        // Width and height come from the PaperSizeAttribute on the selected value. Without that
        // attribute both stay 0, and the converter receives 0 by 0.
        PaperSizeAttribute paperSize = SelectedPaperSize.GetEnumAttribute<PaperSize, PaperSizeAttribute>();
        float paperHeight = 0;
        float paperWidth = 0;
        if (paperSize != null)
        {
            paperWidth = paperSize.Width;
            paperHeight = paperSize.Height;
        }
        // The files are materialised once so the callback converts this same set. An empty list
        // ends Submit before any dialog opens and leaves this dialog open.
        var files = _files as string[] ?? _files.ToArray();

        if (files.Any() is false)
        {
            return;
        }

        // Runs when the file or folder dialog supplies a path, and returns without converting when
        // that path is empty. CombineIntoOnePdf and ConvertToMonochrome are read when the callback
        // runs, not when Submit was pressed.
        async void ConvertToDestination(string destinationPath)
        {
            if (string.IsNullOrEmpty(destinationPath))
            {
                return;
            }

            try
            {
                IsBusy = true;
                DxfToPdfConverter.Parameters parameters;
                // A combined PDF is written to the chosen file path with a null prefix. Separate
                // PDFs go into the chosen folder, and the generated prefix is passed along with
                // them.
                if (CombineIntoOnePdf)
                {
                    parameters = new DxfToPdfConverter.Parameters(files, paperWidth, paperHeight, CombineIntoOnePdf, ConvertToMonochrome, destinationPath, null);
                }
                else
                {
                    parameters = new DxfToPdfConverter.Parameters(files, paperWidth, paperHeight, CombineIntoOnePdf, ConvertToMonochrome, destinationPath, GetFileNamePrefix());
                }
                var converter = new DxfToPdfConverter(parameters);
                await converter.ConvertAsync(null);

                await _notificationService.ShowMessageAsync("PDF file(s) created successfully.");
            }
            catch (Exception e)
            {
                await _notificationService.ShowMessageAsync("Error while converting DXF(s) to PDF(s).");
                _logger.LogError(e, "Error while converting DXF(s) to PDF(s).");
            }
            finally
            {
                IsBusy = false;
            }
        }

        if (CombineIntoOnePdf)
        {
            string files_prefix;
            // The suggested save name adds a suffix chosen by selection mode. With prefix P,
            // AllApproved gives "P Approvals.pdf", AllDrawings gives "P ErecDwgs.pdf", and any
            // other mode gives "P.pdf".
            if (_fileSelectedMode == FileSelectedMode.AllApproved)
            {
                files_prefix = $"{GetFileNamePrefix()} Approvals.pdf";
            }
            else if (_fileSelectedMode == FileSelectedMode.AllDrawings)
            {
                files_prefix = $"{GetFileNamePrefix()} ErecDwgs.pdf";
            }
            else
            {
                files_prefix = $"{GetFileNamePrefix()}.pdf";
            }
        
            _dialogService.OpenSaveFileDialog("Save PDF", "PDF Files (*.pdf)|*.pdf", ConvertToDestination, files_prefix);
        }
        else
        {
            _dialogService.OpenFolderSelectionDialog(ConvertToDestination);
        }

        // This runs right after the save or folder dialog is requested. It always reports Cancel,
        // whether or not a conversion was started.
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    /// <summary>
    /// Starts from a yyyyMMdd date, then appends a space and at most two initials, then a hyphen
    /// and the job number's last three characters. For customer "Acme Steel Works" and job
    /// "J12345", the result is the date followed by " AS-345".
    /// </summary>
    private string GetFileNamePrefix()
    {
        string dateStr = DateTime.Now.ToString("yyyyMMdd");
        string initials = GetInitials(_jobDataService.Data?.CustomerName);

        // Initials beyond the first two are dropped, so "ASW" becomes "AS". A missing customer
        // gives empty initials, and the date stands alone.
        if (initials.Length > 2)
        {
            initials = initials.Substring(0, 2);
        }

        if (string.IsNullOrEmpty(initials) is false)
        {
            dateStr = $"{dateStr} {initials}";
        }

        // Job numbers of three characters or fewer are left out entirely rather than used whole.
        if (string.IsNullOrEmpty(_jobDataService.Data?.JobNumber) is false && _jobDataService.Data.JobNumber.Length > 3)
        {
            dateStr = $"{dateStr}-{_jobDataService.Data.JobNumber.Substring(_jobDataService.Data.JobNumber.Length - 3, 3)}";
        }

        return dateStr;
    }

    private string GetInitials(string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return string.Empty;
        }

        // Takes the first word character of every word plus every capital A to Z anywhere in the
        // input. For example, "McDonald Steel" yields "MDS" before the caller trims it to two.
        return string.Concat(Regex.Matches(input, @"\b\w|[A-Z]")).ToUpper();
    }
    

    private async void Callback(string destinationPath)
    {
        if (string.IsNullOrEmpty(destinationPath))
        {
            return;
        }
        
        try
        {
            await _spinnerService.Engage(nameof(Callback));
            
            DxfToPdfConverter.Parameters parameters;
            PaperSizeAttribute paperSize = SelectedPaperSize.GetEnumAttribute<PaperSize, PaperSizeAttribute>();
            float paperHeight = 0;
            float paperWidth = 0;
            if (paperSize != null)
            {
                paperWidth = paperSize.Width;
                paperHeight = paperSize.Height;
            }
            
            if (CombineIntoOnePdf)
            {
                parameters = new DxfToPdfConverter.Parameters(_files, paperWidth, paperHeight, CombineIntoOnePdf, ConvertToMonochrome, destinationPath, null);
            }
            else
            {
                parameters = new DxfToPdfConverter.Parameters(_files, paperWidth, paperHeight, CombineIntoOnePdf, ConvertToMonochrome, destinationPath, GetFileNamePrefix());
            }
            var converter = new DxfToPdfConverter(parameters);
            await converter.ConvertAsync(null);
            
            await _notificationService.ShowMessageAsync("PDF file(s) created successfully.");
        }
        catch (Exception e)
        {
            await _notificationService.ShowMessageAsync("Error while converting DXF(s) to PDF(s).");
            _logger.LogError(e, "Error while converting DXF(s) to PDF(s).");
        }
        finally
        {
            await _spinnerService.Release(nameof(Callback));
        }
    }

    private void OnCloseExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        // The file list changes only if the DrawingFiles key holds an IEnumerable of strings.
        // Otherwise the previous value stays.
        if (parameters.TryGetValue("DrawingFiles", out IEnumerable<string> files))
        {
            _files = files;
        }

        if (parameters.TryGetValue("FileSelectedMode", out FileSelectedMode fileSelectedMode))
        {
            _fileSelectedMode = fileSelectedMode;
        }
    }
    
    
    public List<KeyValuePair<PaperSize, string>> PaperSizes { get; }
    
    public PaperSize SelectedPaperSize
    {
        get => _selectedPaperSize;
        set => SetProperty(ref _selectedPaperSize, value);
    }

    /// <summary>
    /// This defaults to true and decides whether Submit opens a save-file dialog or a folder
    /// picker.
    /// </summary>
    public bool CombineIntoOnePdf 
    {
        get => _combineIntoOnePdf;
        set => SetProperty(ref _combineIntoOnePdf, value);
    }
    
    public bool ConvertToMonochrome
    {
        get => _convertToMonochrome;
        set => SetProperty(ref _convertToMonochrome, value);
    }

    public ICommand SubmitCommand { get;}
    public ICommand CancelCommand { get; }
   
    protected override string DefaultTitle => "Create PDF";
}
