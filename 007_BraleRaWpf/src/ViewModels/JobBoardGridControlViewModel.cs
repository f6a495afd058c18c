using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model;
using BraleRa.Wpf.Services;
using ALTENOR.Common.Enums;
using Prism.Commands;

namespace BraleRa.Wpf.ViewModels;

/// <summary>
/// View model class for managing job board
/// </summary>
public class JobBoardGridControlViewModel : BaseViewModel
{
    /// <summary>
    /// Has no setup of its own; the three commands are required and must be supplied by an object
    /// initialiser.
    /// </summary>
    public JobBoardGridControlViewModel()
    {

    }

    private ICollectionView? _itemsSource;
    /// <summary>
    /// ViewModel collection for job board page.
    /// </summary>
    public ICollectionView? ItemsSource { get => _itemsSource; set => SetProperty(ref _itemsSource, value); }

    /// <summary>
    /// Command to display a modeless dialog with edit form.
    /// </summary>
    public required IAsyncCommand EditJobCommand { get; init; }

    /// <summary>
    /// Command to open a job/project.
    /// </summary>
    public required IAsyncCommand OpenJobCommand { get; init; }

    /// <summary>
    /// Command to open job/project history.
    /// </summary>
    public required IAsyncCommand OpenJobHistoryCommand { get; init; }
}
