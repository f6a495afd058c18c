/*
 * Backs the "Add Frame" dialog, which edits a FramesComponentsModel. The model is either a new one
 * or the one passed under "FramesComponentsModel" when the dialog opens. Four commands copy values
 * between the model's metric and imperial fields, kilograms and pounds for weight and millimetres
 * and feet-inches for length, using one converter instance for each pair. Add returns the model
 * under the same key with OK, and Cancel returns no parameters. Unlike the angles dialog, it loads
 * no colours.
 */
using System.Windows.Input;

using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;

using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddComponentViewModel : BomEditorDialogViewModelBase
{
	private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();

	/// <summary>
	/// A fresh model is the result when no model is passed in on open.
	/// </summary>
	private FramesComponentsModel _framesComponentsModelObj = new FramesComponentsModel();

	protected override string DefaultTitle => "Add Frame";

	public ICommand AddCommand => new DelegateCommand(OnAdd);
	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);

	public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public FramesComponentsModel FramesComponentsModelObj
	{
		get => _framesComponentsModelObj;
		set => SetProperty(ref _framesComponentsModelObj, value);
	}

	private void OnAdd()
	{
		RequestClose.Invoke(new DialogParameters
		{
			{ "FramesComponentsModel", FramesComponentsModelObj }
		}, ButtonResult.OK);
	}

	private void OnCancel()
	{
		RequestClose.Invoke(ButtonResult.Cancel);
	}

	private void WeightKgConverterMethod()
	{
		// Pounds are converted back to kilograms with the invariant culture and then parsed; an
		// unparsable result leaves WeightKg unchanged.
		if (double.TryParse(_kgToLbConvert.ConvertBack(FramesComponentsModelObj.UnitWeightLb, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double kgValue))
		{
			FramesComponentsModelObj.WeightKg = kgValue;
		}
	}

	private void WeightLbConverterMethod()
	{
		// Writes the pound equivalent of WeightKg into UnitWeightLb.
		FramesComponentsModelObj.UnitWeightLb = _kgToLbConvert.Convert(FramesComponentsModelObj.WeightKg, null);
	}

	private void LengthMmConverterMethod()
	{
		// Feet-inches text becomes millimetres only when the converted value parses as a number.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(FramesComponentsModelObj.LengthFt, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double lengthValue))
		{
			FramesComponentsModelObj.Length = lengthValue;
		}
	}

	private void LengthFtConverterMethod()
	{
		FramesComponentsModelObj.LengthFt = _mmToFtInConvert.Convert(FramesComponentsModelObj.Length, null);
	}

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);

		// A missing or null model leaves the fresh default in place.
		if (parameters.TryGetValue<FramesComponentsModel>("FramesComponentsModel", out var framesComponentsModelObj)
			&& framesComponentsModelObj != null)
		{
			FramesComponentsModelObj = framesComponentsModelObj;
		}
	}
}
