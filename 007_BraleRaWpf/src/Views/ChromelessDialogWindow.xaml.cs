/*
 * Hosts a Prism dialog in a borderless window whose sizing and maximized state come from a
 * DialogViewModelBase data context. On load it applies the view model's sizes, dims the owner to
 * 70% opacity, routes the view model's close request to RequestClose, records the starting bounds
 * and queues activation. Closing sets the owner's opacity back to full. Maximize is simulated by
 * copying the current screen's working area into the window bounds. The view model's IsMaximized
 * flag is shared by both toggles, so each call does nothing when the window is already in that
 * state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Prism.Dialogs;
using BraleRa.Wpf.ViewModels.Bases;

namespace BraleRa.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ChromelessDialogWindow.xaml
    /// </summary>
    public partial class ChromelessDialogWindow : Window, IDialogWindow
    {
        /// <summary>
        /// Bounds captured on load and again before each simulated maximize; SimulateRestore writes
        /// them back.
        /// </summary>
        private double _restoreTop, _restoreLeft, _restoreWidth, _restoreHeight;

        public IDialogResult Result { get; set; } = null!;

        public Action<IDialogResult>? RequestClose { get; set; }

        /// <summary>
        /// Every access throws when the data context is missing or of another type, so it must be
        /// set before Loaded fires and before any maximize or restore call.
        /// </summary>
        private DialogViewModelBase ViewModel => DataContext as DialogViewModelBase
            ?? throw new InvalidOperationException("DataContext must be of type DialogViewModelBase.");

        public ChromelessDialogWindow()
        {
            InitializeComponent();

            Loaded += (_, _) =>
            {
                // Sizing waits for Loaded because the constructor never sets the data context that
                // the getter requires.
                ApplyDialogSize();

                // Dim background
                if (Owner is Window owner)
                {
                    owner.Opacity = 0.7;
                }

                // The lambda reads RequestClose when a close is requested, not when the listener
                // is set up, so a handler assigned later is still used.
                DialogUtilities.InitializeListener(ViewModel, r => RequestClose?.Invoke(r));

                if (ViewModel.CanResize)
                {
                    _restoreTop = Top;
                    _restoreLeft = Left;
                    _restoreWidth = ActualWidth;
                    _restoreHeight = Height;
                }

                // Queued at Input priority, so activation and focus run after the current Loaded
                // handling has finished rather than inside it.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Activate();
                    Focus();
                }), System.Windows.Threading.DispatcherPriority.Input);
            };

            // Closed fires however the window ends, so dimming never outlives the dialog.
            Closed += (_, _) =>
            {
                // Restore brightness
                if (Owner is Window owner)
                {
                    owner.Opacity = 1.0;
                }
            };
        }

        private void ApplyDialogSize()
        {
            if (ViewModel != null)
            {
                // Width
                if (ViewModel.DialogWidth.HasValue)
                {
                    // A value of zero or less keeps the width from XAML; for example, DialogWidth
                    // 0 leaves the default, while 600 sets 600.
                    if (ViewModel.DialogWidth.Value > 0)
                    {
                        Width = ViewModel.DialogWidth.Value;
                    }
                }

                if (ViewModel.DialogHeight.HasValue)
                {
                    if (ViewModel.DialogHeight.Value > 0)
                    {
                        Height = ViewModel.DialogHeight.Value;
                    }
                }

                // A minimum of 0 leaves the window's own MinWidth unchanged.
                if (ViewModel.MinDialogWidth > 0)
                {
                    MinWidth = ViewModel.MinDialogWidth;
                }

                if (ViewModel.MinDialogHeight > 0)
                {
                    MinHeight = ViewModel.MinDialogHeight;
                }
            }
        }

        /// <summary>
        /// This hides Window.Content, so content assigned through this type or through
        /// IDialogWindow lands in PART_DialogContent instead of replacing the window's layout.
        /// </summary>
        public object Content
        {
            get { return this.PART_DialogContent.Content; }
            set { PART_DialogContent.Content = value; }
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the state check.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        public void SimulateMaximize()
        {
            if (ViewModel.IsMaximized)
            {
                return;
            }

            // With WidthAndHeight the window sizes itself from its content; switching to Manual
            // lets the working-area bounds below take effect.
            if (SizeToContent == SizeToContent.WidthAndHeight)
            {
                SizeToContent = SizeToContent.Manual;
            }



            _restoreTop = Top;
            _restoreLeft = Left;
            _restoreWidth = ActualWidth;
            _restoreHeight = ActualHeight;

            // Picks the monitor holding the window. WorkingArea excludes the taskbar; for example,
            // a 1920×1080 screen with a 40-pixel bottom taskbar gives Top 0, Left 0, Width 1920,
            // Height 1040.
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);

            var fromDevice = PresentationSource.FromVisual(this)?.CompositionTarget?.TransformFromDevice
                ?? System.Windows.Media.Matrix.Identity;
            var topLeft = fromDevice.Transform(new Point(screen.WorkingArea.Left, screen.WorkingArea.Top));
            var size = fromDevice.Transform(new Vector(screen.WorkingArea.Width, screen.WorkingArea.Height));

            Top = topLeft.Y;
            Left = topLeft.X;
            Width = size.X;
            Height = size.Y;

            // Set only after the bounds change, so a repeated call returns early and keeps the
            // saved restore bounds.
            ViewModel.IsMaximized = true;
        }

        public void SimulateRestore()
        {
            // Returns when not maximized, so stale restore bounds are never applied twice.
            if (!ViewModel.IsMaximized)
            {
                return;
            }

            Top = _restoreTop;
            Left = _restoreLeft;
            Width = _restoreWidth;
            Height = _restoreHeight;

            ViewModel.IsMaximized = false;
        }

        private void OnMaxRestoreMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (!ViewModel.IsMaximized)
            {
                SimulateMaximize();
            }
            else
            {
                SimulateRestore();
            }
        }

        // IDialogWindow

        void IDialogWindow.Close() => base.Close();

        Window? IDialogWindow.Owner { get => base.Owner; set => base.Owner = value; }

        void IDialogWindow.Show() => base.Show();

        bool? IDialogWindow.ShowDialog() => base.ShowDialog();

        object? IDialogWindow.DataContext { get => base.DataContext; set => base.DataContext = value; }

        event RoutedEventHandler? IDialogWindow.Loaded { add => base.Loaded += value; remove => Loaded -= value; }

        event EventHandler? IDialogWindow.Closed { add => base.Closed += value; remove => base.Closed -= value; }

        event System.ComponentModel.CancelEventHandler? IDialogWindow.Closing { add => base.Closing += value; remove => base.Closing -= value; }

        Style? IDialogWindow.Style { get => base.Style; set => base.Style = value; }
    }
}
