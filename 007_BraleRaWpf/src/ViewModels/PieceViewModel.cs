/*
 * Collects one piece's fields for a shipment dialog and writes every edit straight into a single
 * Piece held by the view model. When the dialog opens, OnDialogOpened stores the shipper category
 * it was given and copies it onto the piece. The two visibility properties use that category to
 * decide which field groups appear. Add returns the same Piece to the caller under the "Piece" key
 * with an OK result, while Cancel closes with no parameters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;

using BraleRa.Wpf.ViewModels.Bases;

using CaltaNia.Models.Ship;

using Microsoft.Extensions.Logging;

using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels
{
    public class PieceViewModel : DialogViewModelBase
    {
        /// <summary>
        /// This is the only Piece the dialog fills: it is created with the view model and never
        /// replaced, so every setter and the Add result share it.
        /// </summary>
        private readonly Piece _piece = new Piece();
        private readonly ILogger<PieceViewModel> _logger;

        /// <summary>
        /// Until OnDialogOpened runs, this holds the enum's default value, which the visibility
        /// properties read like any other category.
        /// </summary>
        private ShipperCategory _shipperCategory;

        public PieceViewModel(ILogger<PieceViewModel> logger)
        {
            // A null logger is rejected at construction so the command handlers can log without
            // checks.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public ICommand AddCommand => new DelegateCommand(OnAdd);
        public ICommand CancelCommand => new DelegateCommand(OnCancel);

        private void OnAdd()
        {
            _logger.LogInformation(message: "Add button clicked");

            // The dialog result carries the piece under the "Piece" key, so the caller must read
            // it back with that exact key.
            DialogParameters parameters = new DialogParameters { { "Piece", _piece } };
            RequestClose.Invoke(parameters, ButtonResult.OK);
        }

        private void OnCancel()
        {
            _logger.LogInformation(message: "Cancel button clicked");

            // Cancel passes no parameters, so the caller gets no piece.
            RequestClose.Invoke(ButtonResult.Cancel);
        }

        public string Description
        {
            get => _piece.Description;
            set
            {
                // Each setter compares first, so bindings are only notified when the value really
                // changes; every property below follows the same pattern.
                if (_piece.Description != value)
                {
                    _piece.Description = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The property is nullable so an empty box maps to null, which the Required rule then
        /// reports; Weight and Length work the same way.
        /// </summary>
        [Required(ErrorMessage = "Quantity is required.")]
        public int? Quantity
        {
            get => _piece.Quantity;
            set
            {
                if (_piece.Quantity != value)
                {
                    _piece.Quantity = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Required(ErrorMessage = "Park Mark is required.")]
        public string Mark
        {
            get => _piece.Mark;
            set
            {
                if (_piece.Mark != value)
                {
                    _piece.Mark = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Required(ErrorMessage = "Part is required.")]
        public string Part
        {
            get => _piece.Part;
            set
            {
                if (_piece.Part != value)
                {
                    _piece.Part = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Drawing
        {
            get => _piece.Drawing;
            set
            {
                if (_piece.Drawing != value)
                {
                    _piece.Drawing = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Required(ErrorMessage = "Weight is required.")]
        public double? Weight
        {
            get => _piece.Weight;
            set
            {
                if (_piece.Weight != value)
                {
                    _piece.Weight = value;
                    RaisePropertyChanged();
                }
            }
        }

        [Required(ErrorMessage = "Length is required.")]
        public double? Length
        {
            get => _piece.Length;
            set
            {
                if (_piece.Length != value)
                {
                    _piece.Length = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Color
        {
            get => _piece.Color;
            set
            {
                if (_piece.Color != value)
                {
                    _piece.Color = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Punch
        {
            get => _piece.Punch;
            set
            {
                if (_piece.Punch != value)
                {
                    _piece.Punch = value;
                    RaisePropertyChanged();
                }
            }
        }

        public Visibility SheetingVisibility
        {
            get
            {
                // The sheeting group is hidden only for Sheeting and the three bundle categories;
                // any other value, such as Headwall, gives Visible.
                return _shipperCategory
                    is ShipperCategory.Sheeting
                        or ShipperCategory.CrippleBundle
                        or ShipperCategory.ClosuresBundle
                        or ShipperCategory.FillerBundle
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public Visibility SecondaryVisibility
        {
            get
            {
                // This works the other way round: only Headwall, Railing, SupportAssembly or
                // Parapet show the secondary group. So Headwall shows both groups, while Sheeting
                // shows neither.
                return _shipperCategory
                    is ShipperCategory.Headwall
                        or ShipperCategory.Railing
                        or ShipperCategory.SupportAssembly
                        or ShipperCategory.Parapet
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);

            // The out argument always overwrites the field, whether or not the key is present. The
            // category is then copied onto the piece so the returned Piece carries it.
            parameters.TryGetValue(key: "ShipperCategory", out _shipperCategory);
            _piece.ShipperCategory = _shipperCategory;
        }

        protected override string DefaultTitle => "Add Piece";
    }
}
