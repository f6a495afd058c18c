/*
 * Filters the jobs in the JobsCvs collection view source by the text in FilterTextBox. A job is
 * shown if that text appears in its job number or its project name, ignoring case. Key-up and
 * text-input events both refresh the view, which reruns the filter on every item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BraleRa.Wpf.Model.API;
using BraleRa.Wpf.ViewModel;
using Serilog;

namespace BraleRa.Wpf.Controls;

/// <summary>
///     Interaction logic for JobSelection.xaml
/// </summary>
public partial class JobSelection
{
    public JobSelection() { InitializeComponent(); }

    private void JobsCvs_OnFilter(object sender, FilterEventArgs e)
    {
        // Items that are not jobs are always hidden.
        if (e.Item is not JobDto jobDto)
        {
            e.Accepted = false;
            return;
        }

        // A null number or name never matches, and empty filter text matches any non-null value.
        // For example, "ab" matches job number "AB-12".
        e.Accepted = (jobDto.JobNumber?.Contains(FilterTextBox.Text, StringComparison.InvariantCultureIgnoreCase) ==
                      true || jobDto.ProjectName?.Contains(FilterTextBox.Text,
                          StringComparison.InvariantCultureIgnoreCase) == true);
    }

    private void FilterTextBox_OnTextInput(object sender, TextCompositionEventArgs e)
    {
        var viewSource = FindResource("JobsCvs") as CollectionViewSource;
        viewSource!.View.Refresh();
    }

    private void FilterTextBox_OnKeyUp(object sender, KeyEventArgs e)
    {
        var viewSource = FindResource("JobsCvs") as CollectionViewSource;
        viewSource!.View.Refresh();
    }
}
