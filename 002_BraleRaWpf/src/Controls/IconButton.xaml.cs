/*
 * Icon button control whose icon kind and label text are dependency properties, so its XAML and
 * its callers can bind them. The wrappers below only read and write those registered values.
 */
using System.Windows;
using System.Windows.Controls;
using Material.Icons;

namespace BraleRa.Wpf.Controls;

public partial class IconButton
{
    /// <summary>
    /// It is registered without metadata, so Kind starts at the enum's default value and Text
    /// starts at null.
    /// </summary>
    public static readonly DependencyProperty KindProperty =
        DependencyProperty.Register(nameof(Kind), typeof(MaterialIconKind), typeof(IconButton));

    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(IconButton));

    public IconButton() { InitializeComponent(); }

    public MaterialIconKind Kind
    {
        get => (MaterialIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }
}
