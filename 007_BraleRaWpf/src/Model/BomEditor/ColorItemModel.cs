/*
 * Pairs a color name with the SolidColorBrush that paints it, both bindable through SetProperty.
 */
using BraleRa.Wpf.Infrastructure.Base;

namespace BraleRa.Wpf.Model.BomEditor
{
    public class ColorItemModel : BaseModel
    {
        #region Public properties

        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value, nameof(Name));
            }
        }

        public System.Windows.Media.SolidColorBrush Brush
        {
            get { return _brush; }
            set
            {
                SetProperty(ref _brush, value, nameof(Brush));
            }
        }

        #endregion


        #region Variables

        private string _name = string.Empty;
        /// <summary>
        /// Starts as a new brush rather than null, so a binding always has a brush to read; Name
        /// starts empty.
        /// </summary>
        private System.Windows.Media.SolidColorBrush _brush = new();
        #endregion
    }
}
