/*
 * Holds one sealant or closure row: mark, part, description, colour, vendor, quantity, and a
 * length in millimetres with a feet value kept as text. Unlike the other row types it has no
 * weight or drawing field. Each setter goes through the shared SetProperty, which raises change
 * notice and re-validates only when the value differs.
 */
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class SealantsClosuresModel : BaseModel
    {
        private string _mark;
        private double _quantity;
        private string _part;
        private string _description;
        private string _color;
        private bool _isChecked;
        /// <summary>
        /// Length starts at 0 while the feet text starts empty, so a new row shows 0 mm beside a
        /// blank feet cell, and neither value is derived from the other.
        /// </summary>
        private double _length;
        private string _lengthFt = string.Empty;
        private string _vendor = string.Empty;

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get => _vendor;
            set => SetProperty(ref _vendor, value);
        }

        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        [Display(Name = "Length (mm)")]
        public double Length { get => _length; set => SetProperty(ref _length, value); }

        [Display(Name = "Length (Ft)")]
        public string LengthFt { get => _lengthFt; set => SetProperty(ref _lengthFt, value); }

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
    }
}
