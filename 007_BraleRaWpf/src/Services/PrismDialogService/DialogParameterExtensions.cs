using Prism.Dialogs;

namespace BraleRa.Wpf.Services.PrismDialogService;

/// <summary>
/// Provides extension methods to enhance <see cref="ConfirmDialogParameters"/> for seamless integration with Prism's dialog system.
/// This class simplifies the conversion of confirmation dialog parameters into a format that can be utilized by Prism's <see cref="IDialogService"/>, facilitating the creation of standardized confirmation dialogs.
/// </summary>
public static class DialogParameterExtensions
{
    /// <summary>
    /// Converts the specified confirmation dialog parameters (without a dialog title) into dialog parameters suitable for Prism dialogs.
    /// This method allows for the customization of dialog size constraints and sets confirmation message and buttons.
    /// </summary>
    /// <param name="confirmParams">The confirmation dialog parameters to convert.</param>
    /// <returns>
    /// A <see cref="DialogParameters"/> instance containing the configurations derived from the provided confirmation dialog parameters.
    /// </returns>
    public static DialogParameters ToDialogParameters(this ConfirmDialogParameters confirmParams)
    {
        // Unlike ToDialogParametersWithTitle, Title is not passed, so the view shows its own
        // default title.
        DialogParameters dialogParams = new()
        {
            { "ConfirmDialogMessage", confirmParams.Message },
            { "ConfirmDialogButtons", confirmParams.Buttons }
        };

        // Height and Width are passed as minimum sizes, and only when set, so the view keeps its
        // own defaults otherwise.
        if (confirmParams.Height.HasValue)
        {
            dialogParams.Add("MinDialogHeight", confirmParams.Height);
        }

        if (confirmParams.Width.HasValue)
        {
            dialogParams.Add("MinDialogWidth", confirmParams.Width);
        }
        
        return dialogParams; 
    }

    /// <summary>
    /// Converts the specified confirmation dialog parameters (with a title) into dialog parameters suitable for Prism dialogs.
    /// This method allows for the customization of dialog size constraints and sets confirmation message and buttons.
    /// </summary>
    /// <param name="confirmParams">The confirmation dialog parameters to convert.</param>
    /// <returns>
    /// A <see cref="DialogParameters"/> instance containing the configurations derived from the provided confirmation dialog parameters.
    /// </returns>
    public static DialogParameters ToDialogParametersWithTitle(this ConfirmDialogParameters confirmParams)
    {
        // Same keys as ToDialogParameters plus "Title"; the key names must match what the
        // confirmation dialog view reads.
        DialogParameters dialogParams = new()
        {
            { "ConfirmDialogMessage", confirmParams.Message },
            { "Title", confirmParams.Title },
            { "ConfirmDialogButtons", confirmParams.Buttons }
        };

        if (confirmParams.Height.HasValue)
        {
            dialogParams.Add("MinDialogHeight", confirmParams.Height);
        }

        if (confirmParams.Width.HasValue)
        {
            dialogParams.Add("MinDialogWidth", confirmParams.Width);
        }

        return dialogParams;
    }
}
