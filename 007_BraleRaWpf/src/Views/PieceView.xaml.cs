/*
 * Code-behind for the piece view; AddPieceOnLoaded fills the colour combo box with one item per
 * named colour in Colors, each showing its name on that colour.
 */
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BraleRa.Wpf.Views;

/// <summary>
/// Interaction logic for PieceView.xaml
/// </summary>
public partial class PieceView: UserControl
{
    public PieceView()
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }
    }
    
    private void AddPieceOnLoaded(object sender, RoutedEventArgs e)
    {
        foreach (PropertyInfo propInfo in typeof(Colors).GetProperties())
        {
            // Colors exposes static properties, so no instance is passed when reading each value.
            Color colorValue = (Color)propInfo.GetValue(null, null);
            ComboBoxItem item = new ();
            // A space goes before each capital not at a word start, so "AliceBlue" shows as "Alice
            // Blue".
            string name = Regex.Replace(propInfo.Name, @"(\B[A-Z])", " $1"); //add space before capitals
            item.Content = name;
            item.Background = new SolidColorBrush(colorValue);
            PieceColorComboBox.Items.Add(item);
        }
    }
}
