/*
 * Edits one cable item and returns it through Prism's dialog close under the key it was read from.
 * It offers no colours and sets no colour on Add. Besides weight and length it keeps a third pair:
 * cut length in millimetres and as feet-inches text. All three pairs share the same two converter
 * instances. Each command copies one side of a pair into the other only when it runs, so a value
 * typed into one side stays stale on the other until then.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameCableViewModel : BomEditorDialogViewModelBase
{
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	private CablesModel _cablesModelObj = new CablesModel();

	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	/// <summary>
	/// Cut length reuses the length converter. CutLengthMm feeds Convert and CutLengthFt feeds
	/// ConvertBack, separately from Length and LengthFt.
	/// </summary>
	public ICommand CutLengthMmConverterCommand => new DelegateCommand(CutLengthMmConverterMethod);

	public ICommand CutLengthFtConverterCommand => new DelegateCommand(CutLengthFtConverterMethod);

	public CablesModel CablesModelObj
	{
		get { return _cablesModelObj; }
		set { SetProperty(ref _cablesModelObj, value); }
	}

	private void OnAdd()
	{
		RequestClose.Invoke(new DialogParameters { { "CablesModel", CablesModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		// Only a non-null item replaces the default; otherwise Add returns the blank CablesModel.
		if (parameters.TryGetValue("CablesModel", out CablesModel cablesModel) && cablesModel is not null)
		{
			CablesModelObj = cablesModel;
		}
	}

	private void WeightKgConverterMethod()
	{
		if (double.TryParse(_kgToLbConvert.ConvertBack(CablesModelObj.UnitWeightLb, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			CablesModelObj.Weight = result;
		}
	}

	private void WeightLbConverterMethod()
	{
		CablesModelObj.UnitWeightLb = _kgToLbConvert.Convert(CablesModelObj.Weight, null);
	}

	private void LengthMmConverterMethod()
	{
		if (double.TryParse(_mmToFtInConvert.ConvertBack(CablesModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			CablesModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		CablesModelObj.LengthFt = _mmToFtInConvert.Convert(CablesModelObj.Length, null);
	}

	private void CutLengthFtConverterMethod()
	{
		// Convert must return a string or null, because any other type throws at this cast.
		CablesModelObj.CutLengthFt = _mmToFtInConvert.Convert(CablesModelObj.CutLengthMm, null);
	}

	private void CutLengthMmConverterMethod()
	{
		// A null result or text that does not parse leaves CutLengthMm as it was.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(CablesModelObj.CutLengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			CablesModelObj.CutLengthMm = result;
		}
	}
}
