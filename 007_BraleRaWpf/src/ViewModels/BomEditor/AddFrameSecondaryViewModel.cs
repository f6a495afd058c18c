/*
 * Edits one secondary-member item with colour, weight and length, and returns it through Prism's
 * dialog close. Opening fills the colour list from the item key and VendorType flag, or from
 * LoadColors when the flag is absent. It then applies the incoming item and, when that item has a
 * colour, selects the list entry of that name. The four unit commands copy values
 * between numbers and text fields through the two converter instances. Add reads SelectedColorItem
 * back into the item, so the colour returned is the selection at that moment.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameSecondaryViewModel : BomEditorDialogViewModelBase
{
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	private SecondaryModel _secondaryModelObj = new SecondaryModel();

	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);
	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);
	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);
	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);
	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public SecondaryModel SecondaryModelObj
	{
		get { return _secondaryModelObj; }
		set { SetProperty(ref _secondaryModelObj, value); }
	}

	private void OnAdd()
	{
		// SelectedColorItem must be non-null when Add runs.
		SecondaryModelObj.Color = SelectedColorItem.Name;
		RequestClose.Invoke(new DialogParameters { { "SecondaryModel", SecondaryModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }
	private void WeightKgConverterMethod()
	{
		// If ConvertBack yields null or text that does not parse, Weight keeps its previous value.
		if (double.TryParse(_kgToLbConvert.ConvertBack(SecondaryModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			SecondaryModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		SecondaryModelObj.UnitWeightLb = _kgToLbConvert.Convert(SecondaryModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		if (double.TryParse(_mmToFtInConvert.ConvertBack(SecondaryModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			SecondaryModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		// Convert must return a string or null, because any other type throws at this cast.
		SecondaryModelObj.LengthFt = _mmToFtInConvert.Convert(SecondaryModelObj.Length, null);
	}

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		if (parameters.TryGetValue<bool>("VendorType", out var vendorType))
		{
			GetColors("SecondaryModel", vendorType);
		}
		else
		{
			LoadColors();
		}

		// The colour step runs after the colour list is filled, so the incoming colour name is
		// applied last.
		if (parameters.TryGetValue("SecondaryModel", out SecondaryModel platesModel) && platesModel is not null)
		{
			SecondaryModelObj = platesModel;
			if (platesModel.Color != null)
			{
				// The matching list entry is selected; a colour not in the list gets its own entry.
				SelectColor(platesModel.Color);
				SecondaryModelObj.Color = platesModel.Color;
			}
		}
	}
}
