/*
 * Holds one structural-member row. It names its metric fields by unit, LengthMm and UnitWeightKg,
 * where the other row types use Length and Weight. Every text field starts as an empty string, so
 * no bound text reads null on a new row. Setters go through the shared SetProperty, which notifies
 * and re-validates only on a real change.
 */
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class StructuralModel : BaseModel
    {
        private bool _isChecked;
        private double _lengthMm;
        private double _quantity;
        /// <summary>
        /// Nullable but starts at 0, so a new row shows zero unit weight; it becomes empty only
        /// when null is assigned explicitly.
        /// </summary>
        private double? _unitWeightKg = 0;
        /// <summary>
        /// The imperial unit weight and length are plain text and are never derived from the metric
        /// values here. Updating LengthMm to 6000 leaves LengthFt unchanged.
        /// </summary>
        private string _lengthFt = string.Empty;
        private string _unitWeightLb = string.Empty;
        private string _color = string.Empty;
        private string _drawing = string.Empty;
        private string _part = string.Empty;
        private string _description = string.Empty;
        private string _mark = string.Empty;
        private string _vendor = string.Empty;

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get => _vendor;
            set => SetProperty(ref _vendor, value);
        }

        [Display(Name = "Quantity")]
        public double Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }

        [Display(Name = "Length (mm)")]
        public double LengthMm { get => _lengthMm; set => SetProperty(ref _lengthMm, value); }

        [Display(Name = "Mark")]
        public string Mark { get => _mark; set => SetProperty(ref _mark, value); }

        [Display(Name = "Description")]
        public string Description { get => _description; set => SetProperty(ref _description, value); }

        [Display(Name = "Part")]
        public string Part { get => _part; set => SetProperty(ref _part, value); }

        [Display(Name = "Drawing")]
        public string Drawing { get => _drawing; set => SetProperty(ref _drawing, value); }

        [Display(Name = "UnitWeight (kg)")]
        public double? UnitWeightKg { get => _unitWeightKg; set => SetProperty(ref _unitWeightKg, value); }

        [Display(Name = "Color")]
        public string Color { get => _color; set => SetProperty(ref _color, value); }

        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        [Display(Name = "UnitWeight (lb)")]
        public string UnitWeightLb { get => _unitWeightLb; set => SetProperty(ref _unitWeightLb, value); }

        [Display(Name = "Length (ft)")]
        public string LengthFt { get => _lengthFt; set => SetProperty(ref _lengthFt, value); }
    }
}
