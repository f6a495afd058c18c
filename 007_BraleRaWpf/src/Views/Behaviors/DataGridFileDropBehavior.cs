/*
 * Lets a view attach an ICommand to a DataGrid so that files dragged onto it are handed to the
 * command as a string array of paths. Setting the attached property to a command turns on
 * AllowDrop and hooks the preview (tunnelling) drag events. Setting it to null turns dropping off
 * and unhooks them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraleRa.Wpf.Views.Behaviors;

public static class DataGridFileDropBehavior
{
    public static readonly DependencyProperty FileDropCommandProperty =
        DependencyProperty.RegisterAttached("FileDropCommand", typeof(ICommand), typeof(DataGridFileDropBehavior),
            new PropertyMetadata(null, OnFileDropCommandChanged));

    public static ICommand GetFileDropCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(FileDropCommandProperty);
    }

    public static void SetFileDropCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(FileDropCommandProperty, value);
    }

    private static void OnFileDropCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Non-DataGrid targets can hold the property, but it has no effect on them.
        if (d is DataGrid grid)
        {
            grid.AllowDrop = e.NewValue != null;

            if (e.NewValue != null)
            {
                grid.PreviewDragOver += OnPreviewDragOver;
                grid.PreviewDrop += OnPreviewDrop;
            }
            else
            {
                grid.PreviewDragOver -= OnPreviewDragOver;
                grid.PreviewDrop -= OnPreviewDrop;
            }
        }
    }

    private static void OnPreviewDragOver(object sender, DragEventArgs e)
    {
        // Only file data shows the copy effect. Marking the event handled keeps the grid's own
        // drag handling from changing that effect.
        e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop)
            ? DragDropEffects.Copy
            : DragDropEffects.None;

        e.Handled = true;
    }

    private static void OnPreviewDrop(object sender, DragEventArgs e)
    {
        if (sender is DataGrid grid)
        {
            var command = GetFileDropCommand(grid);

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop)!;

                // The command runs only when CanExecute accepts the dropped paths. The event is
                // marked handled either way, including for non-file data.
                if (command?.CanExecute(files) == true)
                {
                    command.Execute(files);
                }
            }

            e.Handled = true;
        }
    }
}
