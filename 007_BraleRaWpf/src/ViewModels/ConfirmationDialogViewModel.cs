/*
 * Drives a general confirmation dialog whose message, title and set of buttons all arrive as
 * dialog parameters when it opens. Each button carries its own ButtonResult, and clicking one
 * closes the dialog with exactly that result.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BraleRa.Wpf.Services.PrismDialogService;
using BraleRa.Wpf.ViewModels.Bases;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels;

public class ConfirmationDialogViewModel : DialogViewModelBase
{
    
    private string _message;
    private string _title = "Confirmation";
    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }
    
    /// <summary>
    /// Nothing here reassigns the size, so the dialog stays at 550 by 250.
    /// </summary>
    public double DialogWidth { get; private set; } = 550;  // Default width
    public double DialogHeight { get; private set; } = 250; // Default height
    
    private ObservableCollection<DialogButtonOption> _buttons = new();
    public ObservableCollection<DialogButtonOption> Buttons
    {
        get => _buttons;
        set => SetProperty(ref _buttons, value);
    }
    
    public DelegateCommand<DialogButtonOption> ButtonClickCommand { get; }

    public ConfirmationDialogViewModel()
    {
      
        ButtonClickCommand = new DelegateCommand<DialogButtonOption>(OnButtonClicked);
    }
    
    private void OnButtonClicked(DialogButtonOption option)
    {
        // The clicked option's result is passed back unchanged, so custom buttons can return any
        // ButtonResult, not only OK or Cancel.
        RequestClose.Invoke(option.Result);
    }
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        Message = parameters.GetValue<string>("ConfirmDialogMessage");
        var buttons = parameters.GetValue<IList<DialogButtonOption>>("ConfirmDialogButtons");
        // A null or empty button list falls back to the standard Ok and Cancel pair. A supplied
        // list is copied into a new collection.
        if (buttons?.Any() == true)
        {
            Buttons = new ObservableCollection<DialogButtonOption>(buttons);
        }
        else
        {
            Buttons = new ObservableCollection<DialogButtonOption>
            {
                new("Ok", ButtonResult.OK),
                new("Cancel", ButtonResult.Cancel),
            };
        }
        // This overwrites the Confirmation default with the Title parameter when one is given, and
        // DefaultTitle then returns that value.
        _title = parameters.GetValue<string>("Title") ?? "Confirmation";
        base.OnDialogOpened(parameters);
    }
    
    protected override string DefaultTitle => _title;
}
