/*
 * Manages the trim tab of the bill-of-materials editor: it keeps a master list of trim items and a
 * bound, possibly filtered view of that list. The user can add items through a Prism dialog,
 * duplicate or remove the checked items, check every item from a header box and filter the view by
 * text. SetPieces must run first, because it supplies the master list and builds the view; until
 * then add, duplicate and remove change nothing. Every add and remove is applied to both lists, so
 * a later filter, or clearing the filter text, still shows the current items.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Extensions;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor
{
    public class TrimViewModel : TabItemBaseViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IGenericFilterService _filterService;

        /// <summary>
        /// Choices for the vendor combo box; SelectedVendor starts at the first of them.
        /// </summary>
        private ObservableCollection<string> _vendorComboBoxSource = ["Domestic", "Import"];
        /// <summary>
        /// The view bound to the grid; it is a separate collection from the master list, so
        /// filtering can clear and refill it without losing items.
        /// </summary>
        private ObservableCollection<TrimModel>? _trimList;
        /// <summary>
        /// Master list: the same list object handed to SetPieces, so adds and removes here also
        /// change the caller's list.
        /// </summary>
        private IList<TrimModel>? _getListOfTrimList;
        private bool _isSelectAllTrimList;
        private string _selectedVendor = "Domestic";
        private string _filterTextTrimList = string.Empty;
        public override string Name => "Trim";
        public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Trim;
        public override Visibility CloseIcon => Visibility.Collapsed;

        public TrimViewModel(IDialogService dialogService, IGenericFilterService filterService)
        {
            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            _filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));
            // Remove and duplicate share one can-execute rule and are built only once, so
            // TrimItemsCheckCommandMethod can cast them back to DelegateCommand and raise
            // CanExecuteChanged on the same instances the view holds.
            RemoveFrameTrimCommand = new DelegateCommand<object>(RemoveFrameTrimMethod, CanExecuteTrimCommand);
            DuplicateFrameTrimCommand = new DelegateCommand<object>(DuplicateFrameTrimMethod, CanExecuteTrimCommand);
        }

        #region BINDING
        public string SelectedVendor
        {
            get => _selectedVendor;
            set => SetProperty(ref _selectedVendor, value);
        }

        public string FilterTextTrimList
        {
            get => _filterTextTrimList;
            set => SetProperty(ref _filterTextTrimList, value);
        }

        public ObservableCollection<TrimModel>? TrimList
        {
            get => _trimList;
            set => SetProperty(ref _trimList, value);
        }

        public bool IsSelectAllTrimList
        {
            get => _isSelectAllTrimList;
            set => SetProperty(ref _isSelectAllTrimList, value);
        }
        #endregion


        #region ICOLLECTION VIEW
        public ObservableCollection<string> VendorComboBoxSource
        {
            get => _vendorComboBoxSource;
            set => SetProperty(ref _vendorComboBoxSource, value);
        }


        #endregion
        #region COMMANDS
        public ICommand RemoveFrameTrimCommand { get; }
        public ICommand DuplicateFrameTrimCommand { get; }
        public ICommand AddFrameTrimCommand => new AsyncDelegateCommand<object>(AddFrameTrimMethod);

        public ICommand TrimItemsCheckCommand => new DelegateCommand<object>(TrimItemsCheckCommandMethod);

        public ICommand FilterTrimListCommand => new DelegateCommand<object>(FilterTrimListMethod);

        public ICommand TrimHeaderCheckedCommand => new DelegateCommand<bool?>(TrimHeaderCheckedCommandMethod);

        public ICommand NeedReviewCommand => new DelegateCommand<object>(NeedReviewMethod);

        public ICommand SubmitReviewCommand => new DelegateCommand<object>(SubmitReviewMethod);

        public ICommand ApproveCommand => new DelegateCommand<object>(ApproveMethod);

        public ICommand RejectCommand => new DelegateCommand<object>(RejectMethod);
        #endregion

        #region COMMAND METHODS

        /// <summary>
        /// Opens the add dialog and, if the dialog returns a model under the key TrimModel, stamps
        /// the current vendor on it and appends it to the view and the master list. A cancelled
        /// dialog, or one without that key, adds nothing.
        /// </summary>
        private async Task AddFrameTrimMethod(object obj)
        {

            // VendorType is passed as a flag that is true when the selected vendor is Domestic in
            // any letter case, e.g. domestic gives true and Import gives false.
            var dialogParams = new DialogParameters { { "Title", "Add Frame" }, { "VendorType", SelectedVendor.Equals("Domestic", StringComparison.InvariantCultureIgnoreCase) } };
            var dialogResult = await _dialogService.ShowDialogAsync("AddFrameTrimView", dialogParams);

            dialogResult.Parameters.TryGetValue<TrimModel>("TrimModel", out var model);
            if (model is not null)
            {
                model.Vendor = SelectedVendor;
                // The new item is appended to the view even while a filter is active; the master
                // list keeps it for later filters.
                TrimList?.Add(model);
                _getListOfTrimList?.Add(model);
            }
        }

        /// <summary>
        /// The command parameter must be a TrimViewModel; its checked items are read, but the
        /// copies go into this instance's lists. Any other parameter does nothing.
        /// </summary>
        private void DuplicateFrameTrimMethod(object obj)
        {
            if (obj is TrimViewModel vm)
            {
                if (vm.TrimList is null) return;
                // ToList takes a snapshot, because adding copies to TrimList while enumerating it
                // would throw when both are the same collection.
                foreach (var data in vm.TrimList.Where(s => s.IsChecked).ToList())
                {
                    var model = (TrimModel)data.Clone();
                    // Copies start unchecked so they are not caught by the next remove or
                    // duplicate together with their source.
                    model.IsChecked = false;
                    TrimList?.Add(model);
                    _getListOfTrimList?.Add(model);
                }
            }

        }

        private void RemoveFrameTrimMethod(object obj)
        {
            if (obj is TrimViewModel vm)
            {
                if (vm.TrimList is null) return;
                // Snapshot of the checked items, because removing from the collection that is
                // being enumerated would throw.
                foreach (var data in vm.TrimList.Where(s => s.IsChecked).ToList())
                {
                    TrimList?.Remove(data);
                    _getListOfTrimList?.Remove(data);
                }
            }
        }

        /// <summary>
        /// Remove and duplicate are enabled only while the view has at least one checked item; an
        /// empty or null view disables them.
        /// </summary>
        private bool CanExecuteTrimCommand(object arg) => TrimList is not null && TrimList.Any(a => a.IsChecked);

        /// <summary>
        /// Sets every item in the current view to the header state; items hidden by a filter keep
        /// their state. An indeterminate (null) header changes nothing.
        /// </summary>
        private void TrimHeaderCheckedCommandMethod(bool? isChecked)
        {
            if (isChecked is null || TrimList is null) return;
            foreach (var item in TrimList)
            {
                item.IsChecked = isChecked.Value;
            }
            TrimItemsCheckCommandMethod(isChecked);
        }

        /// <summary>
        /// Must run whenever an item's checkbox changes, because DelegateCommand does not re-query
        /// CanExecuteTrimCommand on its own.
        /// </summary>
        public void TrimItemsCheckCommandMethod(object obj)
        {
            ((DelegateCommand<object>)RemoveFrameTrimCommand).RaiseCanExecuteChanged();
            ((DelegateCommand<object>)DuplicateFrameTrimCommand).RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Rebuilds the view from the master list using the text already bound to
        /// FilterTextTrimList. Non-empty text keeps only the items the filter service accepts;
        /// empty text restores every master item in master order.
        /// </summary>
        private void FilterTrimListMethod(object obj)
        {
            // Clearing TrimList leaves the master list intact, because SetPieces builds the view
            // as a separate collection.
            TrimList?.Clear();
            if (!string.IsNullOrEmpty(_filterTextTrimList))
            {
                if (TrimList is not null && _getListOfTrimList is not null)
                {
                    foreach (var data in _getListOfTrimList)
                    {
                        if (_filterService.FilterItem(data, _filterTextTrimList))
                        {
                            TrimList?.Add(data);
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(_filterTextTrimList))
            {
                if (_getListOfTrimList is not null)
                    TrimList?.AddRange(_getListOfTrimList);
            }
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

        #endregion


        /// <summary>
        /// Loads a new master list: the old view is cleared or created empty, then replaced by a
        /// fresh collection that copies the given items. If null is passed, the view stays empty
        /// and the master list keeps its previous value.
        /// </summary>
        public void SetPieces(IList<TrimModel> trimList)
        {
            if (TrimList is not null)
            {
                TrimList.Clear();
            }
            else
            {
                TrimList = [];
            }

            if (trimList is not null)
            {
                _getListOfTrimList = trimList;
                // Assigning a new collection instance raises the property change so the grid
                // rebinds, and the view no longer shares storage with the master list.
                TrimList = new ObservableCollection<TrimModel>(trimList);
            }
        }
    }
}
