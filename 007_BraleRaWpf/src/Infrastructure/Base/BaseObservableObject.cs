/*
 * Combines Prism property notification with INotifyDataErrorInfo so bound controls can show
 * per-property errors. A setter calls SetProperty, which stores the value and notifies through
 * Prism. Only on a real change does it run that property's ValidationAttribute rules and record
 * the messages in an error map keyed by name. HasErrors and GetErrors read that map, and
 * ErrorsChanged tells the binding engine to read it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Prism.Commands;

namespace BraleRa.Wpf.Infrastructure.Base
{
    public abstract class BaseObservableObject : Prism.Mvvm.BindableBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// Holds only properties that currently fail; a property with no messages has no key, so
        /// HasErrors only checks whether any key exists.
        /// </summary>
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        public void ValidateAllProperties()
        {
            // Attributes inherited from base members count. Properties without a rule are skipped,
            // so on a model with none the loop never runs.
            var properties = this.GetType().GetProperties()
 .Where(prop => prop.GetCustomAttributes(typeof(ValidationAttribute), true).Any());

            foreach (var property in properties)
            {
                ValidateProperty(property.GetValue(this), property.Name);
            }
        }

        protected void ValidateProperty(object value, [CallerMemberName] string propertyName = null)
        {
            // An empty name, or a name with no matching public property, leaves the errors
            // unchanged and raises no events.
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            var property = this.GetType().GetProperty(propertyName);
            if (property == null)
            {
                return;
            }

            var validationResults = property.GetCustomAttributes(typeof(ValidationAttribute), true)
         .Cast<ValidationAttribute>();
            var results = new List<ValidationResult>();
            var validationContext = new ValidationContext(this) { MemberName = propertyName };
            Validator.TryValidateValue(value, validationContext, results, validationResults);

            // New results replace any earlier list for this property, so old messages never pile
            // up.
            if (results.Any())
            {
                _errors[propertyName] = results.Select(r => r.ErrorMessage ?? string.Empty).ToList();
            }
            else
            {
                _errors.Remove(propertyName);
            }

            // Both notifications fire even when the error state did not change.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged(nameof(HasErrors));
        }

        protected override bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (base.SetProperty(ref storage, value, propertyName))
            {
                ValidateProperty(value, propertyName);
                return true;
            }
            return false;
        }

        public bool HasErrors => _errors.Any();

        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        public IEnumerable GetErrors(string? propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return _errors.Values.SelectMany(x => x);
            }

            if (!_errors.TryGetValue(propertyName, out var errors))
            {
                return Enumerable.Empty<string>();
            }

            return errors;
        }
    }
}
