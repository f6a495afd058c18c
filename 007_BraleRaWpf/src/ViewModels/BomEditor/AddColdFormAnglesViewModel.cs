/*
 * Backs the dialog for adding or editing a cold-form angle item. On open it loads the colour list,
 * either for the vendor type passed in or the default list, and if an existing ColdFormAnglesModel
 * is supplied it edits that model and selects the list entry of its colour. Four commands
 * convert the model's fields in one direction each: kilograms to pounds and back, and millimetres
 * to feet-inches and back. Add writes the selected colour into the model and returns it under
 * "ColdFormAnglesModel" with OK, while Cancel returns nothing.
 */
using System.Windows.Input;

using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;

using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddColdFormAnglesViewModel : BomEditorDialogViewModelBase
{
	/// <summary>
	/// Starts with a fresh model so Add returns a new item when the caller supplied none.
	/// </summary>
	private ColdFormAnglesModel _coldFormAnglesModelObj = new ColdFormAnglesModel();

	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();

	protected override string DefaultTitle => "ColdFormAnglesModel";

	public ICommand AddCommand => new DelegateCommand(OnAdd);
	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public ColdFormAnglesModel ColdFormAnglesModelObj
	{
		get => _coldFormAnglesModelObj;
		set => SetProperty(ref _coldFormAnglesModelObj, value);
	}

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		// A "VendorType" flag chooses the colour source through GetColors; without it LoadColors
		// supplies the list.
		if (parameters.TryGetValue<bool>("VendorType", out var vendorType))
		{
			GetColors("ColdFormAnglesModel", vendorType);
		}
		else
		{
			LoadColors();
		}

		if (parameters.TryGetValue<ColdFormAnglesModel>("ColdFormAnglesModel", out var coldFormAnglesModelObj)
			&& coldFormAnglesModelObj != null)
		{
			ColdFormAnglesModelObj = coldFormAnglesModelObj;

			if (coldFormAnglesModelObj.Color is not null)
			{
				// The matching list entry is selected; a colour not in the list gets its own entry.
				SelectColor(coldFormAnglesModelObj.Color);
				ColdFormAnglesModelObj.Color = coldFormAnglesModelObj.Color;
			}
		}
	}

	private void OnAdd()
	{
		// The colour in the selection always overrides whatever colour the model held before.
		ColdFormAnglesModelObj.Color = SelectedColorItem.Name;

		RequestClose.Invoke(new DialogParameters
		{
			{ "ColdFormAnglesModel", ColdFormAnglesModelObj }
		}, ButtonResult.OK);
	}

	private void OnCancel()
	{
		RequestClose.Invoke(ButtonResult.Cancel);
	}

	private void WeightKgConverterMethod()
	{
		// The pound text is converted back with the invariant culture and the result is parsed
		// again; if parsing fails, Weight keeps its old value.
		if (double.TryParse(_kgToLbConvert.ConvertBack(ColdFormAnglesModelObj.UnitWeightLb, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double kgValue))
		{
			ColdFormAnglesModelObj.Weight = kgValue;
		}
	}

	private void WeightLbConverterMethod()
	{
		// Converts the kilogram Weight into the pound field, which is the reverse of
		// WeightKgConverterMethod.
		ColdFormAnglesModelObj.UnitWeightLb = _kgToLbConvert.Convert(ColdFormAnglesModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		// Turns the feet-inches text back into millimetres; Length changes only when the result
		// parses as a number.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(ColdFormAnglesModelObj.LengthFt, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double lengthValue))
		{
			ColdFormAnglesModelObj.Length = lengthValue;
		}
	}

	private void LengthFtConverterMethod()
	{
		// Fills the feet-inches field from the millimetre Length.
		ColdFormAnglesModelObj.LengthFt = _mmToFtInConvert.Convert(ColdFormAnglesModelObj.Length, null);
	}
}
