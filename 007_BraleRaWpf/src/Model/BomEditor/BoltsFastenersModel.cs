/*
 * Holds one bolts and fasteners row of a bill of materials as a bindable model. Each property
 * stores through BaseModel's SetProperty, which raises a change notification for the named
 * property. Each Display attribute gives the label for its value, and IsChecked has none. Metric
 * values are numbers while the pound and foot figures are strings, and nothing in this class
 * converts between the two.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System.ComponentModel.DataAnnotations;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class BoltsFastenersModel : BaseModel
    {

        #region Public properties

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                // Passing nameof keeps the notified name tied to the property if it is renamed.
                SetProperty(ref _vendor, value, nameof(Vendor));
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetProperty(ref _isChecked, value, nameof(IsChecked));
            }
        }

        /// <summary>
        /// Nullable, so a row can have no known weight, unlike Length and Quantity, which start at
        /// zero.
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

        /// <summary>
        /// Stored as text, not a number, so it holds whatever format it is given and is never
        /// derived from Weight here.
        /// </summary>
        [Display(Name = "Weight (lb)")]
        public string UnitWeightLb
        {
            get { return _unitWeightLb; }
            set
            {
                SetProperty(ref _unitWeightLb, value, nameof(UnitWeightLb));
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

        [Display(Name = "Length (ft)")]
        public string LengthFt
        {
            get { return _lengthFt; }
            set
            {
                SetProperty(ref _lengthFt, value, nameof(LengthFt));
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
        /// Vendor and the imperial strings start empty, while Part, Color and Description stay null
        /// until set, so readers should allow null.
        /// </summary>
        private string _vendor = string.Empty;
        private double _quantity;
        private string _part;
        private string _color;
        private string _description;
        private bool _isChecked;
        private double? _weight;
        private string _unitWeightLb = string.Empty;
        private double _length;
        private string _lengthFt = string.Empty;

        #endregion

    }
}
