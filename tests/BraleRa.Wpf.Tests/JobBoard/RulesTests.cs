// The Rules tab (RulesViewModel over RuleMockData) and the rule details dialog.
namespace BraleRa.Wpf.Tests.JobBoard;

public class RulesTests
{
    [Fact]
    public async Task Rules_list_opens_a_rule_whose_edits_land_on_the_rule()
    {
        await using var h = await Harness.StartAsync();
        var rules = h.Get<RulesViewModel>();
        // The list comes from RuleMockData rather than the portal, and holds four rules.
        var listed = rules.RulesView!.Cast<Rule>().ToList();
        Assert.Equal(4, listed.Count);
        var rule = listed.Single(r => r.Id == "G1001");

        // The scripted dialog edits the recommended fix and validity, then runs the synchronous
        // Save.
        h.Dialogs.Host<RuleDetailsViewModel>("RuleDetailsView", details =>
        {
            details.RecommendedFix = "Order 6\" flanges.";
            details.ValidityValue = "5\"";
            details.SaveCommand.Execute(null);
            return Task.CompletedTask;
        });
        await rules.ShowRuleDetailsCommand.RunAsync(rule);

        var opened = h.Dialogs.Opened<RuleDetailsViewModel>();
        // The dialog's title, description and condition are filled from rule G1001.
        Assert.Equal(("Rule G1001", "Buildings 130’ wide must have flanges >5\".", "Width >= 130’"),
            (opened.Title, opened.Description, opened.ApplicabilityCondition));
        // The edit lands on the listed rule itself, which is the same instance the dialog holds as
        // its selection.
        Assert.Equal("Order 6\" flanges.", rule.RecommendedFix);
        Assert.Same(rule, opened.RuleDetailsSelected);
    }

    /// <summary>The filter matches description, recommended fix or id, ignoring case.</summary>
    [Theory]
    [InlineData("", "G1001,G1002,S1938,F1089")]
    [InlineData("g100", "G1001,G1002")]
    [InlineData("HOT ROLLED", "G1002")]
    [InlineData("flanges from", "G1001")]
    [InlineData("no such rule", "")]
    public async Task Rules_filter_on_description_fix_or_id(string text, string expected)
    {
        await using var h = await Harness.StartAsync();
        var rules = h.Get<RulesViewModel>();

        // Setting the filter refilters RulesView at once. For example, "HOT ROLLED" finds G1002
        // whatever the case, and an empty filter shows all four rules.
        rules.FilterText = text;

        Assert.Equal(expected, string.Join(",", rules.RulesView!.Cast<Rule>().Select(r => r.Id)));
    }
}
