/*
 * Backs a four-tab sheeting editor (roof, wall, ridge, liner), where each tab pairs a displayed
 * ObservableCollection with a backing list holding every item. SetPieces fills both from the
 * caller. Add, Duplicate and Remove then change both lists together, so rebuilding the display
 * from the backing list keeps those edits. The filter command clears the displayed list and
 * refills it from the backing list through IGenericFilterService. Header and item check commands
 * re-query whether the Remove and Duplicate commands are enabled. Until SetPieces has run, the
 * lists are null and the item commands change nothing.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor
{
    public class SheetingViewModel : TabItemBaseViewModel
    {
        #region Properties

        public override string Name => "Sheeting";

        public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Sheeting;

        public override Visibility CloseIcon => Visibility.Collapsed;

        #endregion

        #region Vars

        private readonly IDialogService _dialogService;
        private readonly IGenericFilterService _filterService;
        /// <summary>
        /// Items offered by the vendor combo boxes; the constructor sets exactly two, and each
        /// tab's selected vendor starts as the first of them.
        /// </summary>
        private ObservableCollection<string> _vendorComboBoxSource;
        /// <summary>
        /// Each tab pairs a displayed collection (RoofList etc.) with a _getListOf… field holding
        /// the full list that SetPieces received; filtering reads from the latter and writes to the
        /// former.
        /// </summary>
        private ObservableCollection<SheetingModel>? _roofList;
        private IList<SheetingModel>? _getListOfRoofList;
        private ObservableCollection<SheetingModel>? _wallList;
        private IList<SheetingModel>? _getListOfWallList;
        private ObservableCollection<SheetingModel>? _ridgeList;
        private IList<SheetingModel>? _getListOfRidgeList;
        private ObservableCollection<SheetingModel>? _linerList;
        private IList<SheetingModel>? _getListOfLinerList;
        private bool _isSelectAllRoofList;
        private bool _isSelectAllWallList;
        private bool _isSelectAllRidgeList;
        private bool _isSelectAllLinerList;
        /// <summary>
        /// Empty filter text means "show everything" to the Filter…ListMethod methods, so a fresh
        /// instance shows full lists after a filter pass.
        /// </summary>
        private string _filterTextRoofList = string.Empty;
        private string _filterTextWallList = string.Empty;
        private string _filterTextRidgeList = string.Empty;
        private string _filterTextLinerList = string.Empty;
        /// <summary>
        /// Stored as plain strings and compared to "Domestic" ignoring case when a frame is added;
        /// this value also becomes the new item's Vendor.
        /// </summary>
        private string _selectedVendorRoof = "Domestic";
        private string _selectedVendorWall = "Domestic";
        private string _selectedVendorRidge = "Domestic";
        private string _selectedVendorLiner = "Domestic";
        #endregion

        #region Commands
        /// <summary>
        /// Only the Remove and Duplicate commands are built once here, with can-execute predicates,
        /// because the …ItemsCheckCommandMethod methods cast them back to
        /// DelegateCommand&lt;object&gt; to raise CanExecuteChanged; a new instance per read would
        /// not reach the bound button.
        /// </summary>
        public SheetingViewModel(IDialogService dialogService, IGenericFilterService filterService)
        {
            _vendorComboBoxSource = new() { "Domestic", "Import" };

            // Both services are needed by later commands (the dialog for Add, the filter for
            // Filter), so a missing one fails at construction instead of at first use.
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));

            // The roof pair shares CanExecuteRoofCommand, so both buttons enable and disable
            // together based on whether any roof item is checked.
            RemoveFrameRoofCommand = new DelegateCommand<object>(RemoveFrameRoofMethod, CanExecuteRoofCommand);
            DuplicateFrameRoofCommand = new DelegateCommand<object>(DuplicateFrameRoofMethod, CanExecuteRoofCommand);

            RemoveFrameWallCommand = new DelegateCommand<object>(RemoveFrameWallMethod, CanExecuteWallCommand);
            DuplicateFrameWallCommand = new DelegateCommand<object>(DuplicateFrameWallMethod, CanExecuteWallCommand);

            RemoveFrameRidgeCommand = new DelegateCommand<object>(RemoveFrameRidgeMethod, CanExecuteRidgeCommand);
            DuplicateFrameRidgeCommand = new DelegateCommand<object>(DuplicateFrameRidgeMethod, CanExecuteRidgeCommand);

            RemoveFrameLinerCommand = new DelegateCommand<object>(RemoveFrameLinerMethod, CanExecuteLinerCommand);
            DuplicateFrameLinerCommand = new DelegateCommand<object>(DuplicateFrameLinerMethod, CanExecuteLinerCommand);
        }

        public ICommand RemoveFrameRoofCommand { get; }
        public ICommand DuplicateFrameRoofCommand { get; }
        /// <summary>
        /// Expression-bodied, so each read of this property creates a new command; these carry no
        /// can-execute predicate and stay enabled.
        /// </summary>
        public ICommand AddFrameRoofCommand => new AsyncDelegateCommand<object>(AddFrameRoofMethod);
        public ICommand FilterRoofListCommand => new DelegateCommand<object>(FilterRoofListMethod);
        /// <summary>
        /// Takes bool? so an indeterminate header checkbox (null) can be passed through; the
        /// handler then leaves items as they are.
        /// </summary>
        public ICommand RoofHeaderCheckedCommand => new DelegateCommand<bool?>(RoofHeaderCheckedCommandMethod);
        public ICommand RoofItemsCheckCommand => new DelegateCommand<object>(RoofItemsCheckCommandMethod);

        public ICommand RemoveFrameWallCommand { get; }
        public ICommand DuplicateFrameWallCommand { get; }
        public ICommand AddFrameWallCommand => new AsyncDelegateCommand<object>(AddFrameWallMethod);
        public ICommand FilterWallListCommand => new DelegateCommand<object>(FilterWallListMethod);
        public ICommand WallHeaderCheckedCommand => new DelegateCommand<bool?>(WallHeaderCheckedCommandMethod);
        public ICommand WallItemsCheckCommand => new DelegateCommand<object>(WallItemsCheckCommandMethod);


        public ICommand RemoveFrameRidgeCommand { get; }
        public ICommand DuplicateFrameRidgeCommand { get; }
        public ICommand AddFrameRidgeCommand => new AsyncDelegateCommand<object>(AddFrameRidgeMethod);
        public ICommand FilterRidgeListCommand => new DelegateCommand<object>(FilterRidgeListMethod);
        public ICommand RidgeHeaderCheckedCommand => new DelegateCommand<bool?>(RidgeHeaderCheckedCommandMethod);
        public ICommand RidgeItemsCheckCommand => new DelegateCommand<object>(RidgeItemsCheckCommandMethod);

        public ICommand RemoveFrameLinerCommand { get; }
        public ICommand DuplicateFrameLinerCommand { get; }
        public ICommand AddFrameLinerCommand => new AsyncDelegateCommand<object>(AddFrameLinerMethod);
        public ICommand FilterLinerListCommand => new DelegateCommand<object>(FilterLinerListMethod);
        public ICommand LinerHeaderCheckedCommand => new DelegateCommand<bool?>(LinerHeaderCheckedCommandMethod);
        public ICommand LinerItemsCheckCommand => new DelegateCommand<object>(LinerItemsCheckCommandMethod);

        public ICommand NeedReviewCommand => new DelegateCommand<object>(NeedReviewMethod);
        public ICommand SubmitReviewCommand => new DelegateCommand<object>(SubmitReviewMethod);
        public ICommand ApproveCommand => new DelegateCommand<object>(ApproveMethod);
        public ICommand RejectCommand => new DelegateCommand<object>(RejectMethod);
        #endregion

        #region Get/Sets
        /// <summary>
        /// Setting the text only stores it and notifies; the list is refiltered only when
        /// FilterRoofListCommand runs.
        /// </summary>
        public string FilterTextRoofList
        {
            get => _filterTextRoofList;
            set => SetProperty(ref _filterTextRoofList, value);
        }
        /// <summary>
        /// SetPieces replaces this collection with a new instance, and SetProperty raises the
        /// change so bindings pick up the new object.
        /// </summary>
        public ObservableCollection<SheetingModel>? RoofList
        {
            get => _roofList;
            set => SetProperty(ref _roofList, value);
        }
        public bool IsSelectAllRoofList
        {
            get => _isSelectAllRoofList;
            set => SetProperty(ref _isSelectAllRoofList, value);
        }

        public string FilterTextWallList
        {
            get => _filterTextWallList;
            set => SetProperty(ref _filterTextWallList, value);
        }
        public ObservableCollection<SheetingModel>? WallList
        {
            get => _wallList;
            set => SetProperty(ref _wallList, value);
        }
        public bool IsSelectAllWallList
        {
            get => _isSelectAllWallList;
            set => SetProperty(ref _isSelectAllWallList, value);
        }

        public string FilterTextRidgeList
        {
            get => _filterTextRidgeList;
            set => SetProperty(ref _filterTextRidgeList, value);
        }
        public ObservableCollection<SheetingModel>? RidgeList
        {
            get => _ridgeList;
            set => SetProperty(ref _ridgeList, value);
        }
        public bool IsSelectAllRidgeList
        {
            get => _isSelectAllRidgeList;
            set => SetProperty(ref _isSelectAllRidgeList, value);
        }

        public string FilterTextLinerList
        {
            get => _filterTextLinerList;
            set => SetProperty(ref _filterTextLinerList, value);
        }
        public ObservableCollection<SheetingModel>? LinerList
        {
            get => _linerList;
            set => SetProperty(ref _linerList, value);
        }
        public bool IsSelectAllLinerList
        {
            get => _isSelectAllLinerList;
            set => SetProperty(ref _isSelectAllLinerList, value);
        }

        public ObservableCollection<string> VendorComboBoxSource
        {
            get => _vendorComboBoxSource;
            set => SetProperty(ref _vendorComboBoxSource, value);
        }
        public string SelectedVendorRoof
        {
            get => _selectedVendorRoof;
            set => SetProperty(ref _selectedVendorRoof, value);
        }

        public string SelectedVendorWall
        {
            get => _selectedVendorWall;
            set => SetProperty(ref _selectedVendorWall, value);
        }

        public string SelectedVendorLiner
        {
            get => _selectedVendorLiner;
            set => SetProperty(ref _selectedVendorLiner, value);
        }
        public string SelectedVendorRidge
        {
            get => _selectedVendorRidge;
            set => SetProperty(ref _selectedVendorRidge, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the roof list exists and holds at least one checked item; e.g.
        /// three items with one checked enables Remove and Duplicate, none checked disables them.
        /// </summary>
        private bool CanExecuteRoofCommand(object arg)
        {
            if (RoofList is not null)
            {
                return RoofList.Any(a => a.IsChecked);
            }
            return false;
        }
        /// <summary>
        /// Expects the command parameter to be this view model; any other parameter makes the
        /// command do nothing.
        /// </summary>
        private void DuplicateFrameRoofMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                // Null check for Roof List
                if (sheetingViewModel.RoofList is null) return;

                // Get checked items

                IEnumerable<SheetingModel> checkedBakeList = sheetingViewModel.RoofList.Where(s => s.IsChecked).ToList();

                // The checked items were copied into a list first, because adding to RoofList
                // while still enumerating it would throw an InvalidOperationException.
                foreach (var item in checkedBakeList)
                {
                    // Each checked item gets one clone, appended at the end; e.g. five items with
                    // two checked become seven, with the original two still checked.
                    var newFrame = (SheetingModel)item.Clone();
                    // Leaving clones unchecked keeps a second Duplicate or Remove from acting on
                    // them as well.
                    newFrame.IsChecked = false; // Ensure the duplicated item is not checked

                    // Duplicate the checked item
                    RoofList?.Add(newFrame);
                    // Adding to the backing list too keeps the clone visible after the filter is
                    // cleared and the display is rebuilt.
                    _getListOfRoofList?.Add(newFrame);
                }
            }
        }

        /// <summary>
        /// Deletes every checked roof item from both the displayed and the backing list; the
        /// parameter must be this view model as in Duplicate.
        /// </summary>
        private void RemoveFrameRoofMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                //remove from the list
                // Null check for Roof List
                if (sheetingViewModel.RoofList is null) return;

                // Get checked items

                List<SheetingModel> checkedBakeList = sheetingViewModel.RoofList.Where(s => s.IsChecked).ToList();

                // Iterates over the snapshot list, since removing from RoofList while enumerating
                // it directly would throw.
                foreach (var item in checkedBakeList)
                {
                    // Remove the checked item
                    RoofList?.Remove(item);
                    // Removing from the backing list as well keeps the item from coming back when
                    // the filter is rebuilt.
                    _getListOfRoofList?.Remove(item);
                }
            }
        }

        /// <summary>
        /// Opens the "AddFrameSheetingView" dialog and appends the SheetingModel it returns to both
        /// roof lists.
        /// </summary>
        private async Task AddFrameRoofMethod(object obj)
        {
            // VendorType is sent as a bool: true when the selected roof vendor is "Domestic" in
            // any letter case, false for "Import".
            var dialogResult = await _dialogService.ShowDialogAsync("AddFrameSheetingView", new DialogParameters
            {
                { "Title", "Add Frame" },
                { "VendorType", SelectedVendorRoof.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) }
            });

            // If the dialog closed without a "SheetingModel" parameter, such as on cancel, or
            // returned null, nothing is added.
            if (dialogResult.Parameters.TryGetValue("SheetingModel", out SheetingModel sheetingModel))
            {
                if (sheetingModel is not null)
                {
                    // The vendor is stamped from the combo selection current when the dialog
                    // closes, overriding whatever the dialog set.
                    sheetingModel.Vendor = SelectedVendorRoof;
                    RoofList?.Add(sheetingModel);
                    _getListOfRoofList?.Add(sheetingModel);
                }
            }
        }
        /// <summary>
        /// Rebuilds RoofList in place from the full backing list; e.g. backing has 5 items and
        /// FilterItem accepts 2 for the text, so the display shows those 2, and with the text
        /// cleared it shows all 5 again.
        /// </summary>
        private void FilterRoofListMethod(object obj)
        {
            // Clearing first keeps the same collection instance, so bindings stay attached while
            // the contents are replaced.
            RoofList?.Clear();
            if (!string.IsNullOrEmpty(_filterTextRoofList) && RoofList is not null && _getListOfRoofList is not null)
            {
                foreach (var item in _getListOfRoofList)
                {
                    // The filter service decides per item whether it matches the text; items keep
                    // their backing-list order.
                    if (_filterService.FilterItem(item, _filterTextRoofList))
                    {
                        RoofList?.Add(item);
                    }
                }
            }

            // With empty text, no item is tested and the whole backing list is appended
            // unfiltered.
            if (string.IsNullOrEmpty(_filterTextRoofList) && _getListOfRoofList is not null)
            {
                RoofList.AddRange(_getListOfRoofList);
            }
        }

        /// <summary>
        /// Sets every displayed roof item's IsChecked to the header state; items hidden by the
        /// current filter are not changed.
        /// </summary>
        private void RoofHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && RoofList != null)
            {
                foreach (var item in RoofList)
                {
                    item.IsChecked = isChecked.Value;
                }
            }
            // Called even when isChecked is null, so button enablement always reflects the current
            // checks.
            RoofItemsCheckCommandMethod(null);
        }

        /// <summary>
        /// Makes the Remove and Duplicate roof buttons re-run CanExecuteRoofCommand; the view
        /// invokes this after a single item's check box changes.
        /// </summary>
        private void RoofItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameRoofCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameRoofCommand).RaiseCanExecuteChanged();
        }



        /// <summary>
        /// Same rule as the roof check: true only when the wall list exists and has at least one
        /// checked item.
        /// </summary>
        private bool CanExecuteWallCommand(object arg)
        {
            if (WallList is not null)
            {
                return WallList.Any(a => a.IsChecked);
            }
            return false;
        }
        /// <summary>
        /// Clones each checked wall item, unchecked, into both wall lists; the snapshot avoids
        /// changing the collection during enumeration.
        /// </summary>
        private void DuplicateFrameWallMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                // Null check for Wall List
                if (sheetingViewModel.WallList is null) return;

                // Get checked items

                IEnumerable<SheetingModel> checkedBakeList = sheetingViewModel.WallList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    var newFrame = (SheetingModel)item.Clone();
                    newFrame.IsChecked = false; // Ensure the duplicated item is not checked

                    // Duplicate the checked item
                    WallList?.Add(newFrame);
                    _getListOfWallList?.Add(newFrame);
                }
            }
        }

        /// <summary>
        /// Removes checked wall items from both lists so a later filter rebuild does not restore
        /// them.
        /// </summary>
        private void RemoveFrameWallMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                //remove from the list
                // Null check for Wall List
                if (sheetingViewModel.WallList is null) return;

                // Get checked items

                List<SheetingModel> checkedBakeList = sheetingViewModel.WallList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    // Remove the checked item
                    WallList?.Remove(item);
                    _getListOfWallList?.Remove(item);
                }
            }
        }

        /// <summary>
        /// Wall variant of the add dialog: VendorType is true only for a "Domestic" wall vendor,
        /// and the returned item is stamped with that vendor.
        /// </summary>
        private async Task AddFrameWallMethod(object obj)
        {
            var dialogResult = await _dialogService.ShowDialogAsync("AddFrameSheetingView", new DialogParameters
            {
                { "Title", "Add Frame" },
                { "VendorType", SelectedVendorWall.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) }
            });

            if (dialogResult.Parameters.TryGetValue("SheetingModel", out SheetingModel sheetingModel))
            {
                if (sheetingModel is not null)
                {
                    sheetingModel.Vendor = SelectedVendorWall;
                    WallList?.Add(sheetingModel);
                    _getListOfWallList?.Add(sheetingModel);
                }
            }
        }

        /// <summary>
        /// A null header state leaves wall items unchanged, but enablement of the wall buttons is
        /// still refreshed.
        /// </summary>
        private void WallHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && WallList != null)
            {
                foreach (var item in WallList)
                {
                    item.IsChecked = isChecked.Value;
                }
            }
            WallItemsCheckCommandMethod(null);
        }

        /// <summary>
        /// Re-queries CanExecuteWallCommand for both wall buttons that were built in the
        /// constructor.
        /// </summary>
        private void WallItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameWallCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameWallCommand).RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Same clear-and-refill as the roof filter: matching items for non-empty text, the full
        /// backing list for empty text.
        /// </summary>
        private void FilterWallListMethod(object obj)
        {
            WallList?.Clear();
            if (!string.IsNullOrEmpty(_filterTextWallList) && WallList is not null && _getListOfWallList is not null)
            {
                foreach (var item in _getListOfWallList)
                {
                    if (_filterService.FilterItem(item, _filterTextWallList))
                    {
                        WallList?.Add(item);
                    }
                }
            }

            if (string.IsNullOrEmpty(_filterTextWallList) && _getListOfWallList is not null)
            {
                WallList.AddRange(_getListOfWallList);
            }
        }


        /// <summary>
        /// Ridge variant of the add dialog; the dialog result key and the vendor handling match the
        /// roof and wall tabs.
        /// </summary>
        private async Task AddFrameRidgeMethod(object obj)
        {
            var dialogResult = await _dialogService.ShowDialogAsync("AddFrameSheetingView", new DialogParameters
            {
                { "Title", "Add Frame" },
                { "VendorType", SelectedVendorRidge.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) }
            });

            if (dialogResult.Parameters.TryGetValue("SheetingModel", out SheetingModel sheetingModel))
            {
                if (sheetingModel is not null)
                {
                    sheetingModel.Vendor = SelectedVendorRidge;
                    RidgeList?.Add(sheetingModel);
                    _getListOfRidgeList?.Add(sheetingModel);
                }
            }
        }

        /// <summary>
        /// Clones checked ridge items once each, unchecked, appending them to the displayed and
        /// backing ridge lists.
        /// </summary>
        private void DuplicateFrameRidgeMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                // Null check for Ridge List
                if (sheetingViewModel.RidgeList is null) return;

                // Get checked items

                IEnumerable<SheetingModel> checkedBakeList = sheetingViewModel.RidgeList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    var newFrame = (SheetingModel)item.Clone();
                    newFrame.IsChecked = false; // Ensure the duplicated item is not checked

                    // Duplicate the checked item
                    RidgeList?.Add(newFrame);
                    _getListOfRidgeList?.Add(newFrame);
                }
            }
        }

        /// <summary>
        /// Removes checked ridge items from both lists, working from a snapshot of the checked
        /// ones.
        /// </summary>
        private void RemoveFrameRidgeMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                //remove from the list
                // Null check for Ridge List
                if (sheetingViewModel.RidgeList is null) return;

                // Get checked items

                List<SheetingModel> checkedBakeList = sheetingViewModel.RidgeList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    // Remove the checked item
                    RidgeList?.Remove(item);
                    _getListOfRidgeList?.Remove(item);
                }
            }
        }

        /// <summary>
        /// Refills the cleared RidgeList from _getListOfRidgeList, filtered by the ridge text when
        /// it is non-empty.
        /// </summary>
        private void FilterRidgeListMethod(object obj)
        {
            RidgeList?.Clear();
            if (!string.IsNullOrEmpty(_filterTextRidgeList) && RidgeList is not null && _getListOfRidgeList is not null)
            {
                foreach (var item in _getListOfRidgeList)
                {
                    if (_filterService.FilterItem(item, _filterTextRidgeList))
                    {
                        RidgeList?.Add(item);
                    }
                }
            }

            if (string.IsNullOrEmpty(_filterTextRidgeList) && _getListOfRidgeList is not null)
            {
                RidgeList.AddRange(_getListOfRidgeList);
            }
        }

        /// <summary>
        /// Applies the ridge header state to all displayed ridge items, then refreshes the ridge
        /// button states.
        /// </summary>
        private void RidgeHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && RidgeList != null)
            {
                foreach (var item in RidgeList)
                {
                    item.IsChecked = isChecked.Value;
                }
            }
            RidgeItemsCheckCommandMethod(null);
        }

        /// <summary>
        /// Re-queries enablement of the ridge Remove and Duplicate commands.
        /// </summary>
        private void RidgeItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameRidgeCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameRidgeCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Enables the ridge Remove and Duplicate buttons only while at least one ridge item is
        /// checked.
        /// </summary>
        private bool CanExecuteRidgeCommand(object arg)
        {
            if (RidgeList is not null)
            {
                return RidgeList.Any(a => a.IsChecked);
            }
            return false;
        }




        /// <summary>
        /// Enables the liner Remove and Duplicate buttons only while the liner list exists and has
        /// a checked item.
        /// </summary>
        private bool CanExecuteLinerCommand(object arg)
        {
            if (LinerList is not null)
            {
                return LinerList.Any(a => a.IsChecked);
            }
            return false;
        }
        /// <summary>
        /// Clones checked liner items, unchecked, into both liner lists; e.g. four items with one
        /// checked become five.
        /// </summary>
        private void DuplicateFrameLinerMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                // Null check for Liner List
                if (sheetingViewModel.LinerList is null) return;

                // Get checked items

                IEnumerable<SheetingModel> checkedBakeList = sheetingViewModel.LinerList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    var newFrame = (SheetingModel)item.Clone();
                    newFrame.IsChecked = false; // Ensure the duplicated item is not checked

                    // Duplicate the checked item
                    LinerList?.Add(newFrame);
                    _getListOfLinerList?.Add(newFrame);
                }
            }
        }

        /// <summary>
        /// Removes checked liner items from the displayed and backing liner lists.
        /// </summary>
        private void RemoveFrameLinerMethod(object obj)
        {
            if (obj is SheetingViewModel sheetingViewModel)
            {
                //remove from the list
                // Null check for Liner List
                if (sheetingViewModel.LinerList is null) return;

                // Get checked items

                List<SheetingModel> checkedBakeList = sheetingViewModel.LinerList.Where(s => s.IsChecked).ToList();

                foreach (var item in checkedBakeList)
                {
                    // Remove the checked item
                    LinerList?.Remove(item);
                    _getListOfLinerList?.Remove(item);
                }
            }
        }
        /// <summary>
        /// Clear-and-refill of LinerList from the backing list, using the liner filter text.
        /// </summary>
        private void FilterLinerListMethod(object obj)
        {
            LinerList?.Clear();
            if (!string.IsNullOrEmpty(_filterTextLinerList) && LinerList is not null && _getListOfLinerList is not null)
            {
                foreach (var item in _getListOfLinerList)
                {
                    if (_filterService.FilterItem(item, _filterTextLinerList))
                    {
                        LinerList?.Add(item);
                    }
                }
            }

            if (string.IsNullOrEmpty(_filterTextLinerList) && _getListOfLinerList is not null)
            {
                LinerList.AddRange(_getListOfLinerList);
            }
        }
        /// <summary>
        /// Liner variant of the add dialog; "Import" or any other vendor text sends VendorType
        /// false.
        /// </summary>
        private async Task AddFrameLinerMethod(object obj)
        {
            var dialogResult = await _dialogService.ShowDialogAsync("AddFrameSheetingView", new DialogParameters
            {
                { "Title", "Add Frame" },
                { "VendorType", SelectedVendorLiner.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) }
            });

            if (dialogResult.Parameters.TryGetValue("SheetingModel", out SheetingModel sheetingModel))
            {
                if (sheetingModel is not null)
                {
                    sheetingModel.Vendor = SelectedVendorLiner;
                    LinerList?.Add(sheetingModel);
                    _getListOfLinerList?.Add(sheetingModel);
                }
            }
        }

        /// <summary>
        /// Re-queries enablement of the liner Remove and Duplicate commands.
        /// </summary>
        private void LinerItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameLinerCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameLinerCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Applies the liner header state to every displayed liner item, then refreshes the liner
        /// buttons.
        /// </summary>
        private void LinerHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && LinerList != null)
            {
                foreach (var item in LinerList)
                {
                    item.IsChecked = isChecked.Value;
                }
            }
            LinerItemsCheckCommandMethod(null);
        }
        private void NeedReviewMethod(object obj)
        {

        }

        private void SubmitReviewMethod(object obj)
        {

        }

        private void ApproveMethod(object obj)
        {

        }

        private void RejectMethod(object obj)
        {

        }

        /// <summary>
        /// Loads all four tabs; this must run before the item commands can change anything, because
        /// the lists start out null.
        /// </summary>
        public void SetPieces(IList<SheetingModel> roofList, IList<SheetingModel> wallList, IList<SheetingModel> ridgeList, IList<SheetingModel> linerList)
        {
            // Guarantees each displayed list exists and is empty, even for a tab whose argument
            // below is null.
            if (RoofList != null) RoofList.Clear(); else RoofList = new ObservableCollection<SheetingModel>();
            if (WallList != null) WallList.Clear(); else WallList = new ObservableCollection<SheetingModel>();
            if (RidgeList != null) RidgeList.Clear(); else RidgeList = new ObservableCollection<SheetingModel>();
            if (LinerList != null) LinerList.Clear(); else LinerList = new ObservableCollection<SheetingModel>();

            // For a null argument, that tab keeps the empty collection and its backing field keeps
            // whatever it held before.
            if (roofList is not null)
            {
                // Stores the caller's list object itself, so later Add, Duplicate and Remove calls
                // change that same list.
                _getListOfRoofList = roofList;
                // The display gets a new collection copied from the caller's list, so filtering it
                // never removes items from the backing list.
                RoofList = [.. roofList];
            }
            if (wallList is not null)
            {
                _getListOfWallList = wallList;
                WallList = [.. wallList];
            }
            if (ridgeList is not null)
            {
                _getListOfRidgeList = ridgeList;
                RidgeList = [.. ridgeList];
            }
            if (linerList is not null)
            {
                _getListOfLinerList = linerList;
                LinerList = [.. linerList];
            }
        }
        #endregion

    }
}
