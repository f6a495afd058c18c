/*
 * Base for view models, adding a bindable busy flag and a single text that joins all validation
 * messages, on top of the shared notification and error tracking.
 */
using System;
using System.Linq;
using Prism.Commands;
using Prism.Mvvm;

namespace BraleRa.Wpf.Infrastructure.Base
{
    /// <summary>
    /// Base class for all ViewModels. Contains logic to determine user busy state
    /// </summary>
    public abstract class BaseViewModel : BaseObservableObject, IDisposable
    {
        private bool _isBusy;

        /// <summary>
        /// If Dispose is never called, the finalizer calls it, so an override may run on the
        /// finalizer thread. Suppressing finalization here means an explicit call is not followed
        /// by a second one from the finalizer.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BaseViewModel()
        {
            Dispose();
        }

        /// <summary>
        /// Returns the concatenated validation error messages for binding to UI
        /// </summary>
        public string ValidationErrorMessage => HasErrors ? string.Join(Environment.NewLine, GetErrors(string.Empty).Cast<object>()) : string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        public bool IsBusy
        {
            get => _isBusy;
            // Setting the same value again raises no PropertyChanged, so a busy indicator reacts
            // only to real transitions.
            set => SetProperty(ref _isBusy, value);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewModel" /> class.
        /// </summary>
        protected BaseViewModel() { }
    }
}
