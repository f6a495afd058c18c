/*
 * Holds one cold-formed angle row of a bill of materials as a bindable model. Every setter goes
 * through BaseModel's SetProperty with the property name, so a binding hears each real change.
 * Besides the common vendor, weight, length, quantity, part, color and description it records a
 * Mark and a Drawing reference. Metric values are numbers and imperial values are strings, with no
 * conversion between them in this class.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System.ComponentModel.DataAnnotations;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class ColdFormAnglesModel : BaseModel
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

        /// <summary>
        /// Has no Display attribute, so unlike the data properties it carries no label.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetProperty(ref _isChecked, value, nameof(IsChecked));
            }
        }

        /// <summary>
        /// Nullable, so an angle can have no weight yet, while Length and Quantity start at zero
        /// instead.
        /// </summary>
        [Display(Name = "Weight (kg)")]
        public double? Weight
        {
            get { return _weight; }
            set
            {
                SetProperty(ref _weight, value, nameof(Weight));
            }
        }
        [Display(Name = "Weight (lb)")]
        public string UnitWeightLb
        {
            get { return _unitWeightLb; }
            set
            {
                SetProperty(ref _unitWeightLb, value, nameof(UnitWeightLb));
            }
        }

        /// <summary>
        /// Millimetres as a number; LengthFt below holds the feet value as separate text.
        /// </summary>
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
        /// Mark and Drawing stay null until assigned, unlike Vendor and the imperial strings, which
        /// start empty.
        /// </summary>
        [Display(Name = "Mark")]
        public string Mark
        {
            get { return _mark; }
            set
            {
                SetProperty(ref _mark, value, nameof(Mark));
            }
        }

        [Display(Name = "Drawing")]
        public string Drawing
        {
            get { return _drawing; }
            set
            {
                SetProperty(ref _drawing, value, nameof(Drawing));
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

        [Display(Name = "Color")]
        public string Color
        {
            get { return _color; }
            set
            {
                SetProperty(ref _color, value, nameof(Color));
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

        #endregion

        #region Variables

        /// <summary>
        /// IsChecked starts false, so a new row is unchecked until set.
        /// </summary>
        private string _unitWeightLb = string.Empty;
        private string _lengthFt = string.Empty;
        private string _mark;
        private string _drawing;
        private string _vendor = string.Empty;
        private double _quantity;
        private string _part;
        private string _color;
        private string _description;
        private bool _isChecked;
        private double? _weight;
        private double _length;
        #endregion

    }
}
