// Stands in for MaterialDesignThemes.Wpf.PasswordBoxAssist (MaterialDesignInXamlToolkit, not served): the bindable
// Password attached property of a PasswordBox (whose own Password is not bindable). A value set through the
// binding goes into the box; typing in the box updates the attached property (and so a two-way binding).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: XmlnsPrefix("http://materialdesigninxaml.net/winfx/xaml/themes", "materialDesign")]

namespace MaterialDesignThemes.Wpf;

public static class PasswordBoxAssist
{
    public static readonly DependencyProperty PasswordProperty =
        DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxAssist),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

    static PasswordBoxAssist()
    {
        // One class handler for every PasswordBox: typing updates the attached property of the boxes that use it.
        EventManager.RegisterClassHandler(typeof(PasswordBox), PasswordBox.PasswordChangedEvent,
            new RoutedEventHandler(OnPasswordBoxPasswordChanged));
    }

    public static string GetPassword(DependencyObject element) => (string)element.GetValue(PasswordProperty);

    public static void SetPassword(DependencyObject element, string value) => element.SetValue(PasswordProperty, value);

    private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not PasswordBox passwordBox)
            return;

        var password = (string?)e.NewValue ?? string.Empty;
        if (passwordBox.Password != password)
            passwordBox.Password = password;
    }

    private static void OnPasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
    {
        var passwordBox = (PasswordBox)sender;
        var used = BindingOperations.IsDataBound(passwordBox, PasswordProperty)
                   || passwordBox.ReadLocalValue(PasswordProperty) != DependencyProperty.UnsetValue;
        if (used && GetPassword(passwordBox) != passwordBox.Password)
            passwordBox.SetCurrentValue(PasswordProperty, passwordBox.Password);
    }
}
