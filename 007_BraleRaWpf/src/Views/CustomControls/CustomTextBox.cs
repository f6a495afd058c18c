/*
 * A TextBox that pushes its text to the bound source on Return or loss of keyboard focus, and can
 * focus itself with the caret at the end.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraleRa.Wpf.Views.CustomControls;

public class CustomTextBox : TextBox
{
    public CustomTextBox()
    {
        KeyDown += (_, args) =>
        {
            if (args.Key != Key.Return) return;

            UpdateBindingExpression();
        };

        LostKeyboardFocus += (_,_) =>
        {
            UpdateBindingExpression();
        };
    }

    /// <summary>
    /// Only a binding on Text is pushed; with no binding there is nothing to update.
    /// </summary>
    private void UpdateBindingExpression()
    {
        var exp = GetBindingExpression(TextProperty);
        exp?.UpdateSource();
    }

    public static readonly DependencyProperty FocusAndMoveCaretProperty = DependencyProperty.Register(
        nameof(FocusAndMoveCaret),
        typeof(bool),
        typeof(CustomTextBox),
        new PropertyMetadata(false, OnFocusAndMoveCaretChanged));

    public bool FocusAndMoveCaret
    {
        get => (bool)GetValue(FocusAndMoveCaretProperty);
        set => SetValue(FocusAndMoveCaretProperty, value);
    }

    private static void OnFocusAndMoveCaretChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is CustomTextBox textBox && (bool)e.NewValue)
        {
            // The focus step waits for Loaded, since the control may not be shown yet when the
            // flag is set; an empty text leaves focus alone.
            textBox.Loaded += (s, ev) =>
            {
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    textBox.Focus();
                    textBox.CaretIndex = textBox.Text.Length;
                }
            };
        }
    }
}
