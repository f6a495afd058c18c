/*
 * Edits one plate item, including its paint colour, and returns it through Prism's dialog close.
 * Opening first fills the colour list, either from the item key and the VendorType flag when given
 * or via LoadColors otherwise. Only then does it apply the incoming item and its colour to
 * SelectedColorItem. The unit commands copy weight and length between the numbers and the text
 * fields through the converter instances. Add writes the selected colour name back into the item,
 * so the colour returned is whatever SelectedColorItem holds at that moment.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFramePlatesViewModel : BomEditorDialogViewModelBase
{
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	private PlatesModel _platesModelObj = new PlatesModel();
	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public PlatesModel PlatesModelObj
	{
		get { return _platesModelObj; }
		set { SetProperty(ref _platesModelObj, value); }
	}

	private void OnAdd()
	{
		// SelectedColorItem must not be null here, or Add throws before the dialog closes.
		PlatesModelObj.Color = SelectedColorItem.Name;
		RequestClose.Invoke(new DialogParameters { { "PlatesModel", PlatesModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		if (parameters.TryGetValue<bool>("VendorType", out var vendorType))
		{
			GetColors("PlatesModel", vendorType);
		}
		else
		{
			LoadColors();
		}

		if (parameters.TryGetValue("PlatesModel", out PlatesModel platesModel) && platesModel is not null)
		{
			PlatesModelObj = platesModel;
			// A null Color skips this step and leaves SelectedColorItem untouched.
			if (platesModel.Color != null)
			{
				// The matching list entry is selected; a colour not in the list gets its own entry.
				SelectColor(platesModel.Color);
				PlatesModelObj.Color = platesModel.Color;
			}
		}
	}

	private void WeightKgConverterMethod()
	{
		// A null ConvertBack result or pound text that does not parse leaves Weight unchanged.
		if (double.TryParse(_kgToLbConvert.ConvertBack(PlatesModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			PlatesModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		PlatesModelObj.UnitWeightLb = _kgToLbConvert.Convert(PlatesModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		if (double.TryParse(_mmToFtInConvert.ConvertBack(PlatesModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			PlatesModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		PlatesModelObj.LengthFt = _mmToFtInConvert.Convert(PlatesModelObj.Length, null);
	}
}
