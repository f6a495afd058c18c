/*
 * Holds one trim row of the bill of materials: identifying text (mark, part, description, colour,
 * drawing, vendor), a quantity, metric weight and length, and imperial unit weight and length kept
 * as text. Each setter goes through the shared SetProperty. An unchanged value raises nothing,
 * while a changed one notifies bindings and then re-validates that property.
 */
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class TrimModel : BaseModel
    {
        private string _mark;
        private double _quantity;
        private string _part;
        private string _description;
        private string _color;
        private string _drawing;
        /// <summary>
        /// Null means no weight has been entered, while Length defaults to 0.
        /// </summary>
        private double? _weight;
        private double _length;
        private bool _isChecked;
        /// <summary>
        /// These three start empty while the other text fields start null, so code reading Mark or
        /// Drawing on a new row must allow for null.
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

        /// <summary>
        /// Row selection flag with no Display label. Setting it still runs validation, which finds
        /// no rule and clears any entry.
        /// </summary>
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        [Display(Name = "Weight (kg)")]
        public double? Weight { get => _weight; set => SetProperty(ref _weight, value); }

        [Display(Name = "Length (mm)")]
        public double Length { get => _length; set => SetProperty(ref _length, value); }
    }
}
