/*
 * Shows an open-file dialog and then exposes the chosen file paths.
 */
namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IOpenFileDialogService
    {
        bool? ShowDialog();

        string[] FileNames { get; }
    }
}
