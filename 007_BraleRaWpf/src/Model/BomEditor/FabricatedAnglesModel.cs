/*
 * Holds one fabricated angle row of a bill of materials as a bindable model. Each setter stores
 * through BaseModel's SetProperty with its own name, which raises a notification only when the
 * value changes. Besides vendor, weight, length, quantity and part it keeps a finished size and a
 * thickness in millimetres, plus a Mark. Pound and foot values are kept as text beside the numeric
 * metric ones, and this class never converts between them.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System.ComponentModel.DataAnnotations;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class FabricatedAnglesModel : BaseModel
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
        /// No Display attribute, unlike the data properties.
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
        /// Nullable, so an unknown weight stays null instead of showing zero.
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

        [Display(Name = "Unit Weight (lb)")]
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
        /// Finished size and thickness are plain millimetre numbers that start at zero; nothing
        /// here checks them against each other.
        /// </summary>
        [Display(Name = "Finished Size (mm)")]
        public double FinishedSizeMm
        {
            get { return _finishedSizeMm; }
            set
            {
                SetProperty(ref _finishedSizeMm, value, nameof(FinishedSizeMm));
            }
        }

        [Display(Name = "Thickness (mm)")]
        public double ThicknessMm
        {
            get { return _thicknessMm; }
            set
            {
                SetProperty(ref _thicknessMm, value, nameof(ThicknessMm));
            }
        }

        /// <summary>
        /// Kept separate from Part below, and starts null until assigned.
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

        #endregion


        #region Variables

        /// <summary>
        /// Vendor and the imperial strings start empty, Mark and Part start null, and IsChecked
        /// starts false.
        /// </summary>
        private string _unitWeightLb = string.Empty;
        private string _lengthFt = string.Empty;
        private string _vendor = string.Empty;
        private string _mark;
        private double _quantity;
        private string _part;
        private double _finishedSizeMm;
        private double _thicknessMm;
        private bool _isChecked;
        private double? _weight;
        private double _length;
        #endregion
    }
}
