// Stands in, for the tests only, for the few WPF names that the linked 007 files touch in passing
// (window state and resize mode of settings and dialogs, visibility, status brushes and colours, the
// UI dispatcher, the default collection view of the lists, the converter interface, the file and
// folder dialogs, the clipboard, the application's service provider and the DXF viewer's view
// model), so those files compile and run on net10.0 without WPF. Members the files use only. The
// dispatcher runs its work inline, as the UI thread would; the dialogs answer with what a test set
// in NextPick / NextAnswer, or as if cancelled.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Windows
{
    public enum Visibility { Visible, Hidden, Collapsed }

    public enum ResizeMode { NoResize, CanMinimize, CanResize, CanResizeWithGrip }

    public enum WindowState { Normal, Minimized, Maximized }

    public class Window { }

    public class Application
    {
        public static Application Current { get; } = new();

        public Threading.Dispatcher Dispatcher { get; } = new();

        public Window? MainWindow { get; set; } = new();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        public Task InvokeAsync(Action callback)
        {
            callback();
            return Task.CompletedTask;
        }

        public T Invoke<T>(Func<T> callback) => callback();
    }
}

namespace System.Windows.Controls
{
    public class UserControl { }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public static class Binding
    {
        public static readonly object DoNothing = new();
    }

    public static class CollectionViewSource
    {
        private static readonly ConditionalWeakTable<object, ICollectionView> Views = new();

        /// <summary>One view per collection, as WPF's default view.</summary>
        public static ICollectionView GetDefaultView(object source) =>
            Views.GetValue(source, s => new ListView((IEnumerable)s));

        private sealed class ListView(IEnumerable source) : ICollectionView
        {
            public Predicate<object>? Filter { get; set; }

            public SortDescriptionCollection SortDescriptions { get; } = [];

            public void Refresh() { }

            public IEnumerator GetEnumerator()
            {
                var items = source.Cast<object>().Where(item => Filter?.Invoke(item) ?? true);
                foreach (var sort in SortDescriptions)
                {
                    object? Key(object item) => item.GetType().GetProperty(sort.PropertyName)?.GetValue(item);
                    var ordered = items as IOrderedEnumerable<object>;
                    items = sort.Direction == ListSortDirection.Ascending
                        ? ordered?.ThenBy(Key) ?? items.OrderBy(Key)
                        : ordered?.ThenByDescending(Key) ?? items.OrderByDescending(Key);
                }
                return items.ToList().GetEnumerator();
            }
        }
    }
}

namespace System.ComponentModel
{
    public interface ICollectionView : IEnumerable
    {
        Predicate<object>? Filter { get; set; }

        SortDescriptionCollection SortDescriptions { get; }

        void Refresh();
    }

    public readonly record struct SortDescription(string PropertyName, ListSortDirection Direction);

    public class SortDescriptionCollection : Collection<SortDescription>
    {
    }
}

namespace System.Windows.Media
{
    public readonly record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new(a, r, g, b);
    }

    public static class Colors
    {
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
        public static Color Red => Color.FromArgb(255, 255, 0, 0);
        public static Color AliceBlue => Color.FromArgb(255, 240, 248, 255);
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }

        public SolidColorBrush(Color color) => Color = color;

        public Color Color { get; set; }
    }

    public static class Brushes
    {
        public static SolidColorBrush Transparent => new(Colors.Transparent);
        public static readonly SolidColorBrush DodgerBlue = new(), LightGray = new(), OrangeRed = new(), Black = new(Colors.Black);
    }

    public static class ColorConverter
    {
        /// <summary>"#RRGGBB", "#AARRGGBB" or a name of <see cref="Colors"/>; else FormatException.</summary>
        public static object ConvertFromString(string value)
        {
            if (value.StartsWith('#') && uint.TryParse(value.AsSpan(1), NumberStyles.HexNumber, null, out uint argb)
                && value.Length is 7 or 9)
            {
                if (value.Length == 7)
                    argb |= 0xFF000000;
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }

            return typeof(Colors).GetProperty(value.Trim(), Reflection.BindingFlags.Public | Reflection.BindingFlags.Static | Reflection.BindingFlags.IgnoreCase)?.GetValue(null)
                ?? throw new FormatException($"Token is not valid: {value}");
        }
    }
}

namespace Microsoft.Win32
{
    /// <summary>The files "picked" in the next open-file dialog; tests set them.</summary>
    public class OpenFileDialog
    {
        public static string[] NextPick { get; set; } = [];
        public string Title { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;
        public bool Multiselect { get; set; }
        public string[] FileNames { get; set; } = [];

        public bool? ShowDialog(System.Windows.Window? owner = null)
        {
            FileNames = NextPick;
            return FileNames.Length > 0;
        }
    }

    public class SaveFileDialog
    {
        /// <summary>The path the next dialog "saves" to; null answers as cancelled.</summary>
        public static string? NextAnswer { get; set; }

        /// <summary>The file name the last dialog was opened with (the suggested name).</summary>
        public static string? LastSuggested { get; private set; }

        public string Title { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;

        public bool? ShowDialog(System.Windows.Window? owner = null)
        {
            LastSuggested = FileName;
            if (NextAnswer is null)
                return false;
            FileName = NextAnswer;
            return true;
        }
    }

    public class OpenFolderDialog
    {
        /// <summary>The folder the next dialog "picks"; null answers as cancelled.</summary>
        public static string? NextAnswer { get; set; }

        public string Title { get; set; } = string.Empty;
        public string FolderName { get; set; } = string.Empty;

        public bool? ShowDialog(System.Windows.Window? owner = null)
        {
            if (NextAnswer is null)
                return false;
            FolderName = NextAnswer;
            return true;
        }
    }
}

namespace System.Windows.Forms
{
    public static class Clipboard
    {
        public static string Text { get; private set; } = string.Empty;

        public static void SetText(string text) => Text = text;
    }
}

// The program's WPF-bound pieces that OnlineFolderSelectionViewModel's DXF preview names: the
// application's service provider and the DXF viewer's view model (drawn on a WPF Canvas).
namespace BraleRa.Wpf
{
    public class App
    {
        public static IServiceProvider Services { get; set; } = null!;
    }
}

namespace BraleRa.Wpf.ViewModels
{
    public class DxfViewModel
    {
        public void Initialize(IEnumerable<BraleRa.Wpf.Model.FileModel> files, BraleRa.Wpf.Model.FileModel? defaultFile = null) { }
    }
}

// Named by a using of ViewModels/BomEditor/StructuralViewModel.cs (the views are not compiled here).
namespace BraleRa.Wpf.Views.BomEditor
{
}
