/*
 * Holds the path of the DXF file to show and draws it onto a canvas through DxfFileHelper.
 * SetCanvas creates a helper bound to the view's canvas and draws the current path. Each later
 * path assignment redraws, but only when the path is non-empty and the file exists.
 */
using System.IO;
using System.Windows.Controls;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Utilities;
using Microsoft.Extensions.Logging;

namespace BraleRa.Wpf.ViewModels;

public class DxfFileViewerViewModel : BaseViewModel
{
    private readonly ILogger<DxfFileViewerViewModel> _logger;
    private string? _filePath;

    public DxfFileHelper? DxfFileHelper;

    public DxfFileViewerViewModel(ILogger<DxfFileViewerViewModel> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }


    public string? FilePath
    {
        get => _filePath;
        set
        {
            // Stored even for a missing file, so a later SetCanvas draws this value.
            _filePath = value;
            OnFilePathChanged(value);
        }
    }

    public void SetCanvas(Canvas canvas)
    {
        DxfFileHelper = new DxfFileHelper(canvas);
        DxfFileHelper.Draw(FilePath);
        _logger.LogInformation("DxfFileHelper initialized with the Canvas Control.");
    }

    private void OnFilePathChanged(string? filePath)
    {
        if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        {
            DxfFileHelper.Draw(filePath);
            _logger.LogInformation("New file drew: {FilePath}", filePath);
        }
    }


}
