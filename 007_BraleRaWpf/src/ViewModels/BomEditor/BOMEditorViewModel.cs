/*
 * Hosts the BOM editor: one tab per BomEditorTabs value, in that order, each the real tab view
 * model made through the container. Every list tab starts on empty lists, so filtering, adding,
 * duplicating and removing work from the start; nothing here fills them from job files. A tab
 * that shows its close icon can be closed. Disposing the host disposes the tabs.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Infrastructure.Base;
using Prism.Commands;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class BOMEditorViewModel : BaseViewModel
{
    private TabItemBaseViewModel? _selectedTab;

    public BOMEditorViewModel(IViewModelFactory viewModelFactory)
    {
        ArgumentNullException.ThrowIfNull(viewModelFactory);

        var angles = viewModelFactory.Create<AnglesViewModel>();
        angles.SetPieces([], []);
        var hardware = viewModelFactory.Create<HardwareViewModel>();
        hardware.SetPieces([], [], [], [], [], []);
        var plates = viewModelFactory.Create<PlatesViewModel>();
        plates.SetPieces([]);
        var secondary = viewModelFactory.Create<SecondaryViewModel>();
        secondary.SetPieces([], []);
        var structural = viewModelFactory.Create<StructuralViewModel>();
        structural.SetPieces([], []);
        var sheeting = viewModelFactory.Create<SheetingViewModel>();
        sheeting.SetPieces([], [], [], []);
        var trim = viewModelFactory.Create<TrimViewModel>();
        trim.SetPieces([]);
        var components = viewModelFactory.Create<ComponentsViewModel>();
        components.SetData([]);

        Tabs =
        [
            viewModelFactory.Create<AccessoriesViewModel>(),
            viewModelFactory.Create<ActionsViewModel>(),
            angles, hardware, plates, secondary, structural, sheeting, trim, components
        ];
        SelectedTab = Tabs[0];

        CloseTabCommand = new DelegateCommand<TabItemBaseViewModel>(CloseTab);
    }

    public ObservableCollection<TabItemBaseViewModel> Tabs { get; }

    public TabItemBaseViewModel? SelectedTab
    {
        get => _selectedTab;
        set => SetProperty(ref _selectedTab, value);
    }

    public ICommand CloseTabCommand { get; }

    private void CloseTab(TabItemBaseViewModel tab)
    {
        if (tab?.CloseIcon != Visibility.Visible || !Tabs.Remove(tab))
        {
            return;
        }

        tab.Dispose();
        SelectedTab ??= Tabs.FirstOrDefault();
    }

    public override void Dispose()
    {
        foreach (var tab in Tabs)
        {
            tab.Dispose();
        }

        base.Dispose();
    }
}
