/*
 * Edits one sealants-and-closures item, which has a length but no weight, and returns it through
 * Prism's dialog close under the key it was read from. The colour list always comes from
 * LoadColors, because this dialog ignores any VendorType parameter. The two commands copy length
 * between millimetres and feet-inches text through the single converter instance. Add stamps the
 * selected colour into the item before returning it.
 */
using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Model.BomEditor;
using Prism.Commands;
using Prism.Dialogs;
using System.Globalization;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AddFrameSealantsClosuresViewModel : BomEditorDialogViewModelBase
{
	private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
	private SealantsClosuresModel _sealantsClosuresModelObj = new SealantsClosuresModel();

	protected override string DefaultTitle => "Add Frame";
	public ICommand AddCommand => new DelegateCommand(OnAdd);

	public ICommand CancelCommand => new DelegateCommand(OnCancel);

	public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);

	public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

	public SealantsClosuresModel SealantsClosuresModelObj
	{
		get { return _sealantsClosuresModelObj; }
		set { SetProperty(ref _sealantsClosuresModelObj, value); }
	}

	private void OnAdd()
	{
		SealantsClosuresModelObj.Color = SelectedColorItem.Name;
		RequestClose.Invoke(new DialogParameters { { "SealantsClosuresModel", SealantsClosuresModelObj } }, ButtonResult.OK);
	}

	private void OnCancel() { RequestClose.Invoke(ButtonResult.Cancel); }

	public override void OnDialogOpened(IDialogParameters parameters)
	{
		base.OnDialogOpened(parameters);
		// Colours load before the item is applied, so an incoming item's colour can be selected.
		LoadColors();

		if (parameters.TryGetValue("SealantsClosuresModel", out SealantsClosuresModel sealantsClosuresModel) && sealantsClosuresModel is not null)
		{
			SealantsClosuresModelObj = sealantsClosuresModel;
			if (sealantsClosuresModel.Color is not null)
				SelectColor(sealantsClosuresModel.Color);
		}
	}
	private void LengthMmConverterMethod()
	{
		// Feet-inches text that does not parse, or a null result, leaves Length unchanged.
		if (double.TryParse(_mmToFtInConvert.ConvertBack(SealantsClosuresModelObj.LengthFt, typeof(string), null, CultureInfo.InvariantCulture)?.ToString(), out var result))
		{
			SealantsClosuresModelObj.Length = result;
		}
	}

	private void LengthFtConverterMethod()
	{
		SealantsClosuresModelObj.LengthFt = _mmToFtInConvert.Convert(SealantsClosuresModelObj.Length, null);
	}
}
