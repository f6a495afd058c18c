/*
 * Backs the Angles tab of the BOM editor with two grids, fabricated angles and cold-form angles,
 * that run the same logic side by side. SetPieces hands in each list, which is kept as the backing
 * store, while the grid shows an ObservableCollection built from it. Every add, duplicate and
 * remove is therefore applied to both, while filtering only rebuilds the shown collection from the
 * backing list. Row checkboxes and the header checkbox set IsChecked on the models, and each
 * change must re-raise can-execute on Remove and Duplicate, which only run with a checked row. Add
 * opens a dialog and stamps the chosen vendor on the model it returns.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;
public class AnglesViewModel : TabItemBaseViewModel
{
  #region Constructors

  /// <summary>
  /// Throws ArgumentNullException if either service is missing. Remove and Duplicate live in
  /// get-only properties, so the check handlers can cast them back to DelegateCommand&lt;object&gt;
  /// and raise CanExecuteChanged on the same instances the view bound to.
  /// </summary>
  public AnglesViewModel(IDialogService dialogService, IGenericFilterService filterService)
  {
    _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
    // Remove and Duplicate share a can-execute that needs at least one checked row; it is only
    // re-evaluated when the items-check or header command raises CanExecuteChanged.
    RemoveFabricatedAnglesCommand = new DelegateCommand<object>(RemoveFrameFabricatedMethod, CanExecuteFabricatedCommand);
    DuplicateFabricatedAnglesCommand = new DelegateCommand<object>(DuplicateFrameFabricatedMethod, CanExecuteFabricatedCommand);
    RemoveColdFormAnglesCommand = new DelegateCommand<object>(RemoveFrameColdFormMethod, CanExecuteColdFormCommand);
    DuplicateColdFormAnglesCommand = new DelegateCommand<object>(DuplicateFrameColdFormMethod, CanExecuteColdFormCommand);
  }
  #endregion

  #region Properties - public

  public override string Name => "Angles";

  public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Angles;

  /// <summary>
  /// Stamped onto each cold-form model added through the dialog. "Domestic" in any letter case also
  /// makes the dialog's VendorType parameter true.
  /// </summary>
  public string SelectedVendorColdFormAngles
  {
    get { return _selectedVendorColdFormAngles; }
    set { SetProperty(ref _selectedVendorColdFormAngles, value); }
  }

  public string SelectedVendorFabricatedAngles
  {
    get { return _selectedVendorFabricatedAngles; }
    set { SetProperty(ref _selectedVendorFabricatedAngles, value); }
  }

  /// <summary>
  /// Offers "Domestic" and "Import". The vendor selections default to the first of these.
  /// </summary>
  public ObservableCollection<string> VendorComboBoxSource
  {
    get { return _vendorComboBoxSource; }
    set { SetProperty(ref _vendorComboBoxSource, value); }
  }

  public string FilterTextFabricatedAnglesList
  {
    get { return _filterTextFabricatedAnglesList; }
    set { SetProperty(ref _filterTextFabricatedAnglesList, value); }
  }

  /// <summary>
  /// SetPieces replaces this collection wholesale rather than refilling it, so the grid follows the
  /// change notice raised by SetProperty.
  /// </summary>
  public ObservableCollection<FabricatedAnglesModel> FabricatedAnglesList
  {
    get { return _fabricatedAnglesList; }
    set { SetProperty(ref _fabricatedAnglesList, value); }
  }

  /// <summary>
  /// Only stored here. Checking the rows is done by the header-checked command, not by this setter.
  /// </summary>
  public bool IsSelectAllFabricatedAnglesList
  {
    get { return _isSelectAllFabricatedAnglesList; }
    set { SetProperty(ref _isSelectAllFabricatedAnglesList, value); }
  }

  /// <summary>
  /// Setting the text does not filter. The filter command reads the backing field when it runs.
  /// </summary>
  public string FilterTextColdFormAnglesModelList
  {
    get { return _filterTextColdFormAnglesList; }
    set { SetProperty(ref _filterTextColdFormAnglesList, value); }
  }

  public ObservableCollection<ColdFormAnglesModel> ColdFormAnglesList
  {
    get { return _coldFormAnglesList; }
    set { SetProperty(ref _coldFormAnglesList, value); }
  }

  public bool IsSelectAllColdFormAnglesList
  {
    get { return _isSelectAllColdFormAnglesList; }
    set { SetProperty(ref _isSelectAllColdFormAnglesList, value); }
  }

  public ICommand RemoveColdFormAnglesCommand { get; }

  public ICommand DuplicateColdFormAnglesCommand { get; }

  public ICommand AddColdFormAnglesCommand =>
               new AsyncDelegateCommand<object>(AddFrameColdFormMethod);

  public ICommand ColdFormAnglesItemsCheckCommand =>
               new DelegateCommand<object>(ColdFormItemsCheckCommandMethod);

  public ICommand FilterColdFormAnglesListCommand =>
               new DelegateCommand<object>(FilterColdForm);

  public ICommand ColdFormAnglesHeaderCheckedCommand =>
               new DelegateCommand<bool?>(ColdFormHeaderCheckedCommandMethod);

  public override Visibility CloseIcon
  {
    get => Visibility.Collapsed;
  }

  public ICommand RemoveFabricatedAnglesCommand { get; }

  public ICommand DuplicateFabricatedAnglesCommand { get; }
  
  public ICommand AddFabricatedAnglesCommand =>
               new AsyncDelegateCommand<object>(AddFrameFabricatedMethod);

  public ICommand FabricatedAnglesItemsCheckCommand =>
               new DelegateCommand<object>(FabricatedItemsCheckCommandMethod);

  public ICommand FilterFabricatedAnglesListCommand =>
               new DelegateCommand<object>(FilterFabricatedListMethod);

  public ICommand FabricatedAnglesHeaderCheckedCommand =>
               new DelegateCommand<bool?>(FabricatedHeaderCheckedCommandMethod);

  public ICommand NeedReviewCommand =>
               new DelegateCommand<object>(NeedReviewMethod);

  public ICommand SubmitReviewCommand =>
               new DelegateCommand<object>(SubmitReviewMethod);

  public ICommand ApproveCommand =>
               new DelegateCommand<object>(ApproveMethod);

  public ICommand RejectCommand =>
               new DelegateCommand<object>(RejectMethod);

  #endregion

  #region NeedReviewMethod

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

  #region ColdForm
  /// <summary>
  /// True only when the shown list exists and has at least one checked row. Rows hidden by a filter
  /// are not counted.
  /// </summary>
  private bool CanExecuteColdFormCommand(object arg)
  {
    if (ColdFormAnglesList != null)
      return ColdFormAnglesList.Any(a => a.IsChecked);
    return false;
  }

  /// <summary>
  /// Expects this view model itself as the command parameter; any other parameter does nothing.
  /// Checked rows are read from the parameter's list, and the clones go to this instance's shown
  /// and backing lists.
  /// </summary>
  private void DuplicateFrameColdFormMethod(object obj)
  {
    if (obj is AnglesViewModel viewModel)
    {
      if (viewModel.ColdFormAnglesList == null) return;
      // ToList snapshots the checked rows first, because adding clones to the same collection
      // while enumerating it would throw.
      foreach (var item in viewModel.ColdFormAnglesList.Where(s => s.IsChecked).ToList())
      {
        var temp = (ColdFormAnglesModel)item.Clone();
        // Clones start unchecked, so they are not part of the current selection; the originals
        // keep their check.
        temp.IsChecked = false;
        ColdFormAnglesList?.Add(temp);
        _getListOfColdFormAnglesList?.Add(temp);
      }
    }
  }

  /// <summary>
  /// Removes each checked row from both the shown and backing lists. Rows hidden by a filter are
  /// left alone, since only the shown list is scanned.
  /// </summary>
  private void RemoveFrameColdFormMethod(object obj)
  {
    if (obj is AnglesViewModel viewModel)
    {
      if (viewModel.ColdFormAnglesList == null) return;
      // The snapshot is needed because removing from the collection being enumerated would throw.
      foreach (var item in viewModel.ColdFormAnglesList.Where(s => s.IsChecked).ToList())
      {
        ColdFormAnglesList?.Remove(item);
        _getListOfColdFormAnglesList?.Remove(item);
      }
    }
  }

  /// <summary>
  /// Waits for the cold-form dialog and reads back a model under the key "ColdFormAnglesModel". If
  /// no model comes back, nothing is added. VendorType is true for "Domestic" in any case, so
  /// "Import" gives false.
  /// </summary>
  private async Task AddFrameColdFormMethod(object obj)
  {
    var parameters = await _dialogService.ShowDialogAsync("AddColdFormAnglesView",
                     new DialogParameters
                     {
                        {"Title", nameof(ColdFormAnglesModel) },
                        {"VendorType",SelectedVendorColdFormAngles.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) }
                     });
    parameters.Parameters.TryGetValue(nameof(ColdFormAnglesModel), out ColdFormAnglesModel resultAngles);
    if (resultAngles != null)
    {
      // Overwrites whatever vendor the dialog set with the tab's current selection.
      resultAngles.Vendor = SelectedVendorColdFormAngles;
      ColdFormAnglesList?.Add(resultAngles);
      _getListOfColdFormAnglesList?.Add(resultAngles);
    }
  }

  /// <summary>
  /// Runs after a row checkbox changes, because the can-execute of Remove and Duplicate is not
  /// re-queried on its own.
  /// </summary>
  private void ColdFormItemsCheckCommandMethod(object obj)
  {
    ((DelegateCommand<object>)RemoveColdFormAnglesCommand).RaiseCanExecuteChanged();
    ((DelegateCommand<object>)DuplicateColdFormAnglesCommand).RaiseCanExecuteChanged();
  }

  /// <summary>
  /// Rebuilds the shown list from the backing list. With filter text, only items the filter service
  /// accepts come back; with empty text, every backing item is restored. Example: the backing list
  /// has 5 items and the filter accepts 2, so the grid shows those 2; clearing the text brings back
  /// all 5. If no backing list was ever set, the grid ends empty.
  /// </summary>
  private void FilterColdForm(object obj)
  {
    ColdFormAnglesList?.Clear();
    if (!string.IsNullOrEmpty(_filterTextColdFormAnglesList) && ColdFormAnglesList != null && _getListOfColdFormAnglesList != null)
    {
      foreach (var opening in _getListOfColdFormAnglesList)
      {
        if (_filterService.FilterItem(opening, _filterTextColdFormAnglesList))
        {
          ColdFormAnglesList?.Add(opening);
        }
      }
    }
    if (string.IsNullOrEmpty(_filterTextColdFormAnglesList) && _getListOfColdFormAnglesList != null)
      ColdFormAnglesList?.AddRange(_getListOfColdFormAnglesList);
  }


  /// <summary>
  /// Applies the header state to each shown row. A null (indeterminate) state leaves the rows
  /// unchanged, but can-execute is re-raised either way.
  /// </summary>
  private void ColdFormHeaderCheckedCommandMethod(bool? isChecked)
  {
    if (isChecked.HasValue && ColdFormAnglesList != null)
    {
      foreach (var item in ColdFormAnglesList)
      {
        item.IsChecked = isChecked.Value;
      }
    }
    ColdFormItemsCheckCommandMethod(null);
  }
  #endregion

  #region Fabricated
  /// <summary>
  /// Same rule as the cold-form check, applied to the fabricated rows.
  /// </summary>
  private bool CanExecuteFabricatedCommand(object arg)
  {
    if (FabricatedAnglesList != null)
      return FabricatedAnglesList.Any(a => a.IsChecked);
    return false;
  }

  private void DuplicateFrameFabricatedMethod(object obj)
  {
    if (obj is AnglesViewModel viewModel)
    {
      if (viewModel.FabricatedAnglesList == null) return;
      // Snapshot taken for the same reason as in the cold-form duplicate: clones are added to the
      // list being read.
      foreach (var item in viewModel.FabricatedAnglesList.Where(s => s.IsChecked).ToList())
      {
        var temp = (FabricatedAnglesModel)item.Clone();
        temp.IsChecked = false;
        FabricatedAnglesList?.Add(temp);
        _getListOfFabricatedAnglesList?.Add(temp);
      }
    }
  }

  private void RemoveFrameFabricatedMethod(object obj)
  {
    if (obj is AnglesViewModel viewModel)
    {
      if (viewModel.FabricatedAnglesList == null) return;
      foreach (var item in viewModel.FabricatedAnglesList.Where(s => s.IsChecked).ToList())
      {
        FabricatedAnglesList?.Remove(item);
        _getListOfFabricatedAnglesList?.Remove(item);
      }
    }
  }

  /// <summary>
  /// Unlike the cold-form add, no vendor type is passed to the dialog. The result is read under the
  /// key "FabricatedAnglesModel".
  /// </summary>
  private async Task AddFrameFabricatedMethod(object obj)
  {
    var parameters = await _dialogService.ShowDialogAsync("AddFrameFabricatedView",
                          new DialogParameters
                          {
            {"Title", "Add Frame" }
                          });
    parameters.Parameters.TryGetValue(nameof(FabricatedAnglesModel), out FabricatedAnglesModel resultAngles);
    if (resultAngles != null)
    {
      resultAngles.Vendor = SelectedVendorFabricatedAngles;
      FabricatedAnglesList?.Add(resultAngles);
      _getListOfFabricatedAnglesList?.Add(resultAngles);
    }
  }

  private void FabricatedItemsCheckCommandMethod(object obj)
  {
    ((DelegateCommand<object>)RemoveFabricatedAnglesCommand).RaiseCanExecuteChanged();
    ((DelegateCommand<object>)DuplicateFabricatedAnglesCommand).RaiseCanExecuteChanged();
  }

  /// <summary>
  /// Same rebuild as the cold-form filter, using the fabricated filter text and backing list.
  /// </summary>
  private void FilterFabricatedListMethod(object obj)
  {
    FabricatedAnglesList?.Clear();
    if (!string.IsNullOrEmpty(_filterTextFabricatedAnglesList) && FabricatedAnglesList != null && _getListOfFabricatedAnglesList != null)
    {
      foreach (var opening in _getListOfFabricatedAnglesList)
      {
        if (_filterService.FilterItem(opening, _filterTextFabricatedAnglesList))
        {
          FabricatedAnglesList?.Add(opening);
        }
      }
    }
    if (string.IsNullOrEmpty(_filterTextFabricatedAnglesList) && _getListOfFabricatedAnglesList != null)
      FabricatedAnglesList?.AddRange(_getListOfFabricatedAnglesList);
  }


  /// <summary>
  /// Same as the cold-form header handler: a null state changes no rows but still re-raises
  /// can-execute.
  /// </summary>
  private void FabricatedHeaderCheckedCommandMethod(bool? isChecked)
  {
    if (isChecked.HasValue && FabricatedAnglesList != null)
    {
      foreach (var item in FabricatedAnglesList)
      {
        item.IsChecked = isChecked.Value;
      }
    }
    FabricatedItemsCheckCommandMethod(null);
  }
  #endregion

  #region Methods - public

  /// <summary>
  /// Loads both grids. The lists passed in become the backing lists by reference, so adds and
  /// removes here also change the caller's lists, while the shown collections are new
  /// ObservableCollections filled from them. A null argument leaves that grid empty but keeps the
  /// earlier backing list, so a later empty-text filter refills the grid from that earlier list.
  /// </summary>
  public void SetPieces(IList<FabricatedAnglesModel> fabricatedAngles,
                        IList<ColdFormAnglesModel> coldFormAngles)
  {
    if (FabricatedAnglesList != null)
    {
      FabricatedAnglesList.Clear();
    }
    else
    {
      FabricatedAnglesList = new ObservableCollection<FabricatedAnglesModel>();
    }
    if (ColdFormAnglesList != null)
    {
      ColdFormAnglesList.Clear();
    }
    else
    {
      ColdFormAnglesList = new ObservableCollection<ColdFormAnglesModel>();
    }


    if (fabricatedAngles != null)
    {
      _getListOfFabricatedAnglesList = fabricatedAngles;
      // Replaces the collection cleared or created above. The incoming models keep their IsChecked
      // values.
      FabricatedAnglesList = new ObservableCollection<FabricatedAnglesModel>(fabricatedAngles);
    }

    if (coldFormAngles != null)
    {
      _getListOfColdFormAnglesList = coldFormAngles;
      ColdFormAnglesList = new ObservableCollection<ColdFormAnglesModel>(coldFormAngles);
    }
  }
  #endregion

  #region Fields
  private readonly IDialogService _dialogService;
  private readonly IGenericFilterService _filterService;

  private ObservableCollection<string> _vendorComboBoxSource = new() { "Domestic", "Import" };

  private ObservableCollection<FabricatedAnglesModel> _fabricatedAnglesList;
  private ObservableCollection<ColdFormAnglesModel> _coldFormAnglesList;

  /// <summary>
  /// The full sets the filters rebuild from. Each stays null until SetPieces gets a non-null list,
  /// and every add, duplicate and remove is applied here too.
  /// </summary>
  private IList<FabricatedAnglesModel> _getListOfFabricatedAnglesList;
  private IList<ColdFormAnglesModel> _getListOfColdFormAnglesList;

  private bool _isSelectAllColdFormAnglesList = false;
  private bool _isSelectAllFabricatedAnglesList = false;

  private string _filterTextFabricatedAnglesList = string.Empty;
  private string _filterTextColdFormAnglesList = string.Empty;

  private string _selectedVendorFabricatedAngles = "Domestic";
  private string _selectedVendorColdFormAngles = "Domestic";

  #endregion
}
