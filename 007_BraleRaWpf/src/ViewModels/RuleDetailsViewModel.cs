/*
 * Backs a dialog that shows one rule. Opening the dialog takes the rule from the "SelectedRule"
 * parameter. The text properties then read and write straight through to that rule object, raising
 * change notifications only when a value differs. ApplicabilityValue and ValidityValue live on the
 * view model itself and are emptied on every open. OnDialogOpened must set the rule before any
 * bound rule property is read, because those getters dereference it without a null check. Both
 * commands end the dialog through RequestClose.
 */
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using BraleRa.Wpf.ViewModels.Bases;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Dialogs;
using System;
using AutoMapper;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace BraleRa.Wpf.ViewModels;

public class RuleDetailsViewModel : DialogViewModelBase
{
    private Rule? _ruleDetailsSelected;

    public Rule? RuleDetailsSelected
    {
        get { return _ruleDetailsSelected; }
        set { _ruleDetailsSelected = value; }
    }

    /// <summary>
    /// Kept outside the rule object, so nothing typed here is written to it; OnDialogOpened resets
    /// both to empty.
    /// </summary>
    private string _validityValue = string.Empty;
    private string _applicabilityValue = string.Empty;

    public RuleDetailsViewModel()
    {
        CloseCommand = new DelegateCommand(OnCloseExecute);
        SaveCommand = new DelegateCommand(OnSaveExecute);
    }

    private void OnSaveExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    private void OnCloseExecute()
    {
        RequestClose.Invoke(ButtonResult.Cancel);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        // The key must match the one RulesViewModel puts into DialogParameters. A missing key
        // leaves RuleDetailsSelected as it was. A key that is present with a null value throws
        // ArgumentNullException.
        if (parameters.TryGetValue("SelectedRule", out Rule selectedRuleDetails))
        {
            RuleDetailsSelected = selectedRuleDetails ??
                                  throw new ArgumentNullException(nameof(selectedRuleDetails));
        }

        base.OnDialogOpened(parameters);

        // Cleared on each open so values typed for a previous rule do not carry over; going
        // through the setters raises notifications so bound fields empty as well.
        ApplicabilityValue = string.Empty;
        ValidityValue = string.Empty;
    }

    // String properties with change notification
    public string Description
    {
        get { return RuleDetailsSelected!.Description; }
        set
        {
            // Writes into the rule object itself rather than a copy held here; the equality check
            // skips the notification when a binding pushes back the same text.
            if (RuleDetailsSelected!.Description != value)
            {
                RuleDetailsSelected!.Description = value;
                RaisePropertyChanged();
            }
        }
    }

    public string Explanation
    {
        get { return RuleDetailsSelected!.Explanation; }
        set
        {
            if (RuleDetailsSelected!.Explanation != value)
            {
                RuleDetailsSelected!.Explanation = value;
                RaisePropertyChanged();
            }
        }
    }

    public string RecommendedFix
    {
        get { return RuleDetailsSelected!.RecommendedFix; }
        set
        {
            if (RuleDetailsSelected!.RecommendedFix != value)
            {
                RuleDetailsSelected!.RecommendedFix = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Nullable, unlike the three properties above, so a rule may carry no condition or lookup and
    /// the binding then shows null.
    /// </summary>
    public string? ApplicabilityCondition
    {
        get { return RuleDetailsSelected!.ApplicabilityCondition; }
        set
        {
            if (RuleDetailsSelected!.ApplicabilityCondition != value)
            {
                RuleDetailsSelected!.ApplicabilityCondition = value;
                RaisePropertyChanged();
            }
        }
    }

    public string? ApplicabilityLookup
    {
        get { return RuleDetailsSelected!.ApplicabilityLookup; }
        set
        {
            if (RuleDetailsSelected!.ApplicabilityLookup != value)
            {
                RuleDetailsSelected!.ApplicabilityLookup = value;
                RaisePropertyChanged();
            }
        }
    }

    public string? ValidityCondition
    {
        get { return RuleDetailsSelected!.ValidityCondition; }
        set
        {
            if (RuleDetailsSelected!.ValidityCondition != value)
            {
                RuleDetailsSelected!.ValidityCondition = value;
                RaisePropertyChanged();
            }
        }
    }

    public string? ValidityLookup
    {
        get { return RuleDetailsSelected!.ValidityLookup; }
        set
        {
            if (RuleDetailsSelected!.ValidityLookup != value)
            {
                RuleDetailsSelected!.ValidityLookup = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Raises a notification on every set, even when the value is unchanged, unlike the rule-backed
    /// properties.
    /// </summary>
    public string ValidityValue
    {
        get => _validityValue;
        set
        {
            _validityValue = value;
            RaisePropertyChanged();
        }
    }

    public string ApplicabilityValue
    {
        get => _applicabilityValue;
        set 
        {
            _applicabilityValue = value;
            RaisePropertyChanged(nameof(ApplicabilityValue));
        }
    }

    /// <summary>
    /// With Id "R7" the title is "Rule R7"; with no rule yet, the null-conditional yields null,
    /// which concatenates as nothing and gives "Rule ".
    /// </summary>
    protected override string DefaultTitle => "Rule " + RuleDetailsSelected?.Id;

    public ICommand CloseCommand { get; }

    public ICommand SaveCommand { get; }
}
