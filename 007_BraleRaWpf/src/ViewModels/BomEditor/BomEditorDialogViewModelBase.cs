/*
 * Gives BOM editor dialogs a colour list and a selected colour to bind to. GetColors replaces the
 * list with the finishes allowed for a tab name and vendor type. Each finish gets a brush from a
 * built-in hex table, or failing that from WPF's colour parsing. LoadColors instead appends every
 * named WPF colour. SelectColor matches names exactly, so it needs one of these to have filled the
 * list first, or it makes an entry of its own.
 */
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.ViewModels.Bases;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace BraleRa.Wpf.ViewModels.BomEditor;
public class BomEditorDialogViewModelBase : DialogViewModelBase
{
  protected override string DefaultTitle => string.Empty;
  private ObservableCollection<ColorItemModel> _colorItems = new();
  /// <summary>
  /// Starts as an empty model rather than null.
  /// </summary>
  private ColorItemModel _selectedColorItem = new();

  #region Property

  public ObservableCollection<ColorItemModel> ColorItems
  {
    get { return _colorItems; }
    set { SetProperty(ref _colorItems, value); }
  }

  public ColorItemModel SelectedColorItem
  {
    get { return _selectedColorItem; }
    set { SetProperty(ref _selectedColorItem, value); }
  }
  #endregion

  #region Methods - public

  /// <summary>
  /// Reads each public static Color property of System.Windows.Media.Colors and appends it without
  /// clearing the list, so calling it twice lists every colour twice. The regex puts a space before
  /// each capital that follows a letter or digit, for example "AliceBlue" becomes "Alice Blue".
  /// </summary>
  public void LoadColors()
  {
    // Use reflection to get all color names
    var colorProperties = typeof(Colors).GetProperties();
    foreach (var prop in colorProperties)
    {
      var value = prop.GetValue(null);
      if (value is Color color)
      {
        ColorItems.Add(new ColorItemModel
        {
          Name = System.Text.RegularExpressions.Regex.Replace(prop.Name, @"(\B[A-Z])", " $1"),
          Brush = new SolidColorBrush(color)
        });
      }
    }
  }

  /// <summary>
  /// Selects the list entry of this colour name, or an entry of its own for a name not in the list.
  /// </summary>
  protected void SelectColor(string color)
  {
    SelectedColorItem = ColorItems.FirstOrDefault(item => item.Name == color) ?? new ColorItemModel { Name = color };
  }

  /// <summary>
  /// Always starts a fresh list, and tab names are matched ignoring case. The four structural tab
  /// names get three finishes whatever the vendor. The bolts, trim and sheeting tab names get 19
  /// domestic or 6 import colours. Any other name leaves the list empty. Example: ("SheetingModel",
  /// false) gives Galvalume, Polar, Light Stone, Ash Grey, Charcoal and Brown.
  /// </summary>
  public void GetColors(string tabName, bool isDomestic)
  {
    ColorItems = new ObservableCollection<ColorItemModel>();
    List<string> colors = new List<string>();
    if (tabName.Equals("Frames", StringComparison.InvariantCultureIgnoreCase)
    || tabName.Equals("PlatesModel", StringComparison.InvariantCultureIgnoreCase)
    || tabName.Equals("ColdFormAnglesModel", StringComparison.InvariantCultureIgnoreCase)
    || tabName.Equals("SecondaryModel", StringComparison.InvariantCultureIgnoreCase))
      colors =
       ["Red Oxide", "Grey", "Galvanized"];
    else if (isDomestic)
    {
      if ((tabName.Equals("BoltsFastenersModel", StringComparison.InvariantCultureIgnoreCase)
       ||
       (tabName.Equals("TrimModel", StringComparison.InvariantCultureIgnoreCase))
       ||
       (tabName.Equals("SheetingModel", StringComparison.InvariantCultureIgnoreCase))))
        colors =
       ["Galvalume","Black","Charcoal","Desert","Gray",
              "Polar","Brilliant", "Fern", "Hunter", "Colony",
              "Crimson", "Rustic","Burgundy","Gallery","Hawaiian",
              "Burnished Slate","Brown", "Tan", "Light Stone"];


    }
    else if (!isDomestic)
    {
      if ((tabName.Equals("BoltsFastenersModel", StringComparison.InvariantCultureIgnoreCase)
              ||
      (tabName.Equals("TrimModel", StringComparison.InvariantCultureIgnoreCase))
      ||
      (tabName.Equals("SheetingModel", StringComparison.InvariantCultureIgnoreCase))))
        colors = ["Galvalume","Polar","Light Stone", "Ash Grey","Charcoal","Brown"];
    }

    // Each finish gets a display brush looked up by its name.
    foreach (var colorName in colors)
    {
      ColorItems.Add(new ColorItemModel
      {
        Name = colorName,
        Brush = GetBrushFromName(colorName)
      });
    }
  }

  /// <summary>
  /// Looks the name up in a case-insensitive table of hex values first, so "Grey", "Gray" and
  /// "gray" all resolve. Other names go to ColorConverter, which accepts WPF colour names and hex
  /// strings. Anything it cannot parse yields a transparent brush instead of an exception. The
  /// table is rebuilt on each call.
  /// </summary>
  private SolidColorBrush GetBrushFromName(string name)
  {
    // Try the known finish colors
    if (new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
          {
   { "Red Oxide", "#6E1C0E" },
              { "Grey", "#808080" },
              { "Gray", "#808080" },
              { "Galvanized", "#B8B8B8" },
              { "Galvalume", "#C0C0C0" },
              { "Black", "#000000" },
              { "Charcoal", "#36454F" },
              { "Desert", "#EDC9AF" },
              { "Polar", "#E1EFFF" },
              { "Brilliant", "#4F86F7" },
              { "Fern", "#4F7942" },
              { "Hunter", "#355E3B" },
              { "Colony", "#B2BEB5" },
              { "Crimson", "#DC143C" },
              { "Rustic", "#8B4000" },
              { "Burgundy", "#800020" },
              { "Gallery", "#DCDCDC" },
              { "Hawaiian", "#007BA7" },
              { "Burnished Slate", "#5A4B41" },
              { "Brown", "#8B4513" },
              { "Tan", "#D2B48C" },
              { "Light Stone", "#E6D8AD" },
              { "Ash Grey", "#B2BEB5" }

          }.TryGetValue(name, out var hexValue))
    {
      return new SolidColorBrush((Color)ColorConverter.ConvertFromString(hexValue));
    }

    // Otherwise let the converter parse the name or hex string (e.g. "#FF0000")
    try
    {
      return new SolidColorBrush((Color)ColorConverter.ConvertFromString(name));
    }
    catch
    {
      // fallback if parsing fails
      return Brushes.Transparent;
    }
  }
  #endregion
}
