using System.Windows.Controls;

namespace BraleRa.Wpf.Services.PrismDialogService;

/// <summary>
/// Represents a confirmation dialog's parameters for setting the content and behaviour of a reusable UserControl confirmation dialog.
/// </summary>
public class ConfirmDialogParameters
{
    public ConfirmDialogParameters(string title, string message, IList<DialogButtonOption> buttons = null, double? width = null, double? height = null)
    {
        Title = title;
        Message = message;
        Buttons = buttons;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Gets or sets the title of the dialog box.
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// Gets or sets the message text to be displayed in the dialog.
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// Gets or sets the height of the dialog.
    /// </summary>
    public double? Height { get; set; }
    /// <summary>
    /// Gets or sets the width of the dialog.
    /// </summary>
    public double? Width { get; set; }
    /// <summary>
    /// Gets or sets the buttons to be contained in the dialog.
    /// </summary>
    public IList<DialogButtonOption> Buttons { get; set; }
}
