/*
 * Pushes a PasswordBox's typed password into its MaterialDesign PasswordBoxAssist.Password binding
 * only at set moments: when Enter is pressed, when Ctrl+V is released, and when the box loses
 * keyboard focus. Enabling the attached flag hooks these three events and disabling it unhooks
 * them. Each path ends in UpdatePasswordBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;

namespace BraleRa.Wpf.Views.Behaviors;

public static class PasswordBoxBehavior
{
    public static readonly DependencyProperty EnableEnterKeyUpdateProperty =
        DependencyProperty.RegisterAttached("EnableEnterKeyUpdate", typeof(bool), typeof(PasswordBoxBehavior),
            new PropertyMetadata(false, OnEnableEnterKeyUpdateChanged));

    public static bool GetEnableEnterKeyUpdate(DependencyObject obj)
    {
        return (bool)obj.GetValue(EnableEnterKeyUpdateProperty);
    }

    public static void SetEnableEnterKeyUpdate(DependencyObject obj, bool value)
    {
        obj.SetValue(EnableEnterKeyUpdateProperty, value);
    }

    private static void OnEnableEnterKeyUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not PasswordBox passwordBox)
            return;

        if ((bool)e.NewValue)
        {
            passwordBox.KeyDown += PasswordBox_KeyDown;
            passwordBox.KeyUp += PasswordBox_KeyUp;
            passwordBox.LostKeyboardFocus += Password_LostKeyboardFocus;
        }
        else
        {
            passwordBox.KeyDown -= PasswordBox_KeyDown;
            passwordBox.KeyUp -= PasswordBox_KeyUp;
            passwordBox.LostKeyboardFocus -= Password_LostKeyboardFocus;
        }
    }

    private static void Password_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        if (sender is PasswordBox passwordBox)
        {
            UpdatePasswordBox(passwordBox);
        }
    }

    private static void PasswordBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (sender is PasswordBox passwordBox)
        {
            // The modifier state is checked at key-up, so the paste counts only if Control is
            // still held when V is released.
            var isControlVPressed = e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;


            if (isControlVPressed)
            {
                UpdatePasswordBox(passwordBox);
            }
        }
    }

    private static void PasswordBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Handled is not set here, so the Enter key still reaches later handlers.
        if (sender is PasswordBox passwordBox && e.Key == Key.Enter)
        {
            UpdatePasswordBox(passwordBox);
        }
    }

    private static void UpdatePasswordBox(PasswordBox passwordBox)
    {
        var bindingExpression = BindingOperations.GetBindingExpression(passwordBox, PasswordBoxAssist.PasswordProperty);
        // Without a binding on PasswordBoxAssist.Password nothing happens, even if the box holds
        // text.
        if (bindingExpression != null)
        {
            // The current password is copied into the attached property first, so that
            // UpdateSource then writes this value to the bound source.
            PasswordBoxAssist.SetPassword(passwordBox, passwordBox.Password);
            bindingExpression.UpdateSource();
        }
    }
}
