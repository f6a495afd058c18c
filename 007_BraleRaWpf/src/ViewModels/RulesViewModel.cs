/*
 * Lists rules from RuleMockData through a WPF collection view filtered by FilterText, and opens
 * the rule details dialog for a chosen rule. Changing FilterText refreshes the view, which calls
 * FilterRules for each item. ShowRuleDetailsCommand passes the rule under the "SelectedRule" key
 * that the details dialog reads.
 */
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using System;
using BraleRa.Wpf.Infrastructure.Base;
using Prism.Commands;
using Prism.Dialogs;
using System.Windows.Data;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BraleRa.Wpf.ViewModels;

public class RulesViewModel : BaseViewModel
{
    private ICollectionView? _rulesView;
    private readonly IDialogService _dialogService;
    private string _filterText;

    public RulesViewModel(IDialogService dialogService)
    {
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

        var mockData = new RuleMockData();
        RulesView = CollectionViewSource.GetDefaultView(mockData.Rules);
        // The filter is attached before the first Refresh so the initial view is already filtered;
        // with FilterText still null every rule passes.
        RulesView.Filter = FilterRules;
        RulesView.Refresh();

        ShowRuleDetailsCommand = new AsyncDelegateCommand<Rule>(ShowRuleDetailsAsync);
    }

    /// <summary>
    /// A parameter that is not a Rule, including null, opens nothing.
    /// </summary>
    private async Task ShowRuleDetailsAsync(object commandParameter)
    {
        if (commandParameter is Rule selectedRule)
        {
            var dialogParameters = new DialogParameters
            {
                { "SelectedRule", selectedRule }
            };

            await _dialogService.ShowDialogAsync("RuleDetailsView", dialogParameters);
        }
    }

    public ICollectionView? RulesView
    {
        get => _rulesView;
        set => SetProperty(ref _rulesView, value);
    }

    public ICommand ShowRuleDetailsCommand { get; }

    /// <summary>
    /// An empty or null FilterText keeps every rule. Otherwise a rule stays if the text appears,
    /// ignoring case, in Description, RecommendedFix or Id, and a null field counts as no match.
    /// Example: FilterText "head" keeps a rule whose RecommendedFix is "Add a Header". Items that
    /// are not Rule objects are always hidden.
    /// </summary>
    public bool FilterRules(object parameterObject)
    {
        var rule = parameterObject as Rule;
        if (rule == null) return false;

        if (!string.IsNullOrEmpty(FilterText))
        {
            var containsInDescription =
                rule.Description?.Contains(FilterText, StringComparison.OrdinalIgnoreCase) ?? false;
            var containsInRecommendedFix =
                rule.RecommendedFix?.Contains(FilterText, StringComparison.OrdinalIgnoreCase) ?? false;
            var containsInId = rule.Id?.Contains(FilterText, StringComparison.OrdinalIgnoreCase) ?? false;

            return containsInDescription || containsInRecommendedFix || containsInId;
        }

        return true;
    }

    public string FilterText
    {
        get => _filterText;
        set
        {
            // SetProperty returns false for an unchanged value, so the view is re-filtered only on
            // a real change.
            if (SetProperty(ref _filterText, value))
            {
                RulesView.Refresh();
            }
        }
    }
}
