/*
 * Backs the Structural tab with two frame lists, built-up and hot-rolled, each with its own add,
 * duplicate, remove, filter and select-all commands; only the built-up list also has an edit
 * command. Each list keeps a master list of all frames plus a bound observable collection showing
 * the current filter result. Filtering rebuilds the visible collection from the master, so add,
 * duplicate and remove write to both, or a filter change would lose or restore frames. Until
 * SetPieces runs, both lists are null and add, duplicate and remove change nothing. Checkbox
 * commands re-query the enabled state of remove, duplicate and edit.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.Utilities.BomEditor;
using BraleRa.Wpf.Views.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Events;
using Prism.Mvvm;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class StructuralViewModel : TabItemBaseViewModel
{
    private readonly IDialogService _dialogService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IGenericFilterService _filterService;
    private ObservableCollection<StructuralModel> _fabricatedBuiltUpList;
    private ObservableCollection<StructuralModel> _fabricatedHotRolledList;
    /// <summary>
    /// Master list of built-up frames, whatever the filter shows; after SetPieces it is the same
    /// list object the caller passed, so later adds and removes also change that caller's list.
    /// </summary>
    private IList<StructuralModel> _getListOfFabricatedBuiltUp;
    /// <summary>
    /// Master list for hot-rolled frames, kept the same way as the built-up one.
    /// </summary>
    private IList<StructuralModel> _getListOfFabricatedRolledList;
    /// <summary>
    /// Vendor choices for both lists; the selected value, "Domestic" by default, is written onto
    /// each frame added through the add dialogs.
    /// </summary>
    private ObservableCollection<string> _vendorComboBoxSource = ["Domestic", "Import"];
    public override string Name => "Structural";

    public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Structural;
    public override Visibility CloseIcon => Visibility.Collapsed;
  
    public StructuralViewModel(IDialogService dialogService, 
        IEventAggregator eventAggregator, IGenericFilterService filterService)
    {
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
        
        // The three built-up commands share one CanExecute and so enable and disable together, but
        // WPF only re-queries it when BuiltUpItemsCheckCommandMethod raises CanExecuteChanged.
        RemoveFrameBuiltUpCommand = new DelegateCommand<object>(RemoveFrameMethod,CanExecuteBuiltUpCommand);
        EditComponentCommand = new DelegateCommand<object>(EditComponentMethod, CanExecuteBuiltUpCommand);
        DuplicateFrameBuiltUpCommand = new DelegateCommand<object>(DuplicateFrameMethod,CanExecuteBuiltUpCommand);

        // The hot-rolled commands share CanExecuteRolledCommand and are refreshed by
        // RolledItemsCheckCommandMethod.
        RemoveFrameRolledUpCommand = new DelegateCommand<object>(RemoveFrameRolledUpMethod, CanExecuteRolledCommand);
        DuplicateFrameRolledUpCommand = new DelegateCommand<object>(DuplicateFrameRolledUpMethod, CanExecuteRolledCommand);

    }

    public ICommand RemoveFrameBuiltUpCommand { get; }

    public ICommand EditComponentCommand { get; }
    public ICommand DuplicateFrameBuiltUpCommand { get; }

    public ICommand RemoveFrameRolledUpCommand { get; }
    public ICommand DuplicateFrameRolledUpCommand { get; }
    public ICommand AddFrameBuiltUpCommand => new AsyncDelegateCommand<object>(AddFrameMethod);
    public ICommand AddFrameRolledUpCommand => new AsyncDelegateCommand<object>(AddFrameRolledUpMethod);
    public ICommand NeedReviewCommand => new DelegateCommand<object>(NeedReviewMethod);
    public ICommand SubmitReviewCommand => new DelegateCommand<object>(SubmitReviewMethod);
    public ICommand ApproveCommand => new DelegateCommand<object>(ApproveMethod);
    public ICommand RejectCommand => new DelegateCommand<object>(RejectMethod);
    
    public ICommand HarmonizeFramesCommand => new DelegateCommand<object>(HarmonizeFramesMethod);
    
    public ICommand HarmonizePlatesCommand => new DelegateCommand<object>(HarmonizePlatesMethod);

    public ICommand BuiltUpCheckedCommand => new DelegateCommand<bool?>(BuiltUpCheckedCommandMethod);
    
    public ICommand BuiltUpItemsCheckCommand => new DelegateCommand<object>(BuiltUpItemsCheckCommandMethod);

    public ICommand RolledCheckedCommand => new DelegateCommand<bool?>(RolledCheckedCommandMethod);

    public ICommand FilterBuiltUpListCommand => new DelegateCommand<object>(FilterBuiltUpListMethod);
    public ICommand FilterRolledListCommand => new DelegateCommand<object>(FilterRolledListMethod);

    public ICommand RolledItemsCheckCommand => new DelegateCommand<object>(RolledItemsCheckCommandMethod);

    public ObservableCollection<StructuralModel> FabricatedBuiltUpList
    {
        get => _fabricatedBuiltUpList;
        set => SetProperty(ref _fabricatedBuiltUpList, value);
    }

    public ObservableCollection<StructuralModel> FabricatedHotRolledList
    {
        get => _fabricatedHotRolledList;
        set => SetProperty(ref _fabricatedHotRolledList, value);
    }

    public ObservableCollection<string> VendorComboBoxSource
    {
        get => _vendorComboBoxSource;
        set => SetProperty(ref _vendorComboBoxSource, value);
    }

    private string _selectedVendorBuiltUp = "Domestic";
    public string SelectedVendorBuiltUp
    {
        get => _selectedVendorBuiltUp;
        set => SetProperty(ref _selectedVendorBuiltUp, value);
    }
    
    private string _selectedVendorRolled = "Domestic";
    public string SelectedVendorRolled
    {
        get => _selectedVendorRolled;
        set => SetProperty(ref _selectedVendorRolled, value);
    }
    
    private bool _isSelectAllBuiltUpList;
    public bool IsSelectAllBuiltUpList
    {
        get => _isSelectAllBuiltUpList;
        set => SetProperty(ref _isSelectAllBuiltUpList, value);
    }
    private bool _isSelectAllRolledList;
    public bool IsSelectAllRolledList
    {
        get => _isSelectAllRolledList;
        set => SetProperty(ref _isSelectAllRolledList, value);
    }
    
    #region FilterText

    private string _filterTextBuiltUpList = string.Empty;
    public string FilterTextBuiltUpList
    {
        get => _filterTextBuiltUpList;
        set => SetProperty(ref _filterTextBuiltUpList, value);
    }
    private string _filterTextRolledList = string.Empty;
    public string FilterTextRolledList
    {
        get => _filterTextRolledList;
        set => SetProperty(ref _filterTextRolledList, value);
    }

    #endregion

    public void HarmonizePlatesMethod(object obj)
    {
    }

    public void HarmonizeFramesMethod(object obj)
    {
    }

    public void RejectMethod(object obj)
    {
    }
    public void ApproveMethod(object obj)
    {
    }

    public void SubmitReviewMethod(object obj)
    {
    }
    public void NeedReviewMethod(object obj)
    {
    }

    /// <summary>
    /// Clears the old collections first, so anything still holding them sees them empty, then
    /// replaces them with new collections seeded from the arguments. A null argument leaves an
    /// empty visible collection and a new empty master list.
    /// </summary>
    public void SetPieces(IList<StructuralModel> piecesBuiltUp, IList<StructuralModel> piecesRolledUp)
    {
        if (FabricatedBuiltUpList != null) FabricatedBuiltUpList.Clear();
        else FabricatedBuiltUpList = new ObservableCollection<StructuralModel>();

        if (FabricatedHotRolledList != null) FabricatedHotRolledList.Clear();
        else FabricatedHotRolledList = new ObservableCollection<StructuralModel>();

        if (piecesBuiltUp != null)
        {
            _getListOfFabricatedBuiltUp = piecesBuiltUp;
            
            FabricatedBuiltUpList = new ObservableCollection<StructuralModel>(piecesBuiltUp);
        }
        else _getListOfFabricatedBuiltUp = new List<StructuralModel>();
        if (piecesRolledUp != null)
        {
            _getListOfFabricatedRolledList = piecesRolledUp;
            FabricatedHotRolledList = new ObservableCollection<StructuralModel>(piecesRolledUp);
        }
        else _getListOfFabricatedRolledList = new List<StructuralModel>();
    }

    /// <summary>
    /// The casts hold because the constructor builds these three commands as
    /// DelegateCommand&lt;object&gt;; raising CanExecuteChanged makes bound buttons call
    /// CanExecuteBuiltUpCommand again.
    /// </summary>
    public void BuiltUpItemsCheckCommandMethod(object obj)
    {
        ((DelegateCommand<object>)RemoveFrameBuiltUpCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateFrameBuiltUpCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)EditComponentCommand).RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Looks only at the visible collection: with frames A, B and C where only B is checked, a
    /// filter that hides B makes this false, even though B is still checked in the master list.
    /// </summary>
    public bool CanExecuteBuiltUpCommand(object arg)
    {
        return FabricatedBuiltUpList != null && 
            FabricatedBuiltUpList.Any(a => a.IsChecked);
    }

    /// <summary>
    /// Rebuilds the visible list from the master list in master order. With master [A, B, C] and
    /// text matched by FilterItem only for B, the result is [B]; emptying the text restores [A, B,
    /// C].
    /// </summary>
    public void FilterBuiltUpListMethod(object obj)
    {
        FabricatedBuiltUpList?.Clear();
        if (!string.IsNullOrEmpty(_filterTextBuiltUpList))
        {
            if (FabricatedBuiltUpList != null && _getListOfFabricatedBuiltUp != null)
            {
                foreach (var item in _getListOfFabricatedBuiltUp)
                {
                    if (_filterService.FilterItem(item, _filterTextBuiltUpList))
                    {
                        FabricatedBuiltUpList?.Add(item);
                    }
                }
            }
        }

        if (string.IsNullOrEmpty(_filterTextBuiltUpList))
        {
            if (_getListOfFabricatedBuiltUp != null)
                FabricatedBuiltUpList.AddRange(_getListOfFabricatedBuiltUp);
        }
    }

    /// <summary>
    /// Does something only when the command parameter is a StructuralViewModel; checked frames are
    /// read from that instance but clones go into this instance's lists.
    /// </summary>
    public void DuplicateFrameMethod(object obj)
    {
        if (obj is StructuralViewModel items)
        {
            if (items.FabricatedBuiltUpList == null) return;
            // ToList takes a snapshot, because adding to the collection while a lazy Where is
            // still enumerating it would throw InvalidOperationException.
            var selectedItems = items.FabricatedBuiltUpList.Where(s => s.IsChecked).ToList();
            foreach (var item in selectedItems)
            {
                var duplicateItem = (StructuralModel)item.Clone();
                // The clone starts unchecked, so only the originals stay selected for the next
                // remove or duplicate.
                duplicateItem.IsChecked = false;
                FabricatedBuiltUpList?.Add(duplicateItem);
                // Adding to the master list too keeps the clone after the filter is changed or
                // cleared.
                _getListOfFabricatedBuiltUp?.Add(duplicateItem);
            }
        }
    }

    /// <summary>
    /// Publishes only the first checked visible frame in display order, even when several are
    /// checked; it does nothing if none is checked.
    /// </summary>
    public void EditComponentMethod(object obj)
    {
        if (obj is StructuralViewModel items)
        {
            if (items.FabricatedBuiltUpList == null) return;
            var firstSelectedItem = items.FabricatedBuiltUpList?.FirstOrDefault(s => s.IsChecked);
            if (firstSelectedItem != null)
            {
                _eventAggregator.GetEvent<AddComponentRequestedEvent>().Publish(firstSelectedItem);
            }
        }
    }

    public void RemoveFrameMethod(object obj)
    {
        if (obj is StructuralViewModel items)
        {
            if (items.FabricatedBuiltUpList == null) return;
            // Snapshot taken so removing items does not break the enumeration; each frame is
            // removed from both lists so clearing a filter cannot bring it back.
            var selectedItems = items.FabricatedBuiltUpList.Where(s => s.IsChecked).ToList();
            foreach (var item in selectedItems)
            {
                FabricatedBuiltUpList?.Remove(item);
                _getListOfFabricatedBuiltUp?.Remove(item);
            }
        }
    }

    

    /// <summary>
    /// Opens the add-frame dialog and waits for it to close. If the result has no "StructuralModel"
    /// parameter, item stays null and nothing is added.
    /// </summary>
    public async Task AddFrameMethod(object obj)
    {

        var dialogResult = await _dialogService.ShowDialogAsync("AddFrameStructuralView", new DialogParameters()
        {
            {"Title","Add Frame"}
        });

        dialogResult.Parameters.TryGetValue("StructuralModel", out StructuralModel? item);
        if (item is not null)
        {
            // Stamps the vendor currently selected for the built-up list onto the new frame.
            item.Vendor = SelectedVendorBuiltUp;
            FabricatedBuiltUpList?.Add(item);
            _getListOfFabricatedBuiltUp?.Add(item);
        }
    }

    /// <summary>
    /// Select-all for the visible built-up frames; frames hidden by the filter keep their state. A
    /// null value changes no frame but still refreshes the command states.
    /// </summary>
    public void BuiltUpCheckedCommandMethod(bool? isChecked)
    {
        if (isChecked != null && FabricatedBuiltUpList != null)
        {
            foreach (var item in FabricatedBuiltUpList)
            {
                item.IsChecked = (bool)isChecked;
            }
        }
        BuiltUpItemsCheckCommandMethod(null);
    }
    /// <summary>
    /// Same select-all logic for the visible hot-rolled frames.
    /// </summary>
    public void RolledCheckedCommandMethod(bool? isChecked)
    {
        if (isChecked != null && FabricatedHotRolledList != null)
        {
            foreach (var item in FabricatedHotRolledList)
            {
                item.IsChecked = (bool)isChecked;
            }
        }
        RolledItemsCheckCommandMethod(null);
    }
    
    /// <summary>
    /// Same rebuild as FilterBuiltUpListMethod, using the hot-rolled master list and filter text.
    /// </summary>
    public void FilterRolledListMethod(object obj)
    {
        FabricatedHotRolledList?.Clear();
        if (!string.IsNullOrEmpty(_filterTextRolledList))
        {
            if (FabricatedHotRolledList != null && _getListOfFabricatedRolledList != null)
            {
                foreach (var item in _getListOfFabricatedRolledList)
                {
                    if (_filterService.FilterItem(item, _filterTextRolledList))
                    {
                        FabricatedHotRolledList?.Add(item);
                    }
                }
            }
        }

        if (string.IsNullOrEmpty(_filterTextRolledList))
        {
            if (_getListOfFabricatedRolledList != null)
                FabricatedHotRolledList.AddRange(_getListOfFabricatedRolledList);
        }
    }
    public void RolledItemsCheckCommandMethod(object obj)
    {
        ((DelegateCommand<object>)RemoveFrameRolledUpCommand).RaiseCanExecuteChanged();
        ((DelegateCommand<object>)DuplicateFrameRolledUpCommand).RaiseCanExecuteChanged();
    }
    /// <summary>
    /// Like the built-up check, this counts only checked frames that are currently visible.
    /// </summary>
    public bool CanExecuteRolledCommand(object arg)
    {
        return FabricatedHotRolledList != null &&
            FabricatedHotRolledList.Any(a => a.IsChecked);
    }


    /// <summary>
    /// Clones checked hot-rolled frames into both lists, taking a snapshot and unchecking the
    /// clones as the built-up version does.
    /// </summary>
    public void DuplicateFrameRolledUpMethod(object obj)
    {
        if (obj is StructuralViewModel items)
        {
            if (items.FabricatedHotRolledList == null) return;
            var selectedItems = items.FabricatedHotRolledList.Where(s => s.IsChecked).ToList();
            foreach (var item in selectedItems)
            {
                var duplicateItem = (StructuralModel)item.Clone();
                duplicateItem.IsChecked = false;
                FabricatedHotRolledList?.Add(duplicateItem);
                _getListOfFabricatedRolledList?.Add(duplicateItem);
            }
        }
    }

    /// <summary>
    /// Removes checked hot-rolled frames from both the visible and the master list.
    /// </summary>
    public void RemoveFrameRolledUpMethod(object obj)
    {
        if (obj is StructuralViewModel items)
        {
            if (items.FabricatedHotRolledList == null) return;
            var selectedItems = items.FabricatedHotRolledList.Where(s => s.IsChecked).ToList();
            foreach (var item in selectedItems)
            {
                FabricatedHotRolledList?.Remove(item);
                _getListOfFabricatedRolledList?.Remove(item);
            }
        }
    }
    /// <summary>
    /// Same dialog flow as AddFrameMethod, but the new frame takes the hot-rolled vendor selection
    /// and joins the hot-rolled lists.
    /// </summary>
    public async Task AddFrameRolledUpMethod(object obj)
    {
        var dialogResult = await _dialogService.ShowDialogAsync("AddFrameStructuralView", new DialogParameters()
        {
            {"Title","Add Frame"}
        });

        dialogResult.Parameters.TryGetValue("StructuralModel", out StructuralModel? item);
        if (item is not null)
        {
            item.Vendor = SelectedVendorRolled;
            FabricatedHotRolledList?.Add(item);
            _getListOfFabricatedRolledList?.Add(item);
        }
    }
}
