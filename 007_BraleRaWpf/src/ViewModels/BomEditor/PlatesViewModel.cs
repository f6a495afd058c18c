/*
 * Backs the Plates tab: it keeps a master list of plate rows and a displayed, filterable
 * collection. It lets the user add a row through a dialog, duplicate or remove checked rows, and
 * filter rows by text. SetPieces loads the rows, and until it runs both lists are null, so add,
 * duplicate and remove change nothing. Each add or remove is applied to both the displayed
 * collection and the master list, so a later filter starts from the full set. Checkbox commands
 * raise CanExecuteChanged so the remove and duplicate commands follow whether any row is checked.
 */
using Prism.Commands;
using Prism.Dialogs;
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
namespace BraleRa.Wpf.ViewModels.BomEditor;

public class PlatesViewModel : TabItemBaseViewModel
{
    #region fields

    private readonly IDialogService _dialogService;
    private readonly IGenericFilterService _filterService;
    private ObservableCollection<string> _vendorComboBoxSource = new() { "Domestic", "Import" };
    private ObservableCollection<PlatesModel>? _platesList;
    /// <summary>
    /// Master list of all loaded plates, while PlatesList holds only the rows matching the current
    /// filter. SetPieces assigns the caller's list object itself, so adds and removes here also
    /// reach that list.
    /// </summary>
    private IList<PlatesModel>? _getListOfPlatesList;
    private bool _isSelectAllPlatesList;
    private string _selectedVendor = "Domestic";
    private string _filterTextPlatesList = string.Empty;

    #endregion

    #region ctor

    public PlatesViewModel(IDialogService dialogService, IGenericFilterService filterService)
    {
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        // These two commands are stored, unlike the others, so the checkbox handlers can cast them
        // back to DelegateCommand and call RaiseCanExecuteChanged.
        RemoveFramePlatesCommand = new DelegateCommand<object>
            (RemoveFramePlatesMethod, CanExecutePlatesCommand);
        DuplicateFramePlatesCommand = new DelegateCommand<object>
            (DuplicateFramePlatesMethod, CanExecutePlatesCommand);
    }

    #endregion

    #region overrides

    public override string Name => "Plates";

    public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Plates;

    public override Visibility CloseIcon => Visibility.Collapsed;

    #endregion

    #region properties

    public string SelectedVendor
    {
        get { return _selectedVendor; }
        set { SetProperty(ref _selectedVendor, value); }
    }

    public string FilterTextPlatesList
    {
        get { return _filterTextPlatesList; }
        set { SetProperty(ref _filterTextPlatesList, value); }
    }

    public ObservableCollection<PlatesModel>? PlatesList
    {
        get { return _platesList; }
        set { SetProperty(ref _platesList, value); }
    }

    public bool IsSelectAllPlatesList
    {
        get { return _isSelectAllPlatesList; }
        set { SetProperty(ref _isSelectAllPlatesList, value); }
    }

    public ObservableCollection<string> VendorComboBoxSource
    {
        get { return _vendorComboBoxSource; }
        set { SetProperty(ref _vendorComboBoxSource, value); }
    }

    public ICommand RemoveFramePlatesCommand { get; }
    public ICommand DuplicateFramePlatesCommand { get; }

    public ICommand AddFramePlatesCommand =>
        new AsyncDelegateCommand<object>(AddFramePlatesMethod);
    public ICommand PlatesItemsCheckCommand =>
        new DelegateCommand<object>(PlatesItemsCheckCommandMethod);
    public ICommand FilterPlatesListCommand =>
        new DelegateCommand<object>(FilterPlatesListMethod);
    public ICommand PlatesHeaderCheckedCommand =>
        new DelegateCommand<bool?>(PlatesHeaderCheckedCommandMethod);
    public ICommand NeedReviewCommand =>
        new DelegateCommand<object>(NeedReviewMethod);
    public ICommand SubmitReviewCommand =>
        new DelegateCommand<object>(SubmitReviewMethod);
    public ICommand ApproveCommand =>
        new DelegateCommand<object>(ApproveMethod);
    public ICommand RejectCommand =>
        new DelegateCommand<object>(RejectMethod);

    #endregion

    #region methods

    /// <summary>
    /// True only while at least one displayed row is checked. It is re-evaluated only when
    /// RaiseCanExecuteChanged is called from the checkbox handlers.
    /// </summary>
    private bool CanExecutePlatesCommand(object arg) =>
        PlatesList != null && PlatesList.Any(a => a.IsChecked);

    private void DuplicateFramePlatesMethod(object obj)
    {
        if (obj is PlatesViewModel vm)
        {
            if (vm.PlatesList == null)
                return;

            // The ToList snapshot matters when vm is this view model: the loop then adds to the
            // same collection, and adding to it during live enumeration would throw.
            var selected = vm.PlatesList.Where(s => s.IsChecked).ToList();

            foreach(var item in selected)
            {
                var clone = (PlatesModel)item.Clone();
                // The copy starts unchecked, so it is not picked up by the next duplicate or
                // remove.
                clone.IsChecked = false;

                PlatesList?.Add(clone);
                _getListOfPlatesList?.Add(clone);
            }
        }
    }

    private void RemoveFramePlatesMethod(object obj)
    {
        if (obj is PlatesViewModel vm)
        {
            if (vm.PlatesList == null)
                return;

            var selected = vm.PlatesList.Where(s => s.IsChecked).ToList();

            foreach (var item in selected)
            {
                PlatesList?.Remove(item);
                _getListOfPlatesList?.Remove(item);
            }
        }
    }

    private async Task AddFramePlatesMethod(object obj)
    {
        // VendorType is passed as a bool: true when SelectedVendor is "Domestic" in any letter
        // case, false for "Import".
        var pars = new DialogParameters { { "Title", "Add Frame" }, {
            "VendorType",
            SelectedVendor.Equals("Domestic",
                StringComparison.InvariantCultureIgnoreCase)
        } };

        var result =
            await _dialogService.ShowDialogAsync("AddFramePlatesView", pars);
        PlatesModel? platesModel = null;
        // If the dialog result carries no PlatesModel, platesModel stays null and nothing is
        // added.
        result.Parameters.TryGetValue("PlatesModel", out platesModel);
        if (platesModel != null)
        {
            // The row takes the vendor selected in the combo box at the moment of adding, not a
            // value chosen in the dialog.
            platesModel.Vendor = SelectedVendor;
            PlatesList?.Add(platesModel);
            _getListOfPlatesList?.Add(platesModel);
        }
    }

    private void PlatesHeaderCheckedCommandMethod(bool? isChecked)
    {
        // A null header state is ignored, leaving every row's check unchanged.
        if (isChecked == null || PlatesList == null) { return; }
        foreach (var item in PlatesList)
        {
            item.IsChecked = isChecked.Value;
        }
        ((DelegateCommand<object>)RemoveFramePlatesCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateFramePlatesCommand).RaiseCanExecuteChanged();
    }

    private void PlatesItemsCheckCommandMethod(object obj)
    {
        ((DelegateCommand<object>)RemoveFramePlatesCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateFramePlatesCommand).RaiseCanExecuteChanged();
    }

    private void FilterPlatesListMethod(object obj)
    {
        // The displayed collection is rebuilt from the master list. For example, with three loaded
        // plates and filter text that only one matches, PlatesList ends with that one row.
        PlatesList?.Clear();

        if (!string.IsNullOrEmpty(_filterTextPlatesList) && PlatesList != null &&
            _getListOfPlatesList != null)
        {
            foreach (var item in _getListOfPlatesList)
            {
                if (_filterService.FilterItem(item, _filterTextPlatesList))
                {
                    PlatesList?.Add(item);
                }
            }
        }

        // An empty filter puts every master row back, so all three plates in the example reappear.
        if (string.IsNullOrEmpty(_filterTextPlatesList) && _getListOfPlatesList != null)
        {
            PlatesList!.AddRange(_getListOfPlatesList);
        }
    }

    private void ApproveMethod(object obj)
    {

    }

    public void NeedReviewMethod(object obj)
    {

    }

    public void SubmitReviewMethod(object obj)
    {

    }

    public void RejectMethod(object obj)
    {

    }

    /// <summary>
    /// Loads the rows for the tab. After it runs, PlatesList is never null, even when platesList is
    /// null.
    /// </summary>
    public void SetPieces(IList<PlatesModel>? platesList)
    {
        if (PlatesList != null)
        {
            PlatesList.Clear();
        }
        else
        {
            PlatesList = new ObservableCollection<PlatesModel>();
        }

        // A null input becomes an empty master list, so later adds and filters still work.
        _getListOfPlatesList = platesList ?? [];
        if (platesList is not null)
        {
            // The displayed rows go into a new collection copied from platesList. PlatesList is
            // therefore separate from the master list, and setting it raises a property change for
            // the view.
            PlatesList = new ObservableCollection<PlatesModel>(platesList);
        }
    }

    #endregion
}
