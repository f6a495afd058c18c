using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Controls;

public class Page : UserControl
{
    /// <summary>
    /// Reference to the page template to be able to bind to it easily in inheriting classes
    /// </summary>
    public Page()
    {
        Template = FindResource("PageTemplate") as ControlTemplate;
    }
}
