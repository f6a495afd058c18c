/*
 * Drives the BOM editor's view models through ProgramRig and checks what ends up in the tab lists.
 * Dialogs are recorded, or answered by handlers set up for each view name. ParsedJob writes a job
 * folder with a ship.ini, registers the editor over that folder and presses Parse, so most tests
 * start from filled tabs. Two tests instead work directly on add-dialog view models to check
 * colour selection and the metric/imperial conversions, including the fallback for text that
 * cannot be read.
 */
using BraleRa.Wpf.Model.BomEditor;
using BraleRa.Wpf.ViewModels.BomEditor;

namespace BraleRa.Wpf.Tests.BomEditor;

public class BomEditorTests
{
    [Fact]
    public async Task A_tab_adds_through_its_dialog_then_filters_duplicates_and_removes_rows()
    {
        // The BOM editor as App.xaml.cs registers it and its view resolves it.
        await using var rig = new ProgramRig("bomeditor");
        // Registering the type as itself lets the rig build it with its dependencies, the way the
        // program's container does.
        rig.JoinServices(registry => registry.Register(typeof(BOMEditorViewModel), typeof(BOMEditorViewModel)));
        var dialogs = rig.Dialogs;
        var plates = rig.Get<BOMEditorViewModel>().Tabs.OfType<PlatesViewModel>().Single();
        plates.SelectedVendor = "Import";
        var add = (IAsyncCommand)plates.AddFramePlatesCommand;

        // The three handlers answer the three add runs in order: the first cancels, and the next
        // two each fill in one plate.
        dialogs.Host<AddFramePlatesViewModel>("AddFramePlatesView", d => d.CancelCommand.Execute(null));
        dialogs.Host<AddFramePlatesViewModel>("AddFramePlatesView", d =>
        {
            d.PlatesModelObj.Mark = "P-1";
            d.PlatesModelObj.Weight = 10;
            d.PlatesModelObj.Length = 3213.1;
            // Weight 10 kg × 2.2 = 22 lb; length 3213.1 mm ÷ 25.4 = 126.5 in, which is 10 ft 6 in
            // and 8/16, written 10'6-8".
            d.WeightLbConverterCommand.Execute(null);
            d.LengthFtConverterCommand.Execute(null);
            d.SelectedColorItem = d.ColorItems.Single(c => c.Name == "Galvanized");
            d.AddCommand.Execute(null);
        });
        dialogs.Host<AddFramePlatesViewModel>("AddFramePlatesView", d =>
        {
            d.PlatesModelObj.Mark = "P-2";
            d.PlatesModelObj.UnitWeightLb = "11";
            d.PlatesModelObj.LengthFt = "10'6\"";
            // This goes the other way: 11 lb ÷ 2.2 = 5 kg, and 10'6" = 126 in × 25.4 = 3200.4 mm,
            // as the checks on the second plate expect.
            d.WeightKgConverterCommand.Execute(null);
            d.LengthMmConverterCommand.Execute(null);
            d.AddCommand.Execute(null);
        });
        await add.ExecuteAsync(plates);
        // The cancelled first dialog added nothing.
        Assert.Empty(plates.PlatesList!);
        await add.ExecuteAsync(plates);
        await add.ExecuteAsync(plates);

        Assert.All(dialogs.Shown, o => Assert.Equal("AddFramePlatesView", o.Name));
        // With the Import vendor selected, the dialog receives VendorType false.
        Assert.False(dialogs.Shown[0].Parameters.GetValue<bool>("VendorType"));
        Assert.Equal(["P-1", "P-2"], plates.PlatesList!.Select(p => p.Mark));
        PlatesModel first = plates.PlatesList[0], second = plates.PlatesList[1];
        Assert.Equal(("Import", "Galvanized", "22", "10'6-8\""), (first.Vendor, first.Color, first.UnitWeightLb, first.LengthFt));
        Assert.Equal(5, second.Weight!.Value, 6);
        Assert.Equal(3200.4, second.Length, 6);

        // The filter ignores case, so "p-2" finds P-2; empty filter text brings back every row.
        plates.FilterTextPlatesList = "p-2";
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([second], plates.PlatesList);
        plates.FilterTextPlatesList = "";
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([first, second], plates.PlatesList);

        // Duplicate is enabled only once some row is ticked; the copy is a new object with
        // IsChecked cleared, added at the end of the list.
        Assert.False(plates.DuplicateFramePlatesCommand.CanExecute(plates));
        first.IsChecked = true;
        Assert.True(plates.DuplicateFramePlatesCommand.CanExecute(plates));
        plates.DuplicateFramePlatesCommand.Execute(plates);
        var copy = plates.PlatesList[2];
        Assert.Equal(("P-1", false), (copy.Mark, copy.IsChecked));
        Assert.NotSame(first, copy);

        // Remove drops the ticked first row; the list is filtered again before the remaining rows
        // are compared.
        plates.RemoveFramePlatesCommand.Execute(plates);
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([second, copy], plates.PlatesList);
    }

    /// <summary>
    /// The BOM editor over an open imperial job folder (JobFolder's ASM_FAB.INI gives assembly RF1-1
    /// two components) whose ship.ini holds built-up frames RF1-1 and RF2-1, girt G1 and roof
    /// panel R1; Parse has been pressed.
    /// </summary>
    private static (ProgramRig Rig, BOMEditorViewModel Editor) ParsedJob(bool withShipIni = true)
    {
        var rig = new ProgramRig("bomeditor");
        var job = Path.Combine(rig.Root, "job");
        Sheets.JobFolder.Create(job);
        // Lengths are in inches and weights in pounds: 240 in × 25.4 = 6096 mm (20'0"), and the
        // girt's 246 in gives 6248 mm (20'6").
        Sheets.JobFolder.Write(job, "ship.ini",
            "[PIECE:RECORD1]", "$Class=FRAME", "$Mark=RF1-1", "$Quantity=2", "$Part=WB12", "$Description=Rafter", "$Weight=520", "$Length=240",
            "[PIECE:RECORD2]", "$Class=FRAME", "$Mark=RF2-1", "$Quantity=1", "$Part=WB10", "$Weight=300", "$Length=120",
            "[PIECE:RECORD3]", "$Class=GIRT", "$Mark=G1", "$Quantity=10", "$Part=8Z", "$Thick=0.06", "$Punch=1.5,3", "$Weight=60", "$Length=246",
            "[PIECE:RECORD4]", "$Class=PANEL", "$Locate=RS", "$Mark=R1", "$Quantity=20", "$Weight=110", "$Length=126", "$Color=Galvalume");
        // The file is deleted after the folder is created, so Parse meets a missing ship.ini while
        // everything else stays the same.
        if (!withShipIni) File.Delete(Path.Combine(job, "ship.ini"));
        rig.JoinServices(registry =>
        {
            registry.Register(typeof(BOMEditorViewModel), typeof(BOMEditorViewModel));
            // Registering a job with FolderPath set to this folder makes it the job the editor
            // parses.
            registry.RegisterInstance<IJobDataService>(new OpenedJob { FolderPath = job });
        });
        var editor = rig.Get<BOMEditorViewModel>();
        editor.Tabs.OfType<ActionsViewModel>().Single().ParseCommand.Execute(null);
        return (rig, editor);
    }

    [Fact]
    public async Task Parse_fills_the_tabs_from_ship_ini_in_metric_with_the_feet_and_pounds_text()
    {
        var (rig, editor) = ParsedJob();
        // The rig is created inside ParsedJob, so the test takes over its disposal here.
        await using var _ = rig;

        var frame = editor.Tabs.OfType<StructuralViewModel>().Single().FabricatedBuiltUpList.First();
        Assert.Equal(("RF1-1", 2.0, "WB12", "Rafter", 6096.0, "20'0\"", "520"),
            (frame.Mark, frame.Quantity, frame.Part, frame.Description, frame.LengthMm, frame.LengthFt, frame.UnitWeightLb));
        // Kilograms are pounds divided by 2.2, the same factor the add dialog uses, so 520 lb is
        // 520/2.2 kg.
        Assert.Equal(520 / 2.2, frame.UnitWeightKg!.Value, 6);
        var girt = editor.Tabs.OfType<SecondaryViewModel>().Single().SecondaryMembersList!.Single();
        Assert.Equal(("G1", 6248.0, "20'6\""), (girt.Mark, girt.Length, girt.LengthFt));
        Assert.Equal([1.5, 3], girt.Punch);
        var panel = editor.Tabs.OfType<SheetingViewModel>().Single().RoofList.Single();
        // The roof panel's 110 lb ÷ 2.2 gives 50 kg.
        Assert.Equal(("R1", 20.0, "Galvalume", 3200.0, 50.0), (panel.Mark, panel.Quantity, panel.Color, panel.Length, panel.Weight!.Value));
        Assert.Empty(rig.Dialogs.Shown);
    }

    [Fact]
    public async Task Edit_component_opens_a_tab_with_the_frames_assembly_and_reports_a_frame_without_one()
    {
        var (rig, editor) = ParsedJob();
        await using var _ = rig;
        var structural = editor.Tabs.OfType<StructuralViewModel>().Single();
        var tabs = editor.Tabs.Count;

        structural.FabricatedBuiltUpList[1].IsChecked = true;
        // RF2-1 has no assembly in ASM_FAB.INI, so the command only reports an error and the
        // number of tabs stays the same.
        structural.EditComponentCommand.Execute(structural);
        Assert.Equal(["No assembly RF2-1 in ASM_FAB.INI."], rig.Dialogs.Errors);
        Assert.Equal(tabs, editor.Tabs.Count);

        structural.FabricatedBuiltUpList[0].IsChecked = true;
        structural.EditComponentCommand.Execute(structural);
        // The new components tab is added last and becomes the selected tab.
        var components = Assert.IsType<ComponentsViewModel>(editor.SelectedTab);
        Assert.Same(components, editor.Tabs.Last());
        Assert.Equal(("RF1-1", "RF1-1"), (components.Name, components.Mark));
        Assert.Equal([("F1", "BO", 10.0, 6096.0), ("W1", "WB", 6.0, 6096.0)],
            components.ComponentsList.Select(c => (c.Mark, c.Part, c.Thickness, c.Length)));
        Assert.Equal("254.47", components.ComponentsList[1].UnitWeightLb);
    }

    [Fact]
    public async Task Ticking_a_header_box_refreshes_and_enables_the_remove_button()
    {
        var (rig, editor) = ParsedJob();
        await using var _ = rig;
        var secondary = editor.Tabs.OfType<SecondaryViewModel>().Single();
        var structural = editor.Tabs.OfType<StructuralViewModel>().Single();
        var sheeting = editor.Tabs.OfType<SheetingViewModel>().Single();

        foreach (var (header, remove) in new[]
        {
            (secondary.MembersHeaderCheckedCommand, secondary.RemoveFrameMembersCommand),
            (structural.BuiltUpCheckedCommand, structural.RemoveFrameBuiltUpCommand),
            (sheeting.RoofHeaderCheckedCommand, sheeting.RemoveFrameRoofCommand),
        })
        {
            // Running a header command must raise CanExecuteChanged on the matching remove
            // command; without it, the button would not re-check its state after every row is
            // ticked.
            var refreshed = false;
            remove.CanExecuteChanged += (_, _) => refreshed = true;
            header.Execute(true);
            Assert.True(refreshed);
            Assert.True(remove.CanExecute(null));
        }
    }

    [Fact]
    public async Task Parse_without_ship_ini_shows_the_error_and_leaves_the_tabs_empty()
    {
        var (rig, editor) = ParsedJob(withShipIni: false);
        await using var _ = rig;

        Assert.Contains("ship.ini", Assert.Single(rig.Dialogs.Errors));
        Assert.Empty(editor.Tabs.OfType<StructuralViewModel>().Single().FabricatedBuiltUpList);
    }

    [Fact]
    public void The_add_dialogs_open_an_item_on_the_list_entry_of_its_colour_and_keep_it()
    {
        // Grey is the second entry in the colour list, so it becomes the selected item when the
        // dialog opens.
        var plate = new PlatesModel { Color = "Grey" };
        var plates = new AddFramePlatesViewModel();
        plates.OnDialogOpened(new DialogParameters { { "VendorType", true }, { "PlatesModel", plate } });
        Assert.Same(plates.ColorItems[1], plates.SelectedColorItem);
        Assert.Equal(["Red Oxide", "Grey", "Galvanized"], plates.ColorItems.Select(c => c.Name));

        var bolt = new BoltsFastenersModel { Color = "Black" };
        var bolts = new AddFrameBoltsFastenersViewModel();
        bolts.OnDialogOpened(new DialogParameters { { "VendorType", true }, { "BoltsFastenersModel", bolt } });
        // Add on the bolts dialog leaves the item's own colour unchanged.
        bolts.AddCommand.Execute(null);
        Assert.Equal("Black", bolt.Color);
    }

    [Theory]
    [InlineData("10'6\"", "2.2", 3200.4, 1.0)]
    [InlineData("126", "22", 3200.4, 10.0)]
    [InlineData("ten feet", "heavy", 1000.0, 7.0)]
    [InlineData("", "", 1000.0, 7.0)]
    public void The_add_dialog_reads_imperial_text_back_and_keeps_the_number_on_text_it_cannot_read(
        string feetInches, string pounds, double mm, double kg)
    {
        // Starting from 1000 mm and 7 kg, "126" reads as 126 in → 3200.4 mm and "22" as 22 lb → 10
        // kg; unreadable or empty text leaves 1000 and 7 unchanged.
        var dialog = new AddFramePlatesViewModel();
        dialog.PlatesModelObj.Length = 1000;
        dialog.PlatesModelObj.Weight = 7;
        dialog.PlatesModelObj.LengthFt = feetInches;
        dialog.PlatesModelObj.UnitWeightLb = pounds;

        dialog.LengthMmConverterCommand.Execute(null);
        dialog.WeightKgConverterCommand.Execute(null);

        Assert.Equal(mm, dialog.PlatesModelObj.Length, 6);
        Assert.Equal(kg, dialog.PlatesModelObj.Weight!.Value, 6);
    }
}
