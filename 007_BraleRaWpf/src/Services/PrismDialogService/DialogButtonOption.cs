using Prism.Dialogs;

namespace BraleRa.Wpf.Services.PrismDialogService;

/// <summary>
/// Represents a button option for dialogs that can display confirmation buttons.
/// Provides button text and result value for dialog interaction handling.
/// </summary>
public class DialogButtonOption
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DialogButtonOption"/> class.
    /// </summary>
    /// <param name="text">The text to be displayed on the button.</param>
    /// <param name="buttonResult">The result value returned when this button is clicked.</param>
    public DialogButtonOption(string text, ButtonResult buttonResult)
    {
        // Stored unchanged; the dialog reports Result back when this button is clicked.
        Text = text;
        Result = buttonResult;
    }

    /// <summary>
    /// Gets or sets the text to be displayed on the button.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Gets or sets the result value returned when this button is clicked.
    /// </summary>
    public ButtonResult Result { get; set; }
}
