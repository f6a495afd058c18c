/*
 * Holds one cable row of a bill of materials as a bindable model, storing each value through
 * BaseModel's SetProperty so bindings see every real change. Besides the overall length and weight
 * it keeps a cut length. Each of these is given once as a metric number and once as imperial text.
 * Display attributes supply the labels, and IsChecked has none.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System.ComponentModel.DataAnnotations;
 
namespace BraleRa.Wpf.Model.BomEditor
{
    public class CablesModel : BaseModel
    {
        #region Public properties

        [Display(Name = "Vendor")]
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                // nameof ties the notified name to the property, so a rename keeps notifications
                // correct.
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
        /// Nullable, so a cable can lack a weight while the millimetre values default to zero.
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
        /// Pounds as text, kept apart from the kilogram Weight above.
        /// </summary>
        [Display(Name = "Weight (Lb)")]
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

        [Display(Name = "Quantity")]
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                SetProperty(ref _quantity, value, nameof(Quantity));
            }
        }

        /// <summary>
        /// Stored apart from Length; nothing here keeps the two lengths, or the two cut length
        /// units, in step.
        /// </summary>
        [Display(Name = "Cut Length (mm)")]
        public double CutLengthMm
        {
            get { return _cutLengthMm; }
            set
            {
                SetProperty(ref _cutLengthMm, value, nameof(CutLengthMm));
            }
        }

        /// <summary>
        /// Text like the other imperial values, so it starts empty rather than null and is never
        /// computed from CutLengthMm.
        /// </summary>
        [Display(Name = "Cut Length (Ft)")]
        public string CutLengthFt
        {
            get { return _cutLengthFt; }
            set
            {
                SetProperty(ref _cutLengthFt, value, nameof(CutLengthFt));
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

        [Display(Name = "Description")]
        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value, nameof(Description));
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
        /// The imperial strings and Vendor start empty, Mark, Description and Part start null, and
        /// IsChecked starts false.
        /// </summary>
        private string _cutLengthFt = string.Empty;
        private string _unitWeightLb = string.Empty;
        private string _lengthFt = string.Empty;
        private string _vendor = string.Empty;
        private double _quantity;
        private double _cutLengthMm;
        private string _mark;
        private string _description;
        private string _part;
        private bool _isChecked;
        private double? _weight;
        private double _length;
        #endregion
    }
}
