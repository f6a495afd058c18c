/*
 * Provides a reusable grid control that takes any list of items through one bindable property, so
 * each screen can supply its own list while construction only loads the markup.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.BomEditor;

/// <summary>
/// Interaction logic for BomEditorDataGrid.xaml
/// </summary>
public partial class BomEditorDataGrid : UserControl
{
    /// <summary>
    /// Registered with a null default, so the property holds no list until a caller sets or binds
    /// one.
    /// </summary>
    public static readonly DependencyProperty ItemListProperty =
        DependencyProperty.Register(nameof(ItemList), typeof(IEnumerable), typeof(BomEditorDataGrid), new PropertyMetadata(null));

    public BomEditorDataGrid() => InitializeComponent();

    /// <summary>
    /// Keep these accessors bare, because WPF bindings and XAML write through the dependency
    /// property directly and never call this wrapper.
    /// </summary>
    public IEnumerable ItemList
    {
        get => (IEnumerable)GetValue(ItemListProperty);
        set => SetValue(ItemListProperty, value);
    }
}
