/*
 * Holds the state a view binds to for a modal dialog: title, content, optional height, button list
 * and a shown flag. Every button runs ButtonClickCommand, which closes the dialog and passes the
 * command parameter, as a string, to an optional async CallBack.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;

namespace BraleRa.Wpf.ViewModel;

public class DialogViewModel : BaseViewModel
{
    private string _title;
    private object _content;

    private bool _isDialogShown;
    private ICollection<DialogButton> _buttons;

    private double? _dialogHeight;

    public DialogViewModel()
    {
        this.ButtonClickCommand = new RelayCommand(this.ButtonClick);
    }

    public string Title
    {
        get { return this._title; }
        set { this.SetProperty(ref this._title, value); }
    }

    public object Content
    {
        get { return this._content; }
        set { this.SetProperty(ref this._content, value); }
    }

    public bool IsDialogShown
    {
        get { return this._isDialogShown; }
        set { this.SetProperty(ref this._isDialogShown, value); }
    }

    public double? DialogHeight
    {
        get { return this._dialogHeight; }
        set { this.SetProperty(ref this._dialogHeight, value); }
    }

    public ICollection<DialogButton> Buttons
    {
        get { return this._buttons; }
        set { this.SetProperty(ref this._buttons, value); }
    }

    public ICommand ButtonClickCommand { get; }
    /// <summary>
    /// The dialog is hidden before the callback runs, so it closes even if the callback is slow or
    /// throws. A null parameter reaches the callback as null.
    /// </summary>
    private async void ButtonClick(object? obj)
    {
        this.IsDialogShown = false;

        if (this.CallBack != null) await this.CallBack(obj?.ToString());
    }

    /// <summary>
    /// This is optional. When it is null, a button click only closes the dialog.
    /// </summary>
    public Func<string, Task> CallBack { get; set; }
}
