/*
 * Holds one frames and components row of a bill of materials as a bindable model. Each setter
 * stores through BaseModel's SetProperty with its own name, so bindings hear every real change.
 * The thickness is labelled in inches while the length is in millimetres. The kilogram weight is
 * named WeightKg here rather than Weight.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System.ComponentModel.DataAnnotations;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class FramesComponentsModel : BaseModel
    {
        #region Public properties

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                SetProperty(ref _vendor, value, nameof(Vendor));
            }
        }

        [Display(Name = "Description")]
        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value, nameof(Description));
            }
        }

        /// <summary>
        /// A plain double; its unit appears only in the label, and nothing converts it.
        /// </summary>
        [Display(Name = "Thickness (in)")]
        public double Thickness
        {
            get { return _thickness; }
            set
            {
                SetProperty(ref _thickness, value, nameof(Thickness));
            }
        }

        [Display(Name = "Mark")]
        public string Mark
        {
            get { return _mark; }
            set
            {
                SetProperty(ref _mark, value, nameof(Mark));
            }
        }

        [Display(Name = "Quantity")]
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                SetProperty(ref _quantity, value, nameof(Quantity));
            }
        }

        [Display(Name = "Part")]
        public string Part
        {
            get { return _part; }
            set
            {
                SetProperty(ref _part, value, nameof(Part));
            }
        }

        /// <summary>
        /// Unlike the other row models, this string and LengthFt have no initializer and start
        /// null, so readers should allow null.
        /// </summary>
        [Display(Name = "Unit Weight (lb)")]
        public string UnitWeightLb
        {
            get { return _unitWeightLb; }
            set
            {
                SetProperty(ref _unitWeightLb, value, nameof(UnitWeightLb));
            }
        }

        /// <summary>
        /// Nullable, so a part can lack a weight while Length and Thickness start at zero.
        /// </summary>
        [Display(Name = "Weight (kg)")]
        public double? WeightKg
        {
            get { return _weightKg; }
            set
            {
                SetProperty(ref _weightKg, value, nameof(WeightKg));
            }
        }

        [Display(Name = "Length (mm)")]
        public double Length
        {
            get { return _length; }
            set
            {
                SetProperty(ref _length, value, nameof(Length));
            }
        }

        [Display(Name = "Length (Ft)")]
        public string LengthFt
        {
            get { return _lengthFt; }
            set
            {
                SetProperty(ref _lengthFt, value, nameof(LengthFt));
            }
        }

        /// <summary>
        /// Has no Display attribute and starts false.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetProperty(ref _isChecked, value, nameof(IsChecked));
            }
        }

        #endregion



        #region variables

        /// <summary>
        /// Only Vendor starts with a value, the empty string; every other reference field starts
        /// null.
        /// </summary>
        private string _mark;
        private double _quantity;
        private string _part;
        private double _thickness;
        private string _description;
        private string _unitWeightLb;
        private double? _weightKg;
        private double _length;
        private string _lengthFt;
        private string _vendor = string.Empty;
        private bool _isChecked;
        #endregion
    }
}
