/*
 * UserControl base for the pages, templated by the PageTemplate resource; FindResource throws when
 * that key is missing.
 */
using System.Windows.Controls;

namespace BraleRa.Wpf.Views;

public class Page : UserControl
{
    public Page()
    {
        Template = FindResource("PageTemplate") as ControlTemplate;
    }
}
