/*
 * Hosts the BOM editor: one tab per BomEditorTabs value, in that order, each the real tab view
 * model made through the container. Every list tab starts on empty lists, so filtering, adding,
 * duplicating and removing work from the start. The Actions tab's Parse fills the list tabs from
 * the open job's ship.ini, and the Structural tab's Edit component opens a closable tab with the
 * frame's ASM_FAB components. A tab that shows its close icon can be closed. Disposing the host
 * disposes the tabs.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using BraleRa.Wpf.Factories;
using BraleRa.Wpf.Infrastructure.Base;
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.Utilities.BomEditor;
using CaltaNia.Library;
using CaltaNia.Models.Ship;
using Prism.Commands;
using Prism.Dialogs;
using Prism.Events;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class BOMEditorViewModel : BaseViewModel
{
    /// <summary>
    /// Kept after construction, because each Edit component request creates a new
    /// ComponentsViewModel tab through it.
    /// </summary>
    private readonly IViewModelFactory _viewModelFactory;
    private readonly IEventAggregator _eventAggregator;
    private readonly IJobDataService _jobDataService;
    private readonly IDialogService _dialogService;
    private readonly IMapper _mapper;
    /// <summary>
    /// Backing field for SelectedTab, which may be null only while no tab is selected.
    /// </summary>
    private TabItemBaseViewModel? _selectedTab;

    /// <summary>
    /// Throws ArgumentNullException if any dependency is null, before any tab is created.
    /// </summary>
    public BOMEditorViewModel(IViewModelFactory viewModelFactory, IEventAggregator eventAggregator,
        IJobDataService jobDataService, IDialogService dialogService, IMapper mapper)
    {
        ArgumentNullException.ThrowIfNull(viewModelFactory);
        _viewModelFactory = viewModelFactory;
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _jobDataService = jobDataService ?? throw new ArgumentNullException(nameof(jobDataService));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

        // Each list tab gets as many empty lists as OnLoadRequested later passes it. Hardware, for
        // example, takes six: cables, cable hardware, closures, sealants, bolts and fasteners.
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
        // This first ComponentsViewModel is the fixed Components tab. Tabs for single frames are
        // added later by OnAddComponentRequested.
        components.SetData([]);

        // The order here is the tab order on screen. Accessories is Tabs[0] and so is the tab
        // selected at start.
        Tabs =
        [
            viewModelFactory.Create<AccessoriesViewModel>(),
            viewModelFactory.Create<ActionsViewModel>(),
            angles, hardware, plates, secondary, structural, sheeting, trim, components
        ];
        SelectedTab = Tabs[0];

        // The command receives the tab to close as its parameter. CloseTab ignores any tab that is
        // not closable.
        CloseTabCommand = new DelegateCommand<TabItemBaseViewModel>(CloseTab);

        // These handlers stay subscribed until Dispose removes them. Parse raises
        // LoadRequestedEvent, and Edit component raises AddComponentRequestedEvent with the frame
        // row.
        _eventAggregator.GetEvent<LoadRequestedEvent>().Subscribe(OnLoadRequested);
        _eventAggregator.GetEvent<AddComponentRequestedEvent>().Subscribe(OnAddComponentRequested);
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
        // Returns without change for a null tab, because null?.CloseIcon is not Visible. It also
        // returns for a tab whose close icon is hidden, or one that is not in Tabs. Only a tab
        // that was actually removed is disposed.
        if (tab?.CloseIcon != Visibility.Visible || !Tabs.Remove(tab))
        {
            return;
        }

        tab.Dispose();
        // Only when the selection is null after the removal does it fall back to the first
        // remaining tab, or to null when no tabs remain.
        SelectedTab ??= Tabs.FirstOrDefault();
    }

    /// <summary>
    /// Reads the open job's ship.ini, converts each piece's length and weight from the job's unit
    /// system to metric, and hands every list tab its categories. A failed read leaves the tabs as
    /// they were.
    /// </summary>
    private async void OnLoadRequested(object payload)
    {
        try
        {
            // Every call reads the file afresh, so the pieces changed in place below are a new set
            // each time. The payload is not used.
            var pieces = ShipIniReader.Read(_jobDataService.FolderPath).Pieces;
            var units = new UnitConverter(DtMethodReader.ReadIsMetric(_jobDataService.FolderPath), true);
            foreach (var piece in pieces)
            {
                // A null length stays null. Otherwise the number goes through ConvertDistance as a
                // string and is parsed back to a double.
                piece.Length = piece.Length is null ? null : Convert.ToDouble(units.ConvertDistance(piece.Length.ToString()));
                piece.Weight = units.ConvertWeight(piece.Weight);
            }

            // Makes a new list of T from the pieces whose ShipperCategory is one of the given
            // categories. A piece in a category that no call below names is shown on no tab.
            List<T> Rows<T>(params ShipperCategory[] categories) =>
                _mapper.Map<List<T>>(pieces.Where(p => categories.Contains(p.ShipperCategory)));

            // Single() throws when the host does not hold exactly one tab of that type. The catch
            // below turns that into the error dialog, just as it does for a failed read.
            Tabs.OfType<StructuralViewModel>().Single().SetPieces(
                Rows<StructuralModel>(ShipperCategory.FabricatedBuiltup), Rows<StructuralModel>(ShipperCategory.FabricatedHotRolled));
            // Secondary's first list combines the CZE12, CZE14 and CZE16 categories, and its
            // second list holds endwall pieces.
            Tabs.OfType<SecondaryViewModel>().Single().SetPieces(
                Rows<SecondaryModel>(ShipperCategory.CZE12, ShipperCategory.CZE14, ShipperCategory.CZE16), Rows<SecondaryModel>(ShipperCategory.Endwall));
            Tabs.OfType<SheetingViewModel>().Single().SetPieces(Rows<SheetingModel>(ShipperCategory.RoofPanel),
                Rows<SheetingModel>(ShipperCategory.WallPanel), Rows<SheetingModel>(ShipperCategory.RidgePanel), Rows<SheetingModel>(ShipperCategory.LinerPanel));
            Tabs.OfType<PlatesViewModel>().Single().SetPieces(Rows<PlatesModel>(ShipperCategory.PlatesClips));
            Tabs.OfType<AnglesViewModel>().Single().SetPieces(
                Rows<FabricatedAnglesModel>(ShipperCategory.FabricatedAngles), Rows<ColdFormAnglesModel>(ShipperCategory.ColdFormAngles));
            Tabs.OfType<TrimViewModel>().Single().SetPieces(Rows<TrimModel>(ShipperCategory.Trim));
            Tabs.OfType<HardwareViewModel>().Single().SetPieces(Rows<CablesModel>(ShipperCategory.Cable), Rows<CablesModel>(ShipperCategory.CableHardware),
                Rows<SealantsClosuresModel>(ShipperCategory.Closures), Rows<SealantsClosuresModel>(ShipperCategory.Sealants),
                Rows<BoltsFastenersModel>(ShipperCategory.Bolts), Rows<BoltsFastenersModel>(ShipperCategory.Fasteners));
        }
        catch (Exception ex)
        {
            // The dialog text is "Unable to parse the job. " followed by the exception message.
            await _dialogService.ShowErrorDialogAsync("Unable to parse the job. " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Opens a closable tab, titled by the frame's mark, with the components of that assembly in
    /// the job's ASM_FAB.INI.
    /// </summary>
    private async void OnAddComponentRequested(object payload)
    {
        // The payload must be the StructuralModel of the frame row. Its Mark is the key looked up
        // in ASM_FAB.
        var mark = ((StructuralModel)payload).Mark;
        try
        {
            // When the mark is not a key of ASM_FAB, an error dialog names it and no tab is added.
            if (!AssembliesReader.Read(_jobDataService.FolderPath).AssembliesJob.ASM_FAB.TryGetValue(mark, out var assembly))
            {
                await _dialogService.ShowErrorDialogAsync($"No assembly {mark} in {AssembliesReader.AsmFileName}.");
                return;
            }

            // A new tab is made on every request, so editing the same mark twice gives two tabs.
            var components = _viewModelFactory.Create<ComponentsViewModel>();
            components.TitleName = mark;
            components.Mark = mark;
            // The tab is filled with the assembly's component values, mapped to
            // FramesComponentsModel rows.
            components.SetData(_mapper.Map<List<FramesComponentsModel>>(assembly.Components.Values));
            // The new tab goes at the end of Tabs and is selected at once.
            Tabs.Add(components);
            SelectedTab = components;
        }
        catch (Exception ex)
        {
            await _dialogService.ShowErrorDialogAsync("Unable to read the assemblies. " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Unsubscribes first, so the aggregator no longer calls a disposed host. It then disposes
    /// every tab, including component tabs added after construction, and finally the base.
    /// </summary>
    public override void Dispose()
    {
        _eventAggregator.GetEvent<LoadRequestedEvent>().Unsubscribe(OnLoadRequested);
        _eventAggregator.GetEvent<AddComponentRequestedEvent>().Unsubscribe(OnAddComponentRequested);
        foreach (var tab in Tabs)
        {
            tab.Dispose();
        }

        base.Dispose();
    }
}
