/*
 * Edits one sheeting item with weight, length and colour, and returns it through Prism's dialog
 * close under the key it was read from. Opening fills the colour list from the item key and
 * VendorType flag when present, or from LoadColors otherwise. It then replaces the blank default
 * with any item passed in and selects its colour, which Add writes back from SelectedColorItem's
 * name. The commands convert weight and length between the numbers and the other-unit text only
 * when they run.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameSheetingViewModel : BomEditorDialogViewModelBase
{
	private SheetingModel _sheetingModelObj = new SheetingModel();
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public SheetingModel SheetingModelObj
	{
		get { return _sheetingModelObj; }
		set { SetProperty(ref _sheetingModelObj, value); }
	}

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		if (parameters.TryGetValue<bool>("VendorType", out var vendorType))
		{
			GetColors("SheetingModel", vendorType);
		}
		else
		{
			LoadColors();
		}

		// A missing or null item leaves the new SheetingModel in place.
		if (parameters.TryGetValue("SheetingModel", out SheetingModel sheetingModel) && sheetingModel is not null)
		{
			SheetingModelObj = sheetingModel;
			if (sheetingModel.Color is not null)
				SelectColor(sheetingModel.Color);
		}
	}

	private void OnAdd()
	{
		// SelectedColorItem must not be null when Add runs.
		SheetingModelObj.Color = SelectedColorItem.Name;
		RequestClose.Invoke(new DialogParameters { { "SheetingModel", SheetingModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	private void WeightKgConverterMethod()
	{
		// Pound text that does not parse, or a null ConvertBack result, leaves Weight as it was.
		if (double.TryParse(_kgToLbConvert.ConvertBack(SheetingModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			SheetingModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		SheetingModelObj.UnitWeightLb = _kgToLbConvert.Convert(SheetingModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		// The same guard keeps Length unchanged when the feet-inches text does not parse.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(SheetingModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			SheetingModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		// Convert must return a string or null, because other types throw at the cast.
		SheetingModelObj.LengthFt = _mmToFtInConvert.Convert(SheetingModelObj.Length, null);
	}
}
