/*
 * Shared base for Prism dialog view models: it holds the window title, size limits, size and
 * resize mode as bindable properties, and fills them from the dialog parameters when the dialog
 * service calls OnDialogOpened. Absent parameters leave the current values, so defaults set in
 * fields or XAML survive. The title is the exception and falls back to DefaultTitle. Derived
 * classes that override OnDialogOpened need to call the base method, or Title stays null. Closing
 * goes through RequestClose, the listener the dialog service watches; CloseDialog invokes it with
 * OK, and CanCloseDialog and OnDialogClosed are the hooks to override.
 */
using BraleRa.Wpf.Infrastructure.Base;
using Prism.Commands;
using Prism.Dialogs;
using System.Windows;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels.Bases
{
    /// <summary>
    /// Base view model class for dialog view models.
    /// </summary>
    public abstract class DialogViewModelBase : BaseViewModel, IDialogAware
    {
        #region Fields

        /// <summary>
        /// Left null until OnDialogOpened runs, which always assigns either the passed title or
        /// DefaultTitle.
        /// </summary>
        private string _title = null!;
        /// <summary>
        /// Starts at the enum's default value, NoResize, so dialogs are fixed-size unless
        /// AllowResize is passed as true.
        /// </summary>
        private ResizeMode _resizeMode;
        /// <summary>
        /// Default minimum size in device-independent pixels: 500 wide and 150 high.
        /// </summary>
        private double _minDialogWidth = 500.0;
        private double _minDialogHeight = 150;
        private bool _isMaximized;
        /// <summary>
        /// A null width or height means no explicit size was requested.
        /// </summary>
        private double? _dialogWidth;
        private double? _dialogHeight;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// The dialogs default title. This is only used if there is no title 
        /// provided in the dialog parameters.
        /// </summary>
        protected abstract string DefaultTitle { get; }

        /// <summary>
        /// The window title
        /// </summary>
        public string Title
        {
            get => _title;
            // Private setter: the title changes only through OnDialogOpened.
            private set => SetProperty(ref _title, value);
        }

        /// <summary> Determines whether this is resizable, i.e. has minimise and 
        /// maximise buttons.</summary>
        public ResizeMode ResizeMode
        {
            get => _resizeMode;
            set => SetProperty(ref _resizeMode, value);
        }

        /// <summary> The minimum width of the dialog. This can be set manually to 
        /// a value in XAML, or will be set if the 'MinDialogWidth' parameter is in the 
        /// dialog parameters</summary>
        public double MinDialogWidth
        {
            get => _minDialogWidth;
            set => SetProperty(ref _minDialogWidth, value);
        }

        /// <summary> The minimum height of the dialog. This can be set manually to 
        /// a value in XAML, or will be set if the 'MinDialogHeight' parameter is in the 
        /// dialog parameters</summary>
        public double MinDialogHeight
        {
            get => _minDialogHeight;
            set => SetProperty(ref _minDialogHeight, value);
        }

        /// <summary> The width of the dialog. This can be set manually to 
        /// a value in XAML, or will be set if a 'DialogWidth' parameter is in the 
        /// dialog parameters.</summary>
        public double? DialogWidth
        {
            get => _dialogWidth;
            set => SetProperty(ref _dialogWidth, value);
        }

        /// <summary> The height of the dialog. This can be set manually to 
        /// a value in XAML, or will be set if a 'DialogHeight' parameter is in the 
        /// dialog parameters.</summary>
        public double? DialogHeight
        {
            get => _dialogHeight;
            set => SetProperty(ref _dialogHeight, value);
        }

        /// <summary>
        /// Determines if the dialog can be resized by the user. Default is False.
        /// </summary>
        public bool CanResize { get; private set; }

        /// <summary> Determines whether the dialog should start as maximized.</summary>
        public bool IsMaximized
        {
            get => _isMaximized;
            set => SetProperty(ref _isMaximized, value);
        }

        /// <summary> A command to close the dialog from within the view model.</summary>
        public ICommand CloseDialog => new DelegateCommand(() =>
        {
            // Reports OK as the result for any close made through this command.
            RequestClose.Invoke(ButtonResult.OK);
        });


        #endregion //Properties

        #region Constructor

        protected DialogViewModelBase()
        {
        }

        #endregion //Constructor

        #region METHODS

        /// <summary> Determines whether the dialog can close. The default option is 
        /// true; Override if this needs to be controlled</summary>      
        public virtual bool CanCloseDialog() => true;

        /// <summary> Called when the dialog is about to close. This should release/
        /// dispose of any resources held</summary>
        public virtual void OnDialogClosed()
        {
        }

        /// <summary> Any parameter passed into the dialog service should be
        /// passed into this method </summary>
        /// <param name="parameters"></param>
        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
            // Set the title from params
            if (parameters.TryGetValue("Title", out string dialogTitle))
                Title = dialogTitle;
            else
                Title = DefaultTitle;

            // Set the resize option from params
            if (parameters.TryGetValue("AllowResize", out bool AllowResize))
            {
                // CanResize and ResizeMode change together, and only when AllowResize is present
                // as a bool: true gives CanResize, false gives NoResize.
                this.CanResize = AllowResize;
                this.ResizeMode = AllowResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            }

            // Set the minimum height if 'MinDialogHeight' parameter is provided
            if (parameters.TryGetValue("MinDialogHeight", out double height))
            {
                MinDialogHeight = height;
            }

            // Set the minimum width if 'MinDialogWidth' parameter is provided
            if (parameters.TryGetValue("MinDialogWidth", out double width))
            {
                MinDialogWidth = width;
            }

            // Set the window height if 'DialogHeight' parameter is provided
            if (parameters.TryGetValue("DialogHeight", out height))
            {
                // The height and width locals are reused from the minimum-size lookups; each
                // TryGetValue assigns its out value, so a value never carries over from one key to
                // the next.
                DialogHeight = height;
            }

            // Set the window width if 'DialogWidth' parameter is provided
            if (parameters.TryGetValue("DialogWidth", out width))
            {
                DialogWidth = width;
            }
        }

        /// <summary>
        /// Created once per instance, so the dialog service and CloseDialog use the same listener.
        /// </summary>
        public DialogCloseListener RequestClose { get; } = new DialogCloseListener();

        #endregion METHODS
    }
}
