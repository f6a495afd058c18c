/*
 * Edits one bolts-and-fasteners item and hands it back through Prism's dialog close. On open, the
 * colour list is filled in one of two ways: from the item key and the caller's VendorType flag
 * when that flag is given, or by LoadColors otherwise. Any item passed in then replaces the blank
 * default. Four commands copy a value from one unit field into its partner through the two
 * converter instances, so each pair is in step only after its command runs. Add writes the
 * selected colour into the item and returns it under the same key it was read from.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameBoltsFastenersViewModel : BomEditorDialogViewModelBase
{
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	private BoltsFastenersModel _boltsFastenersModelObj = new BoltsFastenersModel();

	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public BoltsFastenersModel BoltsFastenersModelObj
	{
		get { return _boltsFastenersModelObj; }
		set { SetProperty(ref _boltsFastenersModelObj, value); }
	}

	private void OnAdd()
	{
		// SelectedColorItem must not be null when Add runs. Open selects an incoming item's
		// colour, so the item keeps it unless another colour is picked.
		BoltsFastenersModelObj.Color = SelectedColorItem.Name;
		RequestClose.Invoke(new DialogParameters { { "BoltsFastenersModel", BoltsFastenersModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		if (parameters.TryGetValue<bool>("VendorType", out var vendorType))
		{
			GetColors("BoltsFastenersModel", vendorType);
		}
		else
		{
			LoadColors();
		}

		if (parameters.TryGetValue("BoltsFastenersModel", out BoltsFastenersModel boltsFastenersModel) && boltsFastenersModel is not null)
		{
			BoltsFastenersModelObj = boltsFastenersModel;
			if (boltsFastenersModel.Color is not null)
				SelectColor(boltsFastenersModel.Color);
		}
	}

	private void WeightKgConverterMethod()
	{
		// Fills the numeric Weight from the pound text. If ConvertBack gives null, the ?. yields
		// null and TryParse returns false. Text that does not parse fails the same way, and in
		// both cases Weight keeps its old value.
		if (double.TryParse(_kgToLbConvert.ConvertBack(BoltsFastenersModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			BoltsFastenersModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		// Convert must return a string or null, because any other type throws at this cast.
		BoltsFastenersModelObj.UnitWeightLb = _kgToLbConvert.Convert(BoltsFastenersModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		if (double.TryParse(_mmToFtInConvert.ConvertBack(BoltsFastenersModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			BoltsFastenersModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		BoltsFastenersModelObj.LengthFt = _mmToFtInConvert.Convert(BoltsFastenersModelObj.Length, null);
	}
}
