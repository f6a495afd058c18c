/*
 * Keeps a window's size, position and state in the saved settings, keyed by the WindowName
 * property. On attach it resolves the settings service, hooks size, location and state changes,
 * and restores the stored values. Each later change updates the in-memory settings and saves them.
 * Nothing is restored or saved while WindowName is empty.
 */
using System.Windows;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using Microsoft.Xaml.Behaviors;
using Prism.Ioc;

namespace BraleRa.Wpf.Views.Behaviors;

public class WindowBehavior : Behavior<Window>
{
    public static readonly DependencyProperty WindowNameProperty =
        DependencyProperty.Register("WindowName", typeof(string), typeof(WindowBehavior), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Both fields are set in OnAttached, and the event handlers rely on that having run.
    /// </summary>
    private SolrifenSettings _solrifenSettings = null!;
    private ISolrifenSettingService _solrifenSettingService = null!;

    public string WindowName
    {
        get { return (string)GetValue(WindowNameProperty); }
        set { SetValue(WindowNameProperty, value); }
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        _solrifenSettingService = ContainerLocator.Container.Resolve<ISolrifenSettingService>();
        _solrifenSettings = _solrifenSettingService.Settings;
        AssociatedObject.SizeChanged += OnWindowSizeChanged;
        AssociatedObject.LocationChanged += OnWindowLocationChanged;
        AssociatedObject.StateChanged += OnWindowStateChanged;

        UpdateWindowPropertiesFromSettings();
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.SizeChanged -= OnWindowSizeChanged;
        AssociatedObject.LocationChanged -= OnWindowLocationChanged;
        AssociatedObject.StateChanged -= OnWindowStateChanged;
    }

    private async void OnWindowSizeChanged(object? sender, SizeChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(WindowName))
        {
            // When no entry exists for this name a new one is created, so a first resize adds the
            // entry. Its Top and Left keep their initial values until a location change fills
            // them.
            var windowSetting = _solrifenSettings.GetWindowSetting(WindowName) ?? new WindowSetting();
            windowSetting.Width = AssociatedObject.ActualWidth;
            windowSetting.Height = AssociatedObject.ActualHeight;
            _solrifenSettings.AddOrUpdateWindowSetting(WindowName, windowSetting);
            await _solrifenSettingService.SaveAsync();
        }
    }

    private async void OnWindowLocationChanged(object? sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(WindowName))
        {
            var windowSetting = _solrifenSettings.GetWindowSetting(WindowName) ?? new WindowSetting();
            windowSetting.Top = AssociatedObject.Top;
            windowSetting.Left = AssociatedObject.Left;
            _solrifenSettings.AddOrUpdateWindowSetting(WindowName, windowSetting);
            await _solrifenSettingService.SaveAsync();
        }
    }

    private async void OnWindowStateChanged(object? sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(WindowName))
        {
            // WindowState is stored once on the settings object, not per WindowName, so every
            // window using this behavior reads and writes the same state.
            _solrifenSettings.WindowState = AssociatedObject.WindowState;
            await _solrifenSettingService.SaveAsync();
        }
    }

    private void UpdateWindowPropertiesFromSettings()
    {
        if (!string.IsNullOrEmpty(WindowName))
        {
            // State is applied before the bounds. Bounds are set only when a saved entry exists
            // for this name.
            AssociatedObject.WindowState = _solrifenSettings.WindowState;
            var windowSetting = _solrifenSettings.GetWindowSetting(WindowName);
            if (windowSetting != null)
            {
                AssociatedObject.Top = windowSetting.Top;
                AssociatedObject.Left = windowSetting.Left;
                AssociatedObject.Width = windowSetting.Width;
                AssociatedObject.Height = windowSetting.Height;
            }
        }
    }
}
