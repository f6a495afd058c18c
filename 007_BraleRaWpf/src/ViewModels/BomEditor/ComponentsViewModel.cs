/*
 * A Prism view model for one closable BOM editor tab that holds an editable, filterable list of
 * frame components. SetData keeps the caller's list as a master list and shows a copy in
 * ComponentsList. Add, duplicate and remove change the shown list, and also the master list when
 * one is set. Filtering rebuilds the shown list from the master list. Item check boxes decide
 * whether remove and duplicate can run, and new components take the selected vendor.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class ComponentsViewModel : TabItemBaseViewModel
{
    private readonly IDialogService _dialogService;
    private readonly IGenericFilterService _filterService;

    public string TitleName;

    private ObservableCollection<string> _vendorComboBoxSource;
    private ObservableCollection<FramesComponentsModel> _componentsList;
    /// <summary>
    /// Master list set by SetData. It is the caller's list reference, not a copy, so adds and
    /// removes here also change the caller's list. It stays null until SetData gets a non-null
    /// list.
    /// </summary>
    private IList<FramesComponentsModel>? _getListOfComponentsList;
    private string _selectedVendor;
    private bool _isSelectAllComponentsList;
    private string _filterTextComponentsList;
    private string _mark = string.Empty;

    public override string Name => TitleName;
    public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Component;
    public override Visibility CloseIcon => Visibility.Visible;

    public ComponentsViewModel(IDialogService dialogService, IGenericFilterService filterService)
    {
        TitleName = "Components";
        _vendorComboBoxSource = ["Domestic", "Import"];
        _componentsList = new ObservableCollection<FramesComponentsModel>();
        _selectedVendor = "Domestic";
        _filterTextComponentsList = string.Empty;

        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        // These two commands are built once and stored so the check handlers can cast them back
        // and call RaiseCanExecuteChanged. Both use the same check-based CanExecute.
        RemoveComponentCommand = new DelegateCommand<object>(RemovePlateMethod, CanExecuteCommand);
        DuplicateComponentCommand = new DelegateCommand<object>(DuplicatePlateMethod, CanExecuteCommand);
    }


    #region Properties
    public ObservableCollection<string> VendorComboBoxSource
    {
        get => _vendorComboBoxSource;
        set => SetProperty(ref _vendorComboBoxSource, value);
    }

    public string SelectedVendor
    {
        get => _selectedVendor;
        set => SetProperty(ref _selectedVendor, value);
    }

    public string FilterTextComponentsList
    {
        get => _filterTextComponentsList;
        set => SetProperty(ref _filterTextComponentsList, value);
    }

    public string Mark
    {
        get => _mark;
        set => SetProperty(ref _mark, value);
    }

    public ObservableCollection<FramesComponentsModel> ComponentsList
    {
        get => _componentsList;
        set => SetProperty(ref _componentsList, value);
    }

    public bool IsSelectAllComponentsList
    {
        get => _isSelectAllComponentsList;
        set => SetProperty(ref _isSelectAllComponentsList, value);
    }
    #endregion

    #region Commands
    public ICommand RemoveComponentCommand { get; }
    public ICommand DuplicateComponentCommand { get; }

    /// <summary>
    /// Expression-bodied, so each read of this property creates a new command instance.
    /// </summary>
    public ICommand AddComponentCommand => new AsyncDelegateCommand<object>(AddComponentMethod);

    public ICommand FilterListCommand => new DelegateCommand<object>(FilterListMethod);

    public ICommand HeaderCheckedCommand => new DelegateCommand<bool?>(HeaderCheckedCommandMethod);

    public ICommand ItemsCheckCommand => new DelegateCommand<object>(ItemsCheckCommandMethod);
    #endregion

    #region Command Methods

    /// <summary>
    /// Checking an item changes no list. It only makes the stored commands re-query CanExecute.
    /// </summary>
    private void ItemsCheckCommandMethod(object obj)
    {
        ((DelegateCommand<object>)RemoveComponentCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateComponentCommand).RaiseCanExecuteChanged();
    }

    /// <summary>
    /// A null value (an indeterminate header box) leaves the items as they are, but the commands
    /// are still refreshed.
    /// </summary>
    private void HeaderCheckedCommandMethod(bool? isChecked)
    {
        if (isChecked.HasValue && ComponentsList != null)
        {
            foreach (var item in ComponentsList)
            {
                item.IsChecked = isChecked.Value;
            }
        }
        ((DelegateCommand<object>)RemoveComponentCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateComponentCommand).RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Clears the shown list and then refills it from the master list. Non-empty text keeps only
    /// the items the filter service accepts, and empty text restores every item. For example, with
    /// master [A, B, C] and text matching only B, the shown list becomes [B]; clearing the text
    /// gives [A, B, C]. With no master list the shown list stays empty.
    /// </summary>
    private void FilterListMethod(object obj)
    {
        ComponentsList?.Clear();

        if (!string.IsNullOrEmpty(_filterTextComponentsList) && ComponentsList != null && _getListOfComponentsList != null)
        {
            foreach (FramesComponentsModel item in _getListOfComponentsList)
            {
                var result = _filterService.FilterItem(item, _filterTextComponentsList);
                if (result)
                {
                    ComponentsList?.Add(item);
                }
            }
        }
        if (string.IsNullOrEmpty(_filterTextComponentsList) && _getListOfComponentsList != null)
        {
            ComponentsList!.AddRange(_getListOfComponentsList);
        }

    }

    /// <summary>
    /// Opens the add dialog and waits for it to close. A component is added only when the result
    /// parameters hold a non-null FramesComponentsModel under the type's name. It gets the current
    /// SelectedVendor before being added to both lists.
    /// </summary>
    private async Task AddComponentMethod(object obj)
    {
        var dialogResult = await _dialogService.ShowDialogAsync("AddComponentView",
                                                                new DialogParameters
                                                                {
                                                                    { "Title", "Add Frame" }
                                                                });
        if (dialogResult.Parameters.TryGetValue(nameof(FramesComponentsModel), out FramesComponentsModel? frameModel))
        {
            if (frameModel != null)
            {
                frameModel.Vendor = SelectedVendor;
                ComponentsList?.Add(frameModel);

                _getListOfComponentsList?.Add(frameModel);
            }
        }
    }

    /// <summary>
    /// Acts only when the command parameter is a ComponentsViewModel. Checked items are read from
    /// that instance, but the clones are added to this instance's lists.
    /// </summary>
    void DuplicatePlateMethod(object? obj)
    {
        if (obj is ComponentsViewModel viewModel)
        {
            if (viewModel.ComponentsList == null)
            {
                return;
            }
            // ToList takes a snapshot first, because the loop adds to the same collection and
            // changing an ObservableCollection while enumerating it throws.
            List<FramesComponentsModel> listOfselectedItem = viewModel.ComponentsList.Where(s => s.IsChecked).ToList();

            foreach (var item in listOfselectedItem)
            {
                FramesComponentsModel framesComponentsModel = (FramesComponentsModel)item.Clone();
                // Clones start unchecked, so a repeated duplicate copies only the originals.
                framesComponentsModel.IsChecked = false;

                ComponentsList?.Add(framesComponentsModel);

                _getListOfComponentsList?.Add(framesComponentsModel);
            }
        }
    }

    /// <summary>
    /// Acts only when the command parameter is a ComponentsViewModel. It removes each checked item
    /// from the shown list and from the master list.
    /// </summary>
    void RemovePlateMethod(object? obj)
    {
        if (obj is ComponentsViewModel viewModel)
        {
            if (viewModel.ComponentsList == null)
            {
                return;
            }
            // Snapshot taken for the same reason as in duplicate, since the loop removes from the
            // collection being queried.
            List<FramesComponentsModel> listOfselectedItem = viewModel.ComponentsList.Where(s => s.IsChecked).ToList();

            foreach (var item in listOfselectedItem)
            {
                ComponentsList?.Remove(item);

                _getListOfComponentsList?.Remove(item);
            }
        }
    }
    #endregion

    /// <summary>
    /// True only when at least one shown item is checked. An empty list gives false, so both
    /// commands are disabled.
    /// </summary>
    private bool CanExecuteCommand(object arg)
    {
        if (ComponentsList is not null)
            return ComponentsList.Any(a => a.IsChecked);

        return false;

    }

    /// <summary>
    /// Clears the shown list, or creates it if missing. A null argument therefore leaves it empty
    /// and keeps any earlier master list.
    /// </summary>
    public void SetData(IList<FramesComponentsModel> frameComponents)
    {
        if (ComponentsList != null)
        {
            ComponentsList.Clear();
        }
        else
        {
            ComponentsList = [];
        }
        if (frameComponents != null)
        {
            _getListOfComponentsList = frameComponents;
            // Builds a new collection instead of sharing the master list, so filtering the shown
            // list never removes items from the master list.
            ComponentsList = [.. frameComponents];
        }
    }
}
