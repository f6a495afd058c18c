/*
 * Backs the add-component form. Every bound property reads and writes straight through to one
 * ComponentPart kept for the life of the view model, and raises change notification only when the
 * stored value actually differs. Add closes the dialog with OK and hands that same part back to
 * the caller under the IniComponentPart key. Cancel closes with no parameters.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using CaltaNia.Models.Assemblies;
using BraleRa.Wpf.ViewModels.Bases;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;

namespace BraleRa.Wpf.ViewModels;

public class ComponentViewModel : DialogViewModelBase
{
    private readonly ILogger<ComponentViewModel> _logger;
    /// <summary>
    /// This is the single part instance the form edits in place. OnAdd returns this object itself,
    /// so it carries whatever the user had entered when Add was pressed.
    /// </summary>
    private readonly ComponentPart _componentPart = new();

    public ComponentViewModel(ILogger<ComponentViewModel> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// The property is expression-bodied, so each read builds a fresh command that wraps OnAdd.
    /// </summary>
    public ICommand AddCommand => new DelegateCommand(OnAdd);
    public ICommand CancelCommand => new DelegateCommand(OnCancel);
   

    private void OnAdd()
    {
        _logger.LogInformation("Add button clicked");
        RequestClose.Invoke(new DialogParameters { { "IniComponentPart", _componentPart } }, ButtonResult.OK);
    }

    private void OnCancel()
    {
        _logger.LogInformation("Cancel button clicked");
        RequestClose.Invoke(ButtonResult.Cancel);
    }
    [Required(ErrorMessage = "Mark is required.")]
    public string Mark
    {
        get => _componentPart.Mark;
        set
        {
            if (_componentPart.Mark != value)
            {
                _componentPart.Mark = value;
                RaisePropertyChanged();
            }
        }
    }

    [Required(ErrorMessage = "Quantity is required.")]
    public int Quantity
    {
        // The stored quantity is nullable, and an unset value reads back as 0. Setting 0 on an
        // unset part still counts as a change because null differs from 0, so the part then holds
        // 0 rather than null.
        get => _componentPart.Quantity ?? default;
        set
        {
            if (_componentPart.Quantity != value)
            {
                _componentPart.Quantity = value;
                RaisePropertyChanged();
            }
        }
    }

    [Required(ErrorMessage = "Type is required.")]
    public string Type
    {
        get => _componentPart.Type;
        set
        {
            if (_componentPart.Type != value)
            {
                _componentPart.Type = value;
                RaisePropertyChanged();
            }
        }
    }

    [Required(ErrorMessage = "Width is required.")]
    public double Width
    {
        // Width, Thickness and Length follow the same pattern: null reads as 0.0, and the first
        // assignment always writes a concrete number and raises notification.
        get => _componentPart.Width ?? default;
        set
        {
            if (_componentPart.Width != value)
            {
                _componentPart.Width = value;
                RaisePropertyChanged();
            }
        }
    }

    [Required(ErrorMessage = "Thickness is required.")]
    public double Thickness
    {
        get => _componentPart.Thickness ?? default;
        set
        {
            if (_componentPart.Thickness != value)
            {
                _componentPart.Thickness = value;
                RaisePropertyChanged();
            }
        }
    }

    [Required(ErrorMessage = "Length is required.")]
    public double Length
    {
        get => _componentPart.Length ?? default;
        set
        {
            if (_componentPart.Length != value)
            {
                _componentPart.Length = value;
                RaisePropertyChanged();
            }
        }
    }
    
    /// <summary>
    /// Unlike the other dimensions, weight stays nullable from end to end, so the form can show and
    /// keep an empty value.
    /// </summary>
    [Required(ErrorMessage = "Weight is required.")]
    public double? WeightKg
    {
        get => _componentPart.WeightKg;
        set
        {
            if (_componentPart.WeightKg != value)
            {
                _componentPart.WeightKg = value;
                RaisePropertyChanged();
            }
        }
    }

    public string Description
    {
        get => _componentPart.Description;
        set
        {
            if (_componentPart.Description != value)
            {
                _componentPart.Description = value;
                RaisePropertyChanged();
            }
        }
    }
    
    /// <summary>
    /// Incoming parameters are not read here, so the fields start from whatever the part already
    /// holds.
    /// </summary>
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
    }

    protected override string DefaultTitle => "Add Component";
}
