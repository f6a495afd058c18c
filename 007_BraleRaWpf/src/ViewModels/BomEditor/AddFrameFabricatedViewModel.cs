/*
 * Edits one fabricated-angles item and returns it through Prism's dialog close under the key it
 * was read from. It loads no colour list, and Add never touches Color, so any colour on the
 * incoming item passes through unchanged. Weight and length each have a number and a text field in
 * the other unit. The four commands copy one into the other through the converter fields, and
 * nothing syncs them when a field is typed into.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameFabricatedViewModel : BomEditorDialogViewModelBase
{
	private FabricatedAnglesModel _fabricatedAnglesModelObj = new FabricatedAnglesModel();
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public FabricatedAnglesModel FabricatedAnglesModelObj
	{
		get { return _fabricatedAnglesModelObj; }
		set { SetProperty(ref _fabricatedAnglesModelObj, value); }
	}

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		// A missing key or a null item leaves the blank FabricatedAnglesModel created with the
		// field, so Add would then return an empty item.
		if (parameters.TryGetValue("FabricatedAnglesModel", out FabricatedAnglesModel fabricatedAnglesModel) && fabricatedAnglesModel is not null)
		{
			FabricatedAnglesModelObj = fabricatedAnglesModel;
		}
	}

	private void OnAdd()
	{
		RequestClose.Invoke(new DialogParameters { { "FabricatedAnglesModel", FabricatedAnglesModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	private void WeightKgConverterMethod()
	{
		// A null ConvertBack result becomes null through ?. and makes TryParse return false, as
		// does text that does not parse. Either way Weight stays as it was.
		if (double.TryParse(_kgToLbConvert.ConvertBack(FabricatedAnglesModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			FabricatedAnglesModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		FabricatedAnglesModelObj.UnitWeightLb = _kgToLbConvert.Convert(FabricatedAnglesModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		// This uses the same guard as for weight, so feet-inches text that does not parse leaves
		// Length unchanged.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(FabricatedAnglesModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			FabricatedAnglesModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		FabricatedAnglesModelObj.LengthFt = _mmToFtInConvert.Convert(FabricatedAnglesModelObj.Length, null);
	}
}
