/*
 * Backs a dialog that edits one frame structural member. It takes an optional StructuralModel from
 * the dialog parameters and offers four buttons that convert unit weight between kg and lb and
 * length between mm and feet-inches. On Add it stamps the selected colour onto the model and
 * returns it under the key "StructuralModel". The converter buttons only read and write fields of
 * StructuralModelObj, so each click overwrites the other unit's field.
 */
using System;
using System.Windows.Input;

using BraleRa.Wpf.Converters;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels.BomEditor
{
    public class AddFrameStructuralViewModel : BomEditorDialogViewModelBase
    {
        /// <summary>
        /// Starts as an empty model so the bindings and converter buttons have a target when the
        /// caller passes none.
        /// </summary>
        private Model.BomEditor.StructuralModel _structuralModelObj = new Model.BomEditor.StructuralModel();
        private readonly KgToLbConverter _kgToLbConvert = new KgToLbConverter();
        private readonly MmToFtInConverter _mmToFtInConvert = new MmToFtInConverter();

        public AddFrameStructuralViewModel()
        {
        }

        protected override string DefaultTitle => "Add Frame";
        /// <summary>
        /// Expression-bodied, so each read of the property builds a new DelegateCommand.
        /// </summary>
        public ICommand AddCommand => new DelegateCommand(OnAdd);
        public ICommand CancelCommand => new DelegateCommand(OnCancel);

        /*********** Unit Converter Button ************/

        public ICommand WeightKgConverterCommand => new DelegateCommand(WeightKgConverterMethod);
        public ICommand WeightLbConverterCommand => new DelegateCommand(WeightLbConverterMethod);

        public ICommand LengthMmConverterCommand => new DelegateCommand(LengthMmConverterMethod);
        public ICommand LengthFtConverterCommand => new DelegateCommand(LengthFtConverterMethod);

        public Model.BomEditor.StructuralModel StructuralModelObj
        {
            get => _structuralModelObj;
            set => SetProperty(ref _structuralModelObj, value);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            LoadColors();
            // A missing key or a null value keeps the empty model made at construction.
            if (parameters.TryGetValue("StructuralModel", out Model.BomEditor.StructuralModel structuralModel)
                && structuralModel is not null)
            {
                StructuralModelObj = structuralModel;
                if (structuralModel.Color is not null)
                    SelectColor(structuralModel.Color);
            }
        }

        private void OnAdd()
        {
            // The colour comes from the selection, which starts at the model's own colour, so
            // picking another colour replaces it.
            StructuralModelObj.Color = SelectedColorItem.Name;

            RequestClose?.Invoke(new DialogParameters { { "StructuralModel", StructuralModelObj } },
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
            // ConvertBack's result is turned into text and parsed again; if it is null or not a
            // number, UnitWeightKg keeps its old value.
            if (double.TryParse(_kgToLbConvert.ConvertBack(StructuralModelObj.UnitWeightLb, typeof(string), null,
                System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double result))
            {
                StructuralModelObj.UnitWeightKg = result;
            }
        }

        /*
         * When click this convert button, will convert unitWeightKg to unitWeightLb immediately.
         */

        private void WeightLbConverterMethod()
        {
            // No parse step in this direction: the converter's result goes straight into
            // UnitWeightLb.
            StructuralModelObj.UnitWeightLb = _kgToLbConvert.Convert(StructuralModelObj.UnitWeightKg, null);
        }

        /*
         * When click this convert button, will reverse the converter to revert Ft to Mm.
         */

        private void LengthMmConverterMethod()
        {
            // Same round trip as the weight case: if the text from ConvertBack on LengthFt does
            // not parse as a double, LengthMm is left unchanged.
            if (double.TryParse(_mmToFtInConvert.ConvertBack(StructuralModelObj.LengthFt, typeof(string), null,
                System.Globalization.CultureInfo.InvariantCulture)?.ToString(), out double result))
            {
                StructuralModelObj.LengthMm = result;
            }
        }

        /*
         * When click this convert button, will convert LengthMM to LengthFt immediately.
         */

        private void LengthFtConverterMethod()
        {
            StructuralModelObj.LengthFt = _mmToFtInConvert.Convert(StructuralModelObj.LengthMm, null);
        }
    }
}
