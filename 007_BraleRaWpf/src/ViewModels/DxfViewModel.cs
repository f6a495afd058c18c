/*
 * Backs the DXF viewer dialog: it lists the files passed in, sorted by name, and forwards the
 * chosen file's path to the embedded DxfFileViewerViewModel for drawing. OnDialogOpened calls
 * Initialize only when both a file list and a default file are given. Initialize fills the list,
 * shows the first file and then selects the default. SelectedFile keeps a PropertyChanged handler
 * on the current file alone, so later path edits on that file redraw the viewer.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Utilities;
using BraleRa.Wpf.ViewModels.Bases;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels;

public class DxfViewModel : DialogViewModelBase
{
    /// <summary>
    /// Raised after each selection change, with the new file as its argument.
    /// </summary>
    public EventHandler<FileModel>? OnFileSelected;
    #region Properties

    private FileModel? _selectedFile;
    private readonly ILogger<DxfViewModel> _logger;

    public DxfFileViewerViewModel DxfFileViewerViewModel { get; }

    private readonly ObservableCollection<FileModel> _files = [];

    #endregion

    protected override string DefaultTitle { get; } = "DXF Viewer";


    #region Constructor

    public DxfViewModel(DxfFileViewerViewModel dxfFileViewerViewModel,
        ILogger<DxfViewModel> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        DxfFileViewerViewModel = dxfFileViewerViewModel ?? throw new ArgumentNullException(nameof(dxfFileViewerViewModel));
    }

    #endregion

    #region Properties

    public IEnumerable<FileModel> Files => _files;

    public FileModel? SelectedFile
    {
        get => _selectedFile;
        set
        {
            // The old file is captured first so its handler can be removed after SetProperty
            // overwrites the field.
            var previousFile = _selectedFile;
            if (SetProperty(ref _selectedFile, value))
            {
                if (previousFile != null)
                {
                    previousFile.PropertyChanged -= SelectedFileOnPropertyChanged;
                }

                // Notify subscribers that the selected file has changed
                OnFileSelected?.Invoke(this, value!);

                if (_selectedFile != null)
                {
                    // The handler is removed from the previously selected file above, so only the
                    // current selection raises it.
                    _selectedFile.PropertyChanged += SelectedFileOnPropertyChanged;
                    DxfFileViewerViewModel.FilePath = _selectedFile.Path;
                }
            }
        }
    }

    private void SelectedFileOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a change of the file's Path triggers a redraw.
        if (e.PropertyName == nameof(SelectedFile.Path))
        {
            DxfFileViewerViewModel.FilePath = SelectedFile?.Path!;
            _logger?.LogInformation("Selected file path changed to: {FilePath}", SelectedFile?.Path);
        }
    }

    #endregion


    #region Methods
    public void Initialize(IEnumerable<FileModel> files, FileModel? defaultFile = null)
    {
        _files.Clear();

        // Materialised once, so the input is enumerated a single time for both the list and the
        // default lookup.
        var enumerable = files as FileModel[] ?? files.ToArray();
        _files.InsertRange(enumerable
            .OrderBy(x => x.Name));

        // A helper must exist before FilePath is set. One the viewer already bound to its canvas
        // (SetCanvas) is kept; otherwise SetCanvas replaces this one once the canvas is available.
        DxfFileViewerViewModel.DxfFileHelper ??= new DxfFileHelper();
        // Shows the alphabetically first file right away, before any selection is made; for an
        // empty list the path becomes null.
        DxfFileViewerViewModel.FilePath = _files.FirstOrDefault()?.Path;

        if (defaultFile != null)
        {
            // Matches by Id, so a different instance with the same Id still works; with no match
            // SelectedFile ends up null.
            SelectedFile = enumerable.FirstOrDefault(f => f.Id == defaultFile.Id);
        }

        _logger?.LogInformation("DxfViewModel initialized with {Count} files.", _files.Count);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        if (parameters.TryGetValue("DrawingFiles", out IEnumerable<FileModel> files) &&
            parameters.TryGetValue("DefaultDrawingFile", out FileModel defaultFile))
        {
            Initialize(files, defaultFile);
        }
    }

    #endregion
}
