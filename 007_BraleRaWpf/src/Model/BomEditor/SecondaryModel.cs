/*
 * Holds one secondary-framing row. Unlike the other row types, its Weight is labelled in pounds
 * and its Length in inches, and it adds a Punch list of numbers. Its unit-weight and feet text
 * fields start null rather than empty. Setters go through the shared SetProperty, so only real
 * changes notify and re-validate.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class SecondaryModel : BaseModel
    {
        private string _mark;
        private double _quantity;
        private string _part;
        private string _unitWeightLb;
        private string _lengthFt;
        private string _description;
        private string _color;
        private string _drawing;
        /// <summary>
        /// Punch must be replaced rather than edited in place to be noticed. SetProperty compares
        /// list references, so adding to the existing list raises no change notice and runs no
        /// validation. Clone also hands the same list to the copy.
        /// </summary>
        private List<double> _punch;
        private bool _isChecked;
        /// <summary>
        /// Null means no weight has been entered, while Length reads 0 until set.
        /// </summary>
        private double? _weight;
        private double _length;
        private string _vendor = string.Empty;

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get => _vendor;
            set => SetProperty(ref _vendor, value);
        }

        [Display(Name = "Punch")]
        public List<double> Punch { get => _punch; set => SetProperty(ref _punch, value); }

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

        [Display(Name = "Unit Weight (lb)")]
        public string UnitWeightLb { get => _unitWeightLb; set => SetProperty(ref _unitWeightLb, value); }

        [Display(Name = "Length (ft)")]
        public string LengthFt { get => _lengthFt; set => SetProperty(ref _lengthFt, value); }

        /// <summary>
        /// Row selection flag with no Display label, unlike the data columns around it.
        /// </summary>
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        [Display(Name = "Weight (lb)")]
        public double? Weight { get => _weight; set => SetProperty(ref _weight, value); }

        [Display(Name = "Length (in)")]
        public double Length { get => _length; set => SetProperty(ref _length, value); }
    }
}
