/*
 * Holds one sheeting row, with metric weight and length beside imperial unit weight and length
 * kept as text. Unlike plates and trim, it has no drawing field. All setters go through the shared
 * SetProperty, so a change notifies bindings and refreshes that property's validation entry.
 */
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class SheetingModel : BaseModel
    {
        private string _mark;
        private double _quantity;
        private string _part;
        private string _description;
        private string _color;
        private bool _isChecked;
        /// <summary>
        /// Nullable so a row can carry no weight at all, while Length is a plain double that reads
        /// 0 until set.
        /// </summary>
        private double? _weight;
        private double _length;
        /// <summary>
        /// Unit weight and feet are free text that start empty, and no parsing or unit conversion
        /// happens in this class. Setting Length to 1500 leaves LengthFt as it was.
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

        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        [Display(Name = "Weight (kg)")]
        public double? Weight { get => _weight; set => SetProperty(ref _weight, value); }

        [Display(Name = "Length (mm)")]
        public double Length { get => _length; set => SetProperty(ref _length, value); }
    }
}
