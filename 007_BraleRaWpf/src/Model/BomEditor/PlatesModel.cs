/*
 * Holds one plate row of the bill of materials as bindable properties, with metric weight and
 * length beside imperial unit weight and length kept as text. Every setter goes through the shared
 * SetProperty, so a changed value raises PropertyChanged and then re-runs validation for that
 * property. Setting a value equal to the current one does neither.
 */
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class PlatesModel : BaseModel
    {
        private string _mark;
        private double _quantity;
        private string _part;
        private string _description;
        private string _color;
        private string _drawing;
        /// <summary>
        /// Null means no weight has been entered, while Length, a plain double, reads 0 until set.
        /// </summary>
        private double? _weight;
        private double _length;
        private bool _isChecked;
        /// <summary>
        /// These three start as empty text so bound cells show blank, but Mark, Part, Description,
        /// Color and Drawing start null.
        /// </summary>
        private string _unitWeightLb = string.Empty;
        private string _lengthFt = string.Empty;
        private string _vendor = string.Empty;

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get => _vendor;
            set => SetProperty(ref _vendor, value);
        }

        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        /// <summary>
        /// Display only gives a label and is not a ValidationAttribute, so validation finds no rule
        /// and each set clears this property's error entry.
        /// </summary>
        [Display(Name = "Weight (kg)")]
        public double? Weight { get => _weight; set => SetProperty(ref _weight, value); }

        [Display(Name = "Length (mm)")]
        public double Length { get => _length; set => SetProperty(ref _length, value); }

        [Display(Name = "Drawing")]
        public string Drawing { get => _drawing; set => SetProperty(ref _drawing, value); }

        [Display(Name = "Color")]
        public string Color { get => _color; set => SetProperty(ref _color, value); }

        [Display(Name = "Description")]
        public string Description { get => _description; set => SetProperty(ref _description, value); }

        [Display(Name = "Mark")]
        public string Mark { get => _mark; set => SetProperty(ref _mark, value); }

        [Display(Name = "Quantity")]
        public double Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }

        [Display(Name = "Part")]
        public string Part { get => _part; set => SetProperty(ref _part, value); }

        [Display(Name = "UnitWeight (Lb)")]
        public string UnitWeightLb { get => _unitWeightLb; set => SetProperty(ref _unitWeightLb, value); }

        [Display(Name = "Length (Ft)")]
        public string LengthFt { get => _lengthFt; set => SetProperty(ref _lengthFt, value); }
    }
}
