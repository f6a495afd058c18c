/*
 * Backs the Secondary tab of the BOM editor, which holds two parallel lists of SecondaryModel
 * pieces: members and end wall. Each side keeps a full backing list and a visible observable list.
 * SetPieces loads both sides, and the filter commands rebuild the visible list from the backing
 * list. Add, duplicate and remove write to both lists, so their edits still hold after the list is
 * filtered again. Remove and duplicate are enabled only while a visible row is checked, and the
 * row and header check commands re-query that state.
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

namespace BraleRa.Wpf.ViewModels.BomEditor {
	public class SecondaryViewModel : TabItemBaseViewModel {

		#region Private Members
		private readonly IDialogService _dialogService;
		private readonly IGenericFilterService _filterService;

		/// <summary>
		/// Vendor choices offered to both sides; the two selected-vendor fields start on the first
		/// entry.
		/// </summary>
		private ObservableCollection<string> _vendorComboBoxSource = new() { "Domestic", "Import" };
		private ObservableCollection<SecondaryModel>? _secondaryMembersList;
		private ObservableCollection<SecondaryModel>? _secondaryEndWallList;

		/// <summary>
		/// Full, unfiltered lists behind the visible collections. Filtering reads from these, and
		/// edits are mirrored into them.
		/// </summary>
		private IList<SecondaryModel>? _getListOfSecondaryMembersList;
		private IList<SecondaryModel>? _getListOfSecondaryEndWallList;

		private bool _isSelectAllMembersList;
		private bool _isSelectAllEndWallList;

		private string _filterTextMembersList = string.Empty;
		private string _filterTextEndWallList = string.Empty;

		private string _selectedVendorMembers = "Domestic";
		private string _selectedVendorEndWall = "Domestic";
		#endregion

		public SecondaryViewModel(IDialogService dialogService, IGenericFilterService filterService) {
			_dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
			_filterService = filterService ?? throw new ArgumentNullException(nameof(filterService));

			// Remove and duplicate are built once and stored, unlike the expression-bodied
			// commands below. The check handlers cast them to DelegateCommand<object> to call
			// RaiseCanExecuteChanged, which needs both this type and a stable instance.
			RemoveFrameMembersCommand = new DelegateCommand<object>(RemoveFrameMembersMethod, CanExecuteMembersCommand);
			DuplicateFrameMembersCommand = new DelegateCommand<object>(DuplicateFrameMembersMethod, CanExecuteMembersCommand);

			RemoveFrameEndWallCommand = new DelegateCommand<object>(RemoveFrameEndWallMethod, CanExecuteEndWallCommand);
			DuplicateFrameEndWallCommand = new DelegateCommand<object>(DuplicateFrameEndWallMethod, CanExecuteEndWallCommand);
		}

		#region Public Properties
		public override string Name => "Secondary";

		public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Secondary;

		public override Visibility CloseIcon => Visibility.Collapsed;

		public ObservableCollection<string> VendorComboBoxSource
		{
			get => _vendorComboBoxSource;
			set => SetProperty(ref _vendorComboBoxSource, value);
		}

		public string SelectedVendorMembers
		{
			get => _selectedVendorMembers;
			set => SetProperty(ref _selectedVendorMembers, value);
		}

		public string SelectedVendorEndWall
		{
			get => _selectedVendorEndWall;
			set => SetProperty(ref _selectedVendorEndWall, value);
		}

		public bool IsSelectAllMembersList
		{
			get => _isSelectAllMembersList;
			set => SetProperty(ref _isSelectAllMembersList, value);
		}

		public bool IsSelectAllEndWallList
		{
			get => _isSelectAllEndWallList;
			set => SetProperty(ref _isSelectAllEndWallList, value);
		}

		public string FilterTextMemberList
		{
			get => _filterTextMembersList;
			set => SetProperty(ref _filterTextMembersList, value);
		}

		public string FilterTextEndWallList
		{
			get => _filterTextEndWallList;
			set => SetProperty(ref _filterTextEndWallList, value);
		}

		public ObservableCollection<SecondaryModel>? SecondaryMembersList
		{
			get => _secondaryMembersList;
			set => SetProperty(ref _secondaryMembersList, value);
		}

		public ObservableCollection<SecondaryModel>? SecondaryEndWallList
		{
			get => _secondaryEndWallList;
			set => SetProperty(ref _secondaryEndWallList, value);
		}

		public ICommand RemoveFrameMembersCommand { get; }

		public ICommand DuplicateFrameMembersCommand { get; }

		public ICommand AddFrameMembersCommand => new AsyncDelegateCommand<object>(AddFrameMembersMethod);

		public ICommand MembersItemsCheckCommand => new DelegateCommand<object>(MembersItemsCheckCommandMethod);

		public ICommand FilterMemberListCommand => new DelegateCommand<object>(FilterMemberListMethod);

		public ICommand MembersHeaderCheckedCommand => new DelegateCommand<bool?>(MembersHeaderCheckedCommandMethod);

		public ICommand EndWallItemsCheckCommand => new DelegateCommand<object>(EndWallItemsCheckCommandMethod);

		public ICommand EndWallHeaderCheckedCommand => new DelegateCommand<bool?>(EndWallHeaderCheckedMethod);

		public ICommand FilterEndWallCommand => new DelegateCommand<object>(FilterEndWallMethod);

		public ICommand AddFrameEndWallCommand => new AsyncDelegateCommand<object>(AddFrameEndWallCommandMethod);

		public ICommand RemoveFrameEndWallCommand { get; }

		public ICommand DuplicateFrameEndWallCommand { get; }

		public ICommand NeedReviewCommand => new DelegateCommand<object>(NeedReviewMethod);

		public ICommand SubmitReviewCommand => new DelegateCommand<object>(SubmitReviewMethod);

		public ICommand ApproveCommand => new DelegateCommand<object>(ApproveMethod);

		public ICommand RejectCommand => new DelegateCommand<object>(RejectMethod);
		#endregion

		#region public method
		/// <summary>
		/// Called with null for a side, it leaves that side's visible collection empty.
		/// </summary>
		public void SetPieces(IList<SecondaryModel>? piecesMembers,
			IList<SecondaryModel>? piecesEndWall) {
			// When a list is null, its backing list is emptied too, so a later filter cannot bring
			// back earlier pieces.
			if (SecondaryMembersList != null)
				SecondaryMembersList.Clear();
			else
				SecondaryMembersList = new ObservableCollection<SecondaryModel>();

			if (SecondaryEndWallList != null)
				SecondaryEndWallList.Clear();
			else
				SecondaryEndWallList = new ObservableCollection<SecondaryModel>();

			if (piecesMembers != null) {
				// The caller's list becomes the backing list itself, so later adds and removes on
				// this side also change that list. The visible list is a separate copy.
				_getListOfSecondaryMembersList = piecesMembers;
				SecondaryMembersList = new ObservableCollection<SecondaryModel>(piecesMembers);
			}
			else
				_getListOfSecondaryMembersList = [];

			if (piecesEndWall != null) {
				_getListOfSecondaryEndWallList = piecesEndWall;
				SecondaryEndWallList = new ObservableCollection<SecondaryModel>(piecesEndWall);
			}
			else
				_getListOfSecondaryEndWallList = [];
		}
		#endregion

		#region private method

		private void NeedReviewMethod(object obj) {

		}
		private void SubmitReviewMethod(object obj) {

		}
		private void ApproveMethod(object obj) {

		}
		private void RejectMethod(object obj) {

		}
		#region endwall
		private void EndWallItemsCheckCommandMethod(object obj) {
			//know when to enable or disable buttons.
			((DelegateCommand<object>)RemoveFrameEndWallCommand).RaiseCanExecuteChanged();
			((DelegateCommand<object>)DuplicateFrameEndWallCommand).RaiseCanExecuteChanged();
		}

		/// <summary>
		/// A null value from a three-state header changes nothing. Only visible rows are set, and
		/// the buttons are refreshed afterwards.
		/// </summary>
		private void EndWallHeaderCheckedMethod(bool? isChecked) {
			if (isChecked.HasValue &&
				SecondaryEndWallList != null) {
				foreach (SecondaryModel item in SecondaryEndWallList)
					item.IsChecked = isChecked.Value;
			}
			((DelegateCommand<object>)RemoveFrameEndWallCommand).RaiseCanExecuteChanged();
			((DelegateCommand<object>)DuplicateFrameEndWallCommand).RaiseCanExecuteChanged();
		}

		private void DuplicateFrameEndWallMethod(object obj) {
			// Checked rows are read from the view model passed as the command parameter. Any other
			// parameter does nothing.
			if (obj is SecondaryViewModel secondaryViewModel) {
				if (secondaryViewModel.SecondaryEndWallList == null)
					return;

				// The snapshot taken by ToList lets the loop add to the collection being read
				// without changing the set being enumerated.
				List<SecondaryModel> selectedList = secondaryViewModel.SecondaryEndWallList.
													   Where(s => s.IsChecked).ToList();

				foreach (SecondaryModel item in selectedList) {
					SecondaryModel newitem = (SecondaryModel)item.Clone();
					// The copy starts unchecked, so a second duplicate or a remove right after
					// does not also act on it.
					newitem.IsChecked = false;
					// It goes into both lists so the copy survives the next refilter. While a
					// filter is active, the copy is shown even if it would not match.
					SecondaryEndWallList?.Add(newitem);
					_getListOfSecondaryEndWallList?.Add(newitem);
				}
			}
		}

		private void RemoveFrameEndWallMethod(object obj) {
			if (obj is SecondaryViewModel secondaryViewModel) {
				if (secondaryViewModel.SecondaryEndWallList == null)
					return;

				// The selection is materialised first because removing from the collection while
				// enumerating it would throw. Only visible checked rows are removed, because rows
				// hidden by the filter are not in this collection.
				List<SecondaryModel> selectedList = secondaryViewModel.SecondaryEndWallList.
													   Where(s => s.IsChecked).ToList();
				foreach (SecondaryModel item in selectedList) {
					SecondaryEndWallList?.Remove(item);
					_getListOfSecondaryEndWallList?.Remove(item);
				}
			}
		}

		private async Task AddFrameEndWallCommandMethod(object obj) {
			// VendorType is true only when the selected vendor equals "Domestic", ignoring case.
			// For example, "domestic" gives true and "Import" gives false.
			IDialogResult dialogResult = await _dialogService.ShowDialogAsync("AddFrameSecondaryView",
															new DialogParameters { { "Title", "Add Frame" },
																					{"VendorType", SelectedVendorEndWall.Equals("Domestic", System.StringComparison.InvariantCultureIgnoreCase) } });
			// If the dialog returns no "SecondaryModel" entry, nothing is added.
			dialogResult.Parameters.TryGetValue("SecondaryModel", out SecondaryModel? secondaryModel);

			if (secondaryModel != null) {
				// The new piece takes the vendor selected at the time it is added, whatever was
				// picked in the dialog.
				secondaryModel.Vendor = SelectedVendorEndWall;
				SecondaryEndWallList?.Add(secondaryModel);

				_getListOfSecondaryEndWallList?.Add(secondaryModel);
			}
		}

		/// <summary>
		/// Rebuilds the visible list from scratch. For example, with three backing items and filter
		/// text "x", only the items that FilterItem accepts are shown. With empty text, all three
		/// come back.
		/// </summary>
		private void FilterEndWallMethod(object obj) {
			SecondaryEndWallList?.Clear();
			if (!string.IsNullOrEmpty(_filterTextEndWallList) &&
				SecondaryEndWallList != null &&
				_getListOfSecondaryEndWallList != null) {
				foreach (SecondaryModel item in _getListOfSecondaryEndWallList) {
					if (_filterService.FilterItem(item, _filterTextEndWallList))
						SecondaryEndWallList?.Add(item);
				}
			}

			// This branch is the counterpart of the one above: with no filter text, the whole
			// backing list is restored in its order.
			if (string.IsNullOrEmpty(_filterTextEndWallList) &&
				_getListOfSecondaryEndWallList != null) {
				SecondaryEndWallList?.AddRange(_getListOfSecondaryEndWallList);
			}
		}

		/// <summary>
		/// Enables remove and duplicate only when at least one visible row is checked. A null list,
		/// an empty list, or a list with no checked row disables them.
		/// </summary>
		private bool CanExecuteEndWallCommand(object arg) {
			if (SecondaryEndWallList != null) {
				return SecondaryEndWallList.Any(a => a.IsChecked);
			}
			return false;
		}
		#endregion

		#region members
		private void RemoveFrameMembersMethod(object obj) {
			if (obj is SecondaryViewModel secondaryViewModel) {
				if (secondaryViewModel.SecondaryMembersList == null)
					return;

				// Materialised before the loop because the removal changes this collection while
				// it is being read.
				List<SecondaryModel> selectedList = secondaryViewModel.SecondaryMembersList.Where(s => s.IsChecked).ToList();
				foreach (SecondaryModel item in selectedList) {
					SecondaryMembersList?.Remove(item);
					_getListOfSecondaryMembersList?.Remove(item);
				}
			}
		}

		private void MembersItemsCheckCommandMethod(object obj) {
			//know when to enable or disable buttons.
			((DelegateCommand<object>)RemoveFrameMembersCommand).RaiseCanExecuteChanged();
			((DelegateCommand<object>)DuplicateFrameMembersCommand).RaiseCanExecuteChanged();
		}

		private void DuplicateFrameMembersMethod(object obj) {
			if (obj is SecondaryViewModel secondaryViewModel) {
				if (secondaryViewModel.SecondaryMembersList == null)
					return;

				// The same parameter rule as for the end wall applies: a parameter that is not a
				// SecondaryViewModel does nothing.
				List<SecondaryModel> selectedList = secondaryViewModel.SecondaryMembersList
													.Where(s => s.IsChecked)
													.ToList();

				foreach (SecondaryModel item in selectedList) {
					SecondaryModel newitem = (SecondaryModel)item.Clone();
					// Cleared so the copy is not part of the current selection.
					newitem.IsChecked = false;
					SecondaryMembersList?.Add(newitem);
					_getListOfSecondaryMembersList?.Add(newitem);
				}
			}
		}

		private async Task AddFrameMembersMethod(object obj) {
			// Opens the same dialog as the end wall side, but derives VendorType from the members'
			// own vendor selection.
			IDialogResult dialogResult = await _dialogService.ShowDialogAsync("AddFrameSecondaryView",
																			  new DialogParameters {
																				  { "Title", "Add Frame" },
																				  { "VendorType", SelectedVendorMembers.Equals("Domestic", System.StringComparison.InvariantCultureIgnoreCase) }
																			  });

			dialogResult.Parameters.TryGetValue("SecondaryModel", out SecondaryModel? secondaryModel);
			if (secondaryModel != null) {
				// The members' vendor selection is stamped on the piece before it enters both
				// lists.
				secondaryModel.Vendor = SelectedVendorMembers;
				SecondaryMembersList?.Add(secondaryModel);
				_getListOfSecondaryMembersList?.Add(secondaryModel);
			}
		}

		/// <summary>
		/// The rule from the end wall header applies here too: null leaves rows unchanged, and only
		/// rows in the visible list are set.
		/// </summary>
		private void MembersHeaderCheckedCommandMethod(bool? isChecked) {
			if (isChecked.HasValue &&
				SecondaryMembersList != null) {
				foreach (SecondaryModel item in SecondaryMembersList) {
					item.IsChecked = isChecked.Value;
				}
			}
			((DelegateCommand<object>)RemoveFrameMembersCommand).RaiseCanExecuteChanged();
			((DelegateCommand<object>)DuplicateFrameMembersCommand).RaiseCanExecuteChanged();
		}

		/// <summary>
		/// The first Clear runs even when the backing list is null, which leaves the visible list
		/// empty.
		/// </summary>
		private void FilterMemberListMethod(object obj) {
			SecondaryMembersList?.Clear();
			if (!string.IsNullOrEmpty(_filterTextMembersList) &&
				SecondaryMembersList != null &&
				_getListOfSecondaryMembersList != null) {
				foreach (SecondaryModel item in _getListOfSecondaryMembersList) {
					if (_filterService.FilterItem(item, _filterTextMembersList))
						SecondaryMembersList?.Add(item);
				}
			}

			if (string.IsNullOrEmpty(_filterTextMembersList) &&
				_getListOfSecondaryMembersList != null) {
				SecondaryMembersList?.AddRange(_getListOfSecondaryMembersList);
			}
		}

		/// <summary>
		/// This depends on IsChecked of visible rows only, so it must be re-raised after checks
		/// change.
		/// </summary>
		private bool CanExecuteMembersCommand(object arg) {
			if (SecondaryMembersList != null) {
				return SecondaryMembersList.Any(a => a.IsChecked);
			}
			return false;
		}
		#endregion
		#endregion
	}
}
