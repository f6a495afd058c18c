/*
 * Backs the Hardware tab of the BOM editor, which shows six editable grids: cables, cable
 * hardware, closures, sealants, bolts and fasteners. Each grid pairs a displayed
 * ObservableCollection with a backing list loaded by SetPieces. Filtering rebuilds the displayed
 * collection from the backing list, while add, duplicate and remove change both, so rows survive a
 * later filter. Add opens a dialog through the dialog service and stamps the returned row with
 * that grid's selected vendor. Remove and duplicate act on checked rows and are enabled only while
 * a displayed row is checked, so the header and row check commands re-raise CanExecuteChanged
 * after checks change. Until SetPieces runs, every list is null and the grid commands change
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.BomEditor
{
    /// <summary>
    /// The overrides give the tab its header name and category and hide its close icon. All other
    /// state repeats six times with the same shape, one set of fields, properties, commands and
    /// methods per grid.
    /// </summary>
    public class HardwareViewModel : TabItemBaseViewModel
    {
        #region Private Members

        /// <summary>
        /// Decides whether one row matches a filter text; only the six Filter...Method methods use
        /// it.
        /// </summary>
        private readonly IGenericFilterService _filterService;
        /// <summary>
        /// Opens the add-row dialogs. Each Add...Method awaits it and reads the new row from the
        /// parameters of the returned result.
        /// </summary>
        private readonly IDialogService _dialogService;
        /// <summary>
        /// All six vendor combo boxes share this source. Its two entries are the values the
        /// SelectedVendor properties start from and the value AddFrameFastenersMethod compares
        /// against.
        /// </summary>
        private ObservableCollection<string> _vendorComboBoxSource;
        /// <summary>
        /// Displayed rows of the cables grid. It is null until SetPieces runs, and after that
        /// SetPieces clears or replaces it on each load.
        /// </summary>
        private ObservableCollection<CablesModel>? _cablesList;
        /// <summary>
        /// Backing list holding every cables row regardless of the filter. The displayed collection
        /// is rebuilt from it, which is why add, duplicate and remove update both. The five pairs
        /// below follow the same displayed/backing pattern.
        /// </summary>
        private IList<CablesModel>? _getListOfCablesList;
        private ObservableCollection<CablesModel>? _cableHardWareList;
        private IList<CablesModel>? _getListOfCableHardWareList;
        private ObservableCollection<SealantsClosuresModel>? _closuresList;
        private IList<SealantsClosuresModel>? _getListOfClosuresList;
        private ObservableCollection<SealantsClosuresModel>? _sealantsList;
        private IList<SealantsClosuresModel>? _getListOfSealantsList;
        private ObservableCollection<BoltsFastenersModel>? _boltsList;
        private IList<BoltsFastenersModel>? _getListOfBoltsList;
        private ObservableCollection<BoltsFastenersModel>? _fastenersList;
        private IList<BoltsFastenersModel>? _getListOfFastenersList;
        /// <summary>
        /// Header check-box state for each grid, only stored for binding. The header commands take
        /// the check value as their argument and never read these fields.
        /// </summary>
        private bool _isSelectAllCablesList;
        private bool _isSelectAllCableHardWareList;
        private bool _isSelectAllClosuresList;
        private bool _isSelectAllSealantsList;
        private bool _isSelectAllBoltsList;
        private bool _isSelectAllFastenersList;
        /// <summary>
        /// Filter text for each grid. The matching Filter...Method reads the field directly, so the
        /// binding must push the text before the filter command runs. An empty or null text shows
        /// every backing row.
        /// </summary>
        private string? _filterTextCablesList;
        private string? _filterTextCableHardWareList;
        private string? _filterTextClosuresList;
        private string? _filterTextSealantsList;
        private string? _filterTextBoltsList;
        private string? _filterTextFastenersList;

        /// <summary>
        /// Vendor chosen in each grid's combo box. It is copied into the Vendor of every row added
        /// through that grid's dialog, and is read at no other time.
        /// </summary>
        private string? _selectedVendorCables;
        private string? _selectedVendorCableHardWare;
        private string? _selectedVendorClosures;
        private string? _selectedVendorSealants;
        private string? _selectedVendorBolts;
        private string? _selectedVendorFasteners;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets every filter text to empty and every vendor to Domestic, and checks both services.
        /// It creates the remove and duplicate commands once, so that CanExecuteChanged can later
        /// be raised on the same instances the view is bound to.
        /// </summary>
        public HardwareViewModel(IDialogService dialogService, IGenericFilterService filterService)
        {
            _vendorComboBoxSource = new ObservableCollection<string>(new List<string>
                { "Domestic", "Import" });

            _filterTextCablesList = string.Empty;
            _filterTextCableHardWareList = string.Empty;
            _filterTextClosuresList = string.Empty;
            _filterTextSealantsList = string.Empty;
            _filterTextBoltsList = string.Empty;
            _filterTextFastenersList = string.Empty;

            _selectedVendorCables = "Domestic";
            _selectedVendorCableHardWare = "Domestic";
            _selectedVendorClosures = "Domestic";
            _selectedVendorSealants = "Domestic";
            _selectedVendorBolts = "Domestic";
            _selectedVendorFasteners = "Domestic";

            // A null service fails here instead of at the first filter or add.
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));

            // Commands initialize for Cables Edit
            RemoveFrameCablesCommand = new DelegateCommand<object>(RemoveFrameCablesMethod, CanExecuteCablesCommand);
            // Remove and duplicate share one predicate, so they always enable and disable
            // together. The same holds for each pair below.
            DuplicateFrameCablesCommand = new DelegateCommand<object>(DuplicateFrameCablesMethod, CanExecuteCablesCommand);

            // Commands initialize for CableHardWare Edit
            RemoveFrameCableHardWareCommand =
                new DelegateCommand<object>(RemoveFrameCableHardWareMethod, CanExecuteCableHardWareCommand);
            DuplicateFrameCableHardWareCommand =
                new DelegateCommand<object>(DuplicateFrameCableHardWareMethod, CanExecuteCableHardWareCommand);

            // Commands initialize for Closures Edit
            RemoveFrameClosuresCommand = new DelegateCommand<object>(RemoveFrameClosuresMethod, CanExecuteClosuresCommand);
            DuplicateFrameClosuresCommand =
                new DelegateCommand<object>(DuplicateFrameClosuresMethod, CanExecuteClosuresCommand);

            // Commands initialize for Sealants Edit
            RemoveFrameSealantsCommand = new DelegateCommand<object>(RemoveFrameSealantsMethod, CanExecuteSealantsCommand);
            DuplicateFrameSealantsCommand =
                new DelegateCommand<object>(DuplicateFrameSealantsMethod, CanExecuteSealantsCommand);

            // Commands initialize for Bolts Edit
            RemoveFrameBoltsCommand = new DelegateCommand<object>(RemoveFrameBoltsMethod, CanExecuteBoltsCommand);
            DuplicateFrameBoltsCommand = new DelegateCommand<object>(DuplicateFrameBoltsMethod, CanExecuteBoltsCommand);

            // Commands initialize for Fasteners Edit
            RemoveFrameFastenersCommand = new DelegateCommand<object>(RemoveFrameFastenersMethod, CanExecuteFastenersCommand);
            DuplicateFrameFastenersCommand = new DelegateCommand<object>(DuplicateFrameFastenersMethod, CanExecuteFastenersCommand);
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Tab header text; the category and the collapsed close icon below come from the same
        /// base-class contract.
        /// </summary>
        public override string Name => "Hardware"!;
        public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Hardware;
        public override Visibility CloseIcon => Visibility.Collapsed;
        
        /// <summary>
        /// The same two-entry source is shared by all six combo boxes; replacing it through the
        /// setter changes every grid's choices at once.
        /// </summary>
        public ObservableCollection<string> VendorComboBoxSource
        {
            get => _vendorComboBoxSource;
            set => SetProperty(ref _vendorComboBoxSource, value);
        }

        /// <summary>
        /// Bound to the cables grid's vendor combo box. It is read only when a row is added, so
        /// changing it later does not alter rows already in the grid.
        /// </summary>
        public string? SelectedVendorCables
        {
            get => _selectedVendorCables;
            set => SetProperty(ref _selectedVendorCables, value);
        }

        public string? SelectedVendorCableHardWare
        {
            get => _selectedVendorCableHardWare;
            set => SetProperty(ref _selectedVendorCableHardWare, value);
        }

        public string? SelectedVendorClosures
        {
            get => _selectedVendorClosures;
            set => SetProperty(ref _selectedVendorClosures, value);
        }

        public string? SelectedVendorSealants
        {
            get => _selectedVendorSealants;
            set => SetProperty(ref _selectedVendorSealants, value);
        }

        public string? SelectedVendorBolts

        {
            get => _selectedVendorBolts;
            set => SetProperty(ref _selectedVendorBolts, value);
        }

        /// <summary>
        /// Besides stamping the fasteners rows that get added, this value also decides the
        /// VendorType flag sent to the fasteners dialog.
        /// </summary>
        public string? SelectedVendorFasteners
        {
            get => _selectedVendorFasteners;
            set => SetProperty(ref _selectedVendorFasteners, value);
        }

        #endregion

        #region Cables Get Properties Properties

        /// <summary>
        /// Unlike the other five filter texts, this one is exposed as non-nullable. The ! relies on
        /// the constructor having set the field to an empty string.
        /// </summary>
        public string FilterTextCablesList
        {
            get => _filterTextCablesList!;
            set => SetProperty(ref _filterTextCablesList, value);
        }

        /// <summary>
        /// SetPieces assigns a new collection through this setter when it is given rows. Filter,
        /// add, duplicate and remove change the existing collection in place instead.
        /// </summary>
        public ObservableCollection<CablesModel>? CablesList
        {
            get => _cablesList;
            set => SetProperty(ref _cablesList, value);
        }

        public bool IsSelectAllCablesList
        {
            get => _isSelectAllCablesList;
            set => SetProperty(ref _isSelectAllCablesList, value);
        }

        #endregion

        #region CableHardWareList Get Properties Properties

        public string? FilterTextCableHardWareList
        {
            get => _filterTextCableHardWareList;
            set => SetProperty(ref _filterTextCableHardWareList, value);
        }

        public ObservableCollection<CablesModel>? CableHardWareList
        {
            get => _cableHardWareList;
            set => SetProperty(ref _cableHardWareList, value);
        }

        public bool IsSelectAllCableHardWareList
        {
            get => _isSelectAllCableHardWareList;
            set => SetProperty(ref _isSelectAllCableHardWareList, value);
        }


        #endregion

        #region ClosuresList Get Properties Properties
        public string? FilterTextClosuresList
        {
            get => _filterTextClosuresList;
            set => SetProperty(ref _filterTextClosuresList, value);
        }

        public ObservableCollection<SealantsClosuresModel>? ClosuresList
        {
            get => _closuresList;
            set => SetProperty(ref _closuresList, value);
        }
        
        public bool IsSelectAllClosuresList
        {
            get => _isSelectAllClosuresList;
            set => SetProperty(ref _isSelectAllClosuresList, value);
        }
        #endregion

        #region SealantsList Get Properties Properties

        public string? FilterTextSealantsList
        {
            get => _filterTextSealantsList;
            set => SetProperty(ref _filterTextSealantsList, value);
        }

        public ObservableCollection<SealantsClosuresModel>? SealantsList
        {
            get => _sealantsList;
            set => SetProperty(ref _sealantsList, value);
        }

        public bool IsSelectAllSealantsList
        {
            get => _isSelectAllSealantsList;
            set => SetProperty(ref _isSelectAllSealantsList, value);

        }
        #endregion

        #region BoltsList Get Properties Properties
        public string? FilterTextBoltsList
        {
            get => _filterTextBoltsList;
            set => SetProperty(ref _filterTextBoltsList, value);
        }

        public ObservableCollection<BoltsFastenersModel>? BoltsList
        {
            get => _boltsList;
            set => SetProperty(ref _boltsList, value);
        }

        public bool IsSelectAllBoltsList
        {
            get => _isSelectAllBoltsList;
            set => SetProperty(ref _isSelectAllBoltsList, value);
        }

        #endregion

        #region FastenersList Get Properties Properties

        public string? FilterTextFastenersList
        {
            get => _filterTextFastenersList;
            set => SetProperty(ref _filterTextFastenersList, value);
        }

        public ObservableCollection<BoltsFastenersModel>? FastenersList
        {
            get => _fastenersList;
            set => SetProperty(ref _fastenersList, value);
        }

        public bool IsSelectAllFastenersList
        {
            get => _isSelectAllFastenersList;
            set => SetProperty(ref _isSelectAllFastenersList, value);
        }
        #endregion


        #region Actions Commands

        public ICommand NeedReviewCommand => new DelegateCommand<object>(NeedReviewMethod);
        public ICommand SubmitReviewCommand => new DelegateCommand<object>(SubmitReviewMethod);
        public ICommand ApproveCommand => new DelegateCommand<object>(ApproveMethod);
        public ICommand RejectCommand => new DelegateCommand<object>(RejectMethod);

        #endregion

        #region Cables Commands

        /// <summary>
        /// Get-only and created in the constructor, unlike the expression-bodied commands below,
        /// which build a new command object on every read. The check handlers cast these back to
        /// DelegateCommand&lt;object&gt; so they can raise CanExecuteChanged on the instance the
        /// view holds.
        /// </summary>
        public ICommand RemoveFrameCablesCommand { get; }
        public ICommand DuplicateFrameCablesCommand { get; }
        /// <summary>
        /// Each read returns a new command wrapping the async add method, so the dialog can be
        /// awaited before the row is added.
        /// </summary>
        public ICommand AddFrameCablesCommand => new AsyncDelegateCommand<object>(AddFrameCablesMethod!);
        /// <summary>
        /// The parameter is ignored; the filter text comes from the field behind
        /// FilterTextCablesList.
        /// </summary>
        public ICommand FilterCablesListCommand => new DelegateCommand<object>(FilterCablesListMethod);
        /// <summary>
        /// Takes the header check box's nullable state. A null value means indeterminate and leaves
        /// the rows as they are.
        /// </summary>
        public ICommand CablesHeaderCheckedCommand => new DelegateCommand<bool?>(CablesHeaderCheckedCommandMethod);
        /// <summary>
        /// Bound to the row check boxes. Its parameter is ignored; it only refreshes the remove and
        /// duplicate commands.
        /// </summary>
        public ICommand CablesItemsCheckCommand => new DelegateCommand<object>(CablesItemsCheckCommandMethod);

        #endregion

        #region CableHardWareList Commands

        public ICommand RemoveFrameCableHardWareCommand { get; }
        public ICommand DuplicateFrameCableHardWareCommand { get; }

        /// <summary>
        /// Same shape as the cables add command, over the cable hardware grid.
        /// </summary>
        public ICommand AddFrameCableHardWareCommand =>
            new AsyncDelegateCommand<object>(AddFrameCableHardWareMethod!);

        public ICommand FilterCableHardWareListCommand =>
            new DelegateCommand<object>(FilterCableHardWareListMethod);

        public ICommand CableHardWareHeaderCheckedCommand =>
            new DelegateCommand<bool?>(CableHardWareHeaderCheckedCommandMethod);

        public ICommand CableHardWareItemsCheckCommand =>
            new DelegateCommand<object>(CableHardWareItemsCheckCommandMethod);
        #endregion
        #region ClosuresList Commands

        public ICommand RemoveFrameClosuresCommand { get; }
        public ICommand DuplicateFrameClosuresCommand { get; }

        public ICommand AddFrameClosuresCommand =>
            new AsyncDelegateCommand<object>(AddFrameClosuresMethod!);

        public ICommand FilterClosuresListCommand => new DelegateCommand<object>(FilterClosuresListMethod);

        /// <summary>
        /// These command names carry a HardWare prefix, but they act on the closures grid.
        /// </summary>
        public ICommand ClosuresHardWareHeaderCheckedCommand =>
            new DelegateCommand<bool?>(ClosuresHardWareHeaderCheckedCommandMethod);

        public ICommand ClosuresHardWareItemsCheckCommand =>
            new DelegateCommand<object>(ClosuresHardWareItemsCheckCommandMethod);

        #endregion

        #region SealantsList Commands

        public ICommand RemoveFrameSealantsCommand { get; }
        public ICommand DuplicateFrameSealantsCommand { get; }

        public ICommand AddFrameSealantsCommand =>
            new AsyncDelegateCommand<object>(AddFrameSealantsMethod!);

        public ICommand FilterSealantsListCommand =>
            new DelegateCommand<object>(FilterSealantsListMethod);

        public ICommand SealantsHardWareHeaderCheckedCommand =>
            new DelegateCommand<bool?>(SealantsHardWareHeaderCheckedCommandMethod);

        public ICommand SealantsHardWareItemsCheckCommand =>
            new DelegateCommand<object>(SealantsHardWareItemsCheckCommandMethod);

        #endregion

        #region BoltsList Commands

        public ICommand RemoveFrameBoltsCommand { get; }
        public ICommand DuplicateFrameBoltsCommand { get; }

        public ICommand AddFrameBoltsCommand =>
            new AsyncDelegateCommand<object>(AddFrameBoltsMethod!);

        public ICommand FilterBoltsListCommand =>
            new DelegateCommand<object>(FilterBoltsListMethod);

        public ICommand BoltsHardWareHeaderCheckedCommand =>
            new DelegateCommand<bool?>(BoltsHardWareHeaderCheckedCommandMethod);

        public ICommand BoltsHardWareItemsCheckCommand =>
            new DelegateCommand<object>(BoltsHardWareItemsCheckCommandMethod);

        #endregion

        #region FastenersList Commands

        public ICommand RemoveFrameFastenersCommand { get; }
        public ICommand DuplicateFrameFastenersCommand { get; }

        public ICommand AddFrameFastenersCommand =>
            new AsyncDelegateCommand<object>(AddFrameFastenersMethod!);

        public ICommand FilterFastenersListCommand =>
            new DelegateCommand<object>(FilterFastenersListMethod);

        public ICommand FastenersHardWareHeaderCheckedCommand =>
            new DelegateCommand<bool?>(FastenersHardWareHeaderCheckedCommandMethod);

        public ICommand FastenersHardWareItemsCheckCommand =>
            new DelegateCommand<object>(FastenersHardWareItemsCheckCommandMethod);

        #endregion


        #region Cables Properties Methods

        /// <summary>
        /// Returns true only while at least one displayed cables row is checked; checked rows
        /// hidden by the filter do not count. With no list loaded it returns false.
        /// </summary>
        private bool CanExecuteCablesCommand(object arg) =>
            CablesList is not null && CablesList.Any(a => a.IsChecked);

        /// <summary>
        /// The parameter must be a HardwareViewModel whose CablesList is not null, or nothing
        /// happens. Checked rows are read from that instance's list, and the clones are added to
        /// this instance's lists.
        /// </summary>
        private void DuplicateFrameCablesMethod(object obj)
        {
            if (obj is HardwareViewModel { CablesList: not null } bom)
            {
                // ToList takes a snapshot of the checked rows first. When the parameter is this
                // instance, adding clones to the collection while enumerating it would otherwise
                // throw.
                var itemsToClone = bom.CablesList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    // Clone returns object, and the cast assumes it is a CablesModel.
                    var item = (CablesModel)itemToClone.Clone();
                    // Clones start unchecked so the selection does not grow. Example: duplicating
                    // two checked rows out of five leaves seven rows with the same two still
                    // checked.
                    item.IsChecked = false;
                    CablesList?.Add(item);
                    // The clone also goes into the backing list, so it survives when the filter is
                    // cleared. It is appended to the grid even if it does not match the current
                    // filter text.
                    _getListOfCablesList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Same parameter rule as duplicate. Only checked rows that are visible in the grid are
        /// removed; checked rows hidden by the current filter stay in the backing list.
        /// </summary>
        private void RemoveFrameCablesMethod(object obj)
        {
            if (obj is HardwareViewModel { CablesList: not null } bom)
            {
                // Takes a snapshot before removing, for the same enumeration reason as in
                // duplicate.
                var itemsToRemove = bom.CablesList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    CablesList?.Remove(itemToRemove);
                    // Removing from the backing list too keeps the row from coming back on the
                    // next filter.
                    _getListOfCablesList?.Remove(itemToRemove);
                }
            }
        }

        /// <summary>
        /// Awaits the cable dialog, then looks up the returned row under the key CablesModel. If
        /// the dialog result holds no such row, nothing is added.
        /// </summary>
        public async Task AddFrameCablesMethod(object obj)
        {
            var addFrameCable = await _dialogService.ShowDialogAsync("AddFrameCableView",
                new DialogParameters { { "Title", "Add Frame" } });
            addFrameCable.Parameters.TryGetValue(nameof(CablesModel), out CablesModel? displayAddFrameCableInfo);

            if (displayAddFrameCableInfo is not null)
            {
                // The vendor comes from the grid's combo box as it stands when the dialog closes,
                // and replaces whatever Vendor the returned row carried.
                displayAddFrameCableInfo.Vendor = SelectedVendorCables;

                // Appended even when the row would not match the current filter; the next filter
                // run decides whether it stays visible.
                CablesList?.Add(displayAddFrameCableInfo);
                _getListOfCablesList?.Add(displayAddFrameCableInfo);
            }
        }

        /// <summary>
        /// Rebuilds the displayed grid from the backing list. Example: with five backing rows of
        /// which two match the text, the grid ends with those two. Once the text is emptied,
        /// running it again restores all five in backing-list order.
        /// </summary>
        public void FilterCablesListMethod(object obj)
        {
            // Clearing first means every run starts from an empty grid. If no backing list is
            // loaded, the grid stays empty.
            CablesList?.Clear();

            // With a non-empty text, a backing row is kept only when the filter service accepts it
            // for that text.
            if (!string.IsNullOrEmpty(_filterTextCablesList) && CablesList != null && _getListOfCablesList != null)
                foreach (var cablesList in _getListOfCablesList)
                    if (_filterService.FilterItem(cablesList, _filterTextCablesList))
                        CablesList?.Add(cablesList);

            // With an empty or null text, the whole backing list is copied back. The ! relies on
            // SetPieces, which always creates CablesList when it sets the backing list.
            if (string.IsNullOrEmpty(_filterTextCablesList) && _getListOfCablesList != null)
                CablesList!.AddRange(_getListOfCablesList);
        }

        /// <summary>
        /// A true or false header value is written to every displayed row, while rows hidden by the
        /// filter keep their state. The command refresh runs in every case, including null.
        /// </summary>
        private void CablesHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && CablesList != null)
                foreach (var cables in CablesList)
                    cables.IsChecked = (bool)isChecked;
            CablesItemsCheckCommandMethod(this);
        }

        /// <summary>
        /// RaiseCanExecuteChanged makes the view query CanExecuteCablesCommand again. The casts
        /// hold because the constructor created both commands as DelegateCommand&lt;object&gt;.
        /// </summary>
        private void CablesItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameCablesCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameCablesCommand).RaiseCanExecuteChanged();
        }

        #endregion

        #region CableHardWareList Properties Methods

        /// <summary>
        /// Same refresh as for the cables grid, applied to the cable hardware remove and duplicate
        /// commands.
        /// </summary>
        private void CableHardWareItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameCableHardWareCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameCableHardWareCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Writes the header value to every displayed cable hardware row, then refreshes the
        /// commands as the cables grid does.
        /// </summary>
        private void CableHardWareHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && CableHardWareList != null)
                foreach (var cableHardWareList in CableHardWareList)
                    cableHardWareList.IsChecked = (bool)isChecked;
            CableHardWareItemsCheckCommandMethod(this);
        }


        /// <summary>
        /// Same rebuild as FilterCablesListMethod, using the cable hardware backing list and filter
        /// text.
        /// </summary>
        private void FilterCableHardWareListMethod(object obj)
        {
            CableHardWareList?.Clear();

            if (!string.IsNullOrEmpty(_filterTextCableHardWareList) && CableHardWareList != null &&
                _getListOfCableHardWareList != null)
                foreach (var cablesList in _getListOfCableHardWareList)
                    if (_filterService.FilterItem(cablesList, _filterTextCableHardWareList))
                        CableHardWareList?.Add(cablesList);

            if (string.IsNullOrEmpty(_filterTextCableHardWareList) && _getListOfCableHardWareList != null)
                CableHardWareList!.AddRange(_getListOfCableHardWareList);
        }

        /// <summary>
        /// Uses the same AddFrameCableView dialog and CablesModel key as the cables grid; only the
        /// vendor source and the target lists differ.
        /// </summary>
        private async Task AddFrameCableHardWareMethod(object obj)
        {
            var addFrameCable = await _dialogService.ShowDialogAsync("AddFrameCableView",
                new DialogParameters { { "Title", "Add Frame" } });
            addFrameCable.Parameters.TryGetValue(nameof(CablesModel), out CablesModel? displayAddFrameCableInfo);
            
            if (displayAddFrameCableInfo is not null)
            {
                displayAddFrameCableInfo.Vendor = SelectedVendorCableHardWare;
                CableHardWareList?.Add(displayAddFrameCableInfo);
                _getListOfCableHardWareList?.Add(displayAddFrameCableInfo);
                
            }
        }

        /// <summary>
        /// Same clone rules as for cables: the parameter must be a HardwareViewModel with this list
        /// loaded, and the clones start unchecked and go into both lists.
        /// </summary>
        private void DuplicateFrameCableHardWareMethod(object obj)
        {
            if (obj is HardwareViewModel { CableHardWareList: not null } bom)
            {
                var itemsToClone = bom.CableHardWareList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    var item = (CablesModel)itemToClone.Clone();
                    item.IsChecked = false;
                    CableHardWareList?.Add(item);
                    _getListOfCableHardWareList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the checked, displayed cable hardware rows from both lists, as for cables.
        /// </summary>
        private void RemoveFrameCableHardWareMethod(object obj)
        {
            if (obj is HardwareViewModel { CableHardWareList: not null } bom)
            {
                var itemsToRemove = bom.CableHardWareList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    CableHardWareList?.Remove(itemToRemove);
                    _getListOfCableHardWareList?.Remove(itemToRemove);
                }
            }
        }

        /// <summary>
        /// True only while a displayed cable hardware row is checked.
        /// </summary>
        private bool CanExecuteCableHardWareCommand(object arg) =>
            CableHardWareList is not null && CableHardWareList.Any(a => a.IsChecked);

        #endregion

        #region Closures Properties Methods

        /// <summary>
        /// True only while a displayed closures row is checked; false before any load.
        /// </summary>
        private bool CanExecuteClosuresCommand(object arg) =>
            ClosuresList is not null && ClosuresList.Any(a => a.IsChecked);

        /// <summary>
        /// Clones the checked closures as SealantsClosuresModel and adds them unchecked to both
        /// lists. The snapshot avoids changing the collection while it is being enumerated.
        /// </summary>
        private void DuplicateFrameClosuresMethod(object obj)
        {
            if (obj is HardwareViewModel { ClosuresList: not null } bom)
            {
                var itemsToClone = bom.ClosuresList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    var item = (SealantsClosuresModel)itemToClone.Clone();
                    item.IsChecked = false;
                    ClosuresList?.Add(item);
                    _getListOfClosuresList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the checked, displayed closures from both lists. Checked closures hidden by the
        /// filter are kept.
        /// </summary>
        private void RemoveFrameClosuresMethod(object obj)
        {
            if (obj is HardwareViewModel { ClosuresList: not null } bom)
            {
                var itemsToRemove = bom.ClosuresList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    ClosuresList?.Remove(itemToRemove);
                    _getListOfClosuresList?.Remove(itemToRemove);
                }
            }
        }


        /// <summary>
        /// Refreshes the closures remove and duplicate commands after any row check changes.
        /// </summary>
        private void ClosuresHardWareItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameClosuresCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameClosuresCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Applies a true or false header value to every displayed closure, then refreshes the
        /// commands even when the value is null.
        /// </summary>
        private void ClosuresHardWareHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && ClosuresList != null)
                foreach (var closuresList in ClosuresList)
                    closuresList.IsChecked = (bool)isChecked;
            ClosuresHardWareItemsCheckCommandMethod(this);
        }

        /// <summary>
        /// Rebuilds the closures grid from its backing list: the matching rows for a non-empty
        /// text, or every row for an empty one.
        /// </summary>
        private void FilterClosuresListMethod(object obj)
        {
            ClosuresList?.Clear();

            if (!string.IsNullOrEmpty(_filterTextClosuresList) && ClosuresList != null &&
                _getListOfClosuresList != null)
                foreach (var closuresList in _getListOfClosuresList)
                    if (_filterService.FilterItem(closuresList, _filterTextClosuresList))
                        ClosuresList?.Add(closuresList);

            if (string.IsNullOrEmpty(_filterTextClosuresList) && _getListOfClosuresList != null)
                ClosuresList!.AddRange(_getListOfClosuresList);
        }

        /// <summary>
        /// Opens AddFrameSealantsClosuresView, the dialog the sealants grid also uses, and reads
        /// the row under the key SealantsClosuresModel. The selected closures vendor is stamped on
        /// the row before it is added.
        /// </summary>
        private async Task AddFrameClosuresMethod(object obj)
        {
            var addFrameSealantsClosures = await _dialogService.ShowDialogAsync("AddFrameSealantsClosuresView",
                new DialogParameters { { "Title", "Add Frame" } });
            addFrameSealantsClosures.Parameters.TryGetValue(nameof(SealantsClosuresModel),
                out SealantsClosuresModel? displayAddFrameSealantsClosuresInfo);

            if (displayAddFrameSealantsClosuresInfo is not null)
            {
                displayAddFrameSealantsClosuresInfo.Vendor = SelectedVendorClosures;
                ClosuresList?.Add(displayAddFrameSealantsClosuresInfo);
                _getListOfClosuresList?.Add(displayAddFrameSealantsClosuresInfo);
            }
        }
        #endregion

        #region SealantsList Properties Methods

        /// <summary>
        /// True only while a displayed sealants row is checked.
        /// </summary>
        private bool CanExecuteSealantsCommand(object arg) =>
            SealantsList is not null && SealantsList.Any(a => a.IsChecked);

        /// <summary>
        /// Same duplicate flow as for closures, over the sealants lists.
        /// </summary>
        private void DuplicateFrameSealantsMethod(object obj)
        {
            if (obj is HardwareViewModel { SealantsList: not null } bom)
            {
                var itemsToClone = bom.SealantsList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    var item = (SealantsClosuresModel)itemToClone.Clone();
                    item.IsChecked = false;
                    SealantsList?.Add(item);
                    _getListOfSealantsList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the checked, displayed sealants from both lists.
        /// </summary>
        private void RemoveFrameSealantsMethod(object obj)
        {
            if (obj is HardwareViewModel { SealantsList: not null } bom)
            {
                var itemsToRemove = bom.SealantsList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    SealantsList?.Remove(itemToRemove);
                    _getListOfSealantsList?.Remove(itemToRemove);
                }
            }
        }


        /// <summary>
        /// Same rebuild as the other filters, using the sealants backing list and filter text.
        /// </summary>
        private void FilterSealantsListMethod(object obj)
        {
            SealantsList?.Clear();

            if (!string.IsNullOrEmpty(_filterTextSealantsList) && SealantsList != null &&
                _getListOfSealantsList != null)
                foreach (var sealantsList in _getListOfSealantsList)
                    if (_filterService.FilterItem(sealantsList, _filterTextSealantsList))
                        SealantsList?.Add(sealantsList);

            if (string.IsNullOrEmpty(_filterTextSealantsList) && _getListOfSealantsList != null)
                SealantsList!.AddRange(_getListOfSealantsList);
        }

        /// <summary>
        /// Shares the closures dialog and key; the new row gets the sealants vendor and goes into
        /// the sealants lists.
        /// </summary>
        private async Task AddFrameSealantsMethod(object obj)
        {
            var addFrameSealantsClosures = await _dialogService.ShowDialogAsync("AddFrameSealantsClosuresView",
                new DialogParameters { { "Title", "Add Frame" } });
            addFrameSealantsClosures.Parameters.TryGetValue(nameof(SealantsClosuresModel),
                out SealantsClosuresModel? displayAddFrameSealantsClosuresInfo);

            if (displayAddFrameSealantsClosuresInfo is not null)
            {
                displayAddFrameSealantsClosuresInfo.Vendor = SelectedVendorSealants;

                SealantsList?.Add(displayAddFrameSealantsClosuresInfo);
                _getListOfSealantsList?.Add(displayAddFrameSealantsClosuresInfo);
            }
        }

        /// <summary>
        /// Writes the header value to every displayed sealant, then refreshes the sealants
        /// commands.
        /// </summary>
        private void SealantsHardWareHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && SealantsList != null)
                foreach (var sealantsList in SealantsList)
                    sealantsList.IsChecked = (bool)isChecked;
            SealantsHardWareItemsCheckCommandMethod(this);
        }

        /// <summary>
        /// Makes the view query CanExecuteSealantsCommand again for both sealants commands.
        /// </summary>
        private void SealantsHardWareItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameSealantsCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameSealantsCommand).RaiseCanExecuteChanged();
        }

        #endregion

        #region _boltsList Properties Methods

        /// <summary>
        /// Refreshes the bolts remove and duplicate commands after any row check changes.
        /// </summary>
        private void BoltsHardWareItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameBoltsCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameBoltsCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Same rebuild as the other filters, using the bolts backing list and filter text.
        /// </summary>
        private void FilterBoltsListMethod(object obj)
        {
            BoltsList?.Clear();

            if (!string.IsNullOrEmpty(_filterTextBoltsList) && BoltsList != null && _getListOfBoltsList != null)
                foreach (var boltsList in _getListOfBoltsList)
                    if (_filterService.FilterItem(boltsList, _filterTextBoltsList))
                        BoltsList?.Add(boltsList);

            if (string.IsNullOrEmpty(_filterTextBoltsList) && _getListOfBoltsList != null)
                BoltsList!.AddRange(_getListOfBoltsList);
        }

        /// <summary>
        /// Opens AddFrameBoltsFastenersView and reads the row under the key BoltsFastenersModel.
        /// Unlike the fasteners grid, it passes only the title and no VendorType.
        /// </summary>
        private async Task AddFrameBoltsMethod(object obj)
        {
            var addFrameBoltsFasteners = await _dialogService.ShowDialogAsync("AddFrameBoltsFastenersView",
                new DialogParameters { { "Title", "Add Frame" } });
            addFrameBoltsFasteners.Parameters.TryGetValue(nameof(BoltsFastenersModel),
                out BoltsFastenersModel? displayAddFrameBoltsFastenersInfo);

            if (displayAddFrameBoltsFastenersInfo is not null)
            {
                displayAddFrameBoltsFastenersInfo.Vendor = SelectedVendorBolts;
                BoltsList?.Add(displayAddFrameBoltsFastenersInfo);
                _getListOfBoltsList?.Add(displayAddFrameBoltsFastenersInfo);
            }
        }

        /// <summary>
        /// Writes the header value to every displayed bolt, then refreshes the bolts commands.
        /// </summary>
        private void BoltsHardWareHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && BoltsList != null)
                foreach (var item in BoltsList)
                    item.IsChecked = (bool)isChecked;
            BoltsHardWareItemsCheckCommandMethod(this);
        }

        /// <summary>
        /// Clones the checked bolts as BoltsFastenersModel and adds them unchecked to both lists.
        /// </summary>
        private void DuplicateFrameBoltsMethod(object obj)
        {
            if (obj is HardwareViewModel { BoltsList: not null } bom)
            {
                var itemsToClone = bom.BoltsList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    var item = (BoltsFastenersModel)itemToClone.Clone();
                    item.IsChecked = false;
                    BoltsList?.Add(item);
                    _getListOfBoltsList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the checked, displayed bolts from both lists; bolts hidden by the filter stay.
        /// </summary>
        private void RemoveFrameBoltsMethod(object obj)
        {
            if (obj is HardwareViewModel { BoltsList: not null } bom)
            {
                var itemsToRemove = bom.BoltsList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    BoltsList?.Remove(itemToRemove);
                    _getListOfBoltsList?.Remove(itemToRemove);
                }
            }
        }

        /// <summary>
        /// True only while a displayed bolts row is checked.
        /// </summary>
        private bool CanExecuteBoltsCommand(object arg) => BoltsList is not null && BoltsList.Any(a => a.IsChecked);

        #endregion

        #region FastenersList Properties Methods

        /// <summary>
        /// True only while a displayed fasteners row is checked.
        /// </summary>
        private bool CanExecuteFastenersCommand(object arg) =>
            FastenersList is not null && FastenersList.Any(a => a.IsChecked);

        /// <summary>
        /// Removes the checked, displayed fasteners from both lists, reading the checked rows from
        /// the parameter's list.
        /// </summary>
        private void RemoveFrameFastenersMethod(object obj)
        {
            if (obj is HardwareViewModel { FastenersList: not null } bom)
            {
                var itemsToRemove = bom.FastenersList.Where(s => s.IsChecked).ToList();
                foreach (var itemToRemove in itemsToRemove)
                {
                    FastenersList?.Remove(itemToRemove);
                    _getListOfFastenersList?.Remove(itemToRemove);
                }
            }
        }

        /// <summary>
        /// Same duplicate flow as for bolts, over the fasteners lists.
        /// </summary>
        private void DuplicateFrameFastenersMethod(object obj)
        {
            if (obj is HardwareViewModel { FastenersList: not null } bom)
            {
                var itemsToClone = bom.FastenersList.Where(s => s.IsChecked).ToList();
                foreach (var itemToClone in itemsToClone)
                {
                    var item = (BoltsFastenersModel)itemToClone.Clone();
                    item.IsChecked = false;
                    FastenersList?.Add(item);
                    _getListOfFastenersList?.Add(item);
                }
            }
        }

        /// <summary>
        /// Makes the view query CanExecuteFastenersCommand again for both fasteners commands.
        /// </summary>
        private void FastenersHardWareItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameFastenersCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameFastenersCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Writes the header value to every displayed fastener, then refreshes the fasteners
        /// commands.
        /// </summary>
        private void FastenersHardWareHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked.HasValue && FastenersList != null)
                foreach (var item in FastenersList)
                    item.IsChecked = (bool)isChecked;
            FastenersHardWareItemsCheckCommandMethod(this);
        }

        /// <summary>
        /// Same rebuild as the other filters, using the fasteners backing list and filter text.
        /// </summary>
        private void FilterFastenersListMethod(object obj)
        {
            FastenersList?.Clear();

            if (!string.IsNullOrEmpty(_filterTextFastenersList) && FastenersList != null &&
                _getListOfFastenersList != null)
                foreach (var fastenersList in _getListOfFastenersList)
                    if (_filterService.FilterItem(fastenersList, _filterTextFastenersList))
                        FastenersList?.Add(fastenersList);

            if (string.IsNullOrEmpty(_filterTextFastenersList) && _getListOfFastenersList != null)
                FastenersList!.AddRange(_getListOfFastenersList);
        }

        /// <summary>
        /// Uses the same dialog as bolts, but also passes VendorType: true when the selected vendor
        /// is Domestic in any letter case, and false for Import. The ! assumes a vendor is
        /// selected; the constructor starts it at Domestic.
        /// </summary>
        private async Task AddFrameFastenersMethod(object obj)
        {
            var addFrameBoltsFasteners = await _dialogService.ShowDialogAsync("AddFrameBoltsFastenersView",
                new DialogParameters
                {
                    { "Title", "Add Frame" },
                    {"VendorType", SelectedVendorFasteners!.Equals("Domestic",StringComparison.InvariantCultureIgnoreCase)}
                });
            addFrameBoltsFasteners.Parameters.TryGetValue(nameof(BoltsFastenersModel),
                out BoltsFastenersModel? displayAddFrameBoltsFastenersInfo);

            // If the dialog returns a row, it gets the fasteners vendor and goes into both
            // fasteners lists.
            if (displayAddFrameBoltsFastenersInfo != null)
            {
                displayAddFrameBoltsFastenersInfo.Vendor = SelectedVendorFasteners;
                FastenersList?.Add(displayAddFrameBoltsFastenersInfo);
                _getListOfFastenersList?.Add(displayAddFrameBoltsFastenersInfo);
            }
        }
        #endregion



        #region Actions Methods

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

        #endregion

        /// <summary>
        /// Loads the six lists. A null argument leaves that list and its backing list empty, so a
        /// later filter cannot refill the grid with rows from an earlier load.
        /// </summary>
        public void SetPieces(IList<CablesModel>? cablesList, IList<CablesModel>? cableHardware,
            IList<SealantsClosuresModel>? closures, IList<SealantsClosuresModel>? sealants,
            IList<BoltsFastenersModel>? bolts, IList<BoltsFastenersModel>? fasteners)
        {
            // Ensures all six displayed collections first exist and are empty. A null argument
            // then leaves an empty, non-null grid that the filter's AddRange can fill later.
            if (CablesList is not null)
                CablesList.Clear();
            else
                CablesList = new ObservableCollection<CablesModel>();

            if (CableHardWareList is not null)
                CableHardWareList.Clear();
            else
                CableHardWareList = new ObservableCollection<CablesModel>();

            if (ClosuresList is not null)
                ClosuresList.Clear();
            else
                ClosuresList = new ObservableCollection<SealantsClosuresModel>();

            if (SealantsList is not null)
                SealantsList.Clear();
            else
                SealantsList = new ObservableCollection<SealantsClosuresModel>();

            if (BoltsList is not null)
                BoltsList.Clear();
            else
                BoltsList = new ObservableCollection<BoltsFastenersModel>();

            if (FastenersList is not null)
                FastenersList.Clear();
            else
                FastenersList = new ObservableCollection<BoltsFastenersModel>();
            

            // The backing field holds the caller's list object itself, so later adds and removes
            // through it change that list. A null argument gets a new empty list instead.
            _getListOfCablesList = cablesList ?? [];
            if (cablesList is not null)
            {
                // The displayed grid becomes a new collection holding the same row objects.
                // Checking or editing a row therefore shows in both lists, while adding to one
                // collection does not add to the other.
                CablesList = new ObservableCollection<CablesModel>(cablesList);
            }

            // Same two-step load for cable hardware: the backing list first, then a displayed copy
            // when rows were given.
            _getListOfCableHardWareList = cableHardware ?? [];
            if (cableHardware is not null)
            {
                CableHardWareList = new ObservableCollection<CablesModel>(cableHardware);
            }

            // Same load for closures.
            _getListOfClosuresList = closures ?? [];
            if (closures is not null)
            {
                ClosuresList = new ObservableCollection<SealantsClosuresModel>(closures);
            }

            // Same load for sealants.
            _getListOfSealantsList = sealants ?? [];
            if (sealants is not null)
            {
                SealantsList = new ObservableCollection<SealantsClosuresModel>(sealants);
            }

            // Same load for bolts.
            _getListOfBoltsList = bolts ?? [];
            if (bolts is not null)
            {
                BoltsList = new ObservableCollection<BoltsFastenersModel>(bolts);
            }

            // Fasteners load last. After this, every displayed collection is non-null and every
            // backing list exists, which the filter methods depend on.
            _getListOfFastenersList = fasteners ?? [];
            if (fasteners is not null)
            {
                FastenersList = new ObservableCollection<BoltsFastenersModel>(fasteners);
            }
        }
    }
}
