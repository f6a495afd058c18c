/*
 * Backs a dialog for a frame trim piece and works like the structural dialog, but on a TrimModel
 * whose Weight and Length fields hold the kg and mm values. On open it fills the colour list by
 * supplier type when a VendorType flag is passed, and with the default list otherwise. It then
 * takes any TrimModel passed in and selects the list entry of that trim's colour. The
 * four unit buttons each overwrite one unit field from the other, and Add returns the model under
 * the key "TrimModel".
 */
using System;
using System.Windows.Input;

using BraleRa.Wpf.Converters;
using BraleRa.Wpf.Services;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.BomEditor
{
    public class AddFrameTrimViewModel : BomEditorDialogViewModelBase
    {
        private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
        private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();
        /// <summary>
        /// Replaced in OnDialogOpened when the caller passes a trim; otherwise the dialog fills
        /// this empty one.
        /// </summary>
        private Model.BomEditor.TrimModel _trimModelObj = new Model.BomEditor.TrimModel();
        
        protected override string DefaultTitle => "Add Frame";
        public ICommand AddCommand => new DelegateCommand(OnAdd);
        public ICommand CancelCommand => new DelegateCommand(OnCancel);

        /*********** Unit Converter Button ************/

        public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);
        public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

        public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);
        public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

        public Model.BomEditor.TrimModel TrimModelObj
        {
            get => _trimModelObj;
            set => SetProperty(ref _trimModelObj, value);
        }

        private void OnAdd()
        {
            // Overwrites the trim's colour with the selected item's name, which OnDialogOpened
            // selected from the preloaded trim's colour when it had one.
            TrimModelObj.Color = SelectedColorItem.Name;

            RequestClose?.Invoke(new DialogParameters { { "TrimModel", TrimModelObj } },
                ButtonResult.OK);
        }

        private void OnCancel()
        {
            RequestClose?.Invoke(ButtonResult.Cancel);
        }

        /*
         * When click this convert button, will reverse the converter to revert Lb to Kg.
         */

        private void WeightKgConverterMethod()
        {
            // If ConvertBack yields null or text that is not a number, Weight is left as it was.
            if (double.TryParse(_kgToLbConvert.ConvertBack(TrimModelObj.UnitWeightLb, typeof(string), null,
                System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double result))
            {
                TrimModelObj.Weight = result;
            }
        }

        /*
         * When click this convert button, will convert unitWeightKg to unitWeightLb immediately.
         */

        private void WeightLbConverterMethod()
        {
            // Reads Weight as the kg value, the same field that WeightKgConverterMethod writes.
            TrimModelObj.UnitWeightLb = _kgToLbConvert.Convert(TrimModelObj.Weight, null);
        }

        /*
         * When click this convert button, will reverse the converter to revert Ft to Mm.
         */

        private void LengthMmConverterMethod()
        {
            // Length is the mm field here; a result that does not parse leaves it unchanged.
            if (double.TryParse(_mmToFtInConvert.ConvertBack(TrimModelObj.LengthFt, typeof(string), null,
                System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double result))
            {
                TrimModelObj.Length = result;
            }
        }

        /*
         * When click this convert button, will convert LengthMM to LengthFt immediately.
         */

        private void LengthFtConverterMethod()
        {
            TrimModelObj.LengthFt = _mmToFtInConvert.Convert(TrimModelObj.Length, null);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            // When the key is absent, the default colour list is loaded instead of the
            // supplier-specific one.
            if (parameters.TryGetValue("VendorType", out bool vendorType))
            {
                GetColors("TrimModel", vendorType);
            }
            else
            {
                LoadColors();
            }

            if (parameters.TryGetValue("TrimModel", out Model.BomEditor.TrimModel trimModel)
                && trimModel is not null)
            {
                TrimModelObj = trimModel;
                // If the trim has no colour, the selection stays as the colour loading left it.
                if (trimModel.Color is not null)
                {
                    // Selects the matching entry, or an entry of its own for a colour not in the
                    // list, so that OnAdd reads the trim's colour back from it.
                    SelectColor(trimModel.Color);
                    TrimModelObj.Color = trimModel.Color;
                }
            }
        }
    }
}
