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
        rig.JoinServices(registry => registry.Register(typeof(BOMEditorViewModel), typeof(BOMEditorViewModel)));
        var dialogs = rig.Dialogs;
        var plates = rig.Get<BOMEditorViewModel>().Tabs.OfType<PlatesViewModel>().Single();
        plates.SelectedVendor = "Import";
        var add = (IAsyncCommand)plates.AddFramePlatesCommand;

        dialogs.Host<AddFramePlatesViewModel>("AddFramePlatesView", d => d.CancelCommand.Execute(null));
        dialogs.Host<AddFramePlatesViewModel>("AddFramePlatesView", d =>
        {
            d.PlatesModelObj.Mark = "P-1";
            d.PlatesModelObj.Weight = 10;
            d.PlatesModelObj.Length = 3213.1;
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
            d.WeightKgConverterCommand.Execute(null);
            d.LengthMmConverterCommand.Execute(null);
            d.AddCommand.Execute(null);
        });
        await add.ExecuteAsync(plates);
        Assert.Empty(plates.PlatesList!);
        await add.ExecuteAsync(plates);
        await add.ExecuteAsync(plates);

        Assert.All(dialogs.Shown, o => Assert.Equal("AddFramePlatesView", o.Name));
        Assert.False(dialogs.Shown[0].Parameters.GetValue<bool>("VendorType"));
        Assert.Equal(["P-1", "P-2"], plates.PlatesList!.Select(p => p.Mark));
        PlatesModel first = plates.PlatesList[0], second = plates.PlatesList[1];
        Assert.Equal(("Import", "Galvanized", "22", "10'6-8\""), (first.Vendor, first.Color, first.UnitWeightLb, first.LengthFt));
        Assert.Equal(5, second.Weight!.Value, 6);
        Assert.Equal(3200.4, second.Length, 6);

        plates.FilterTextPlatesList = "p-2";
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([second], plates.PlatesList);
        plates.FilterTextPlatesList = "";
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([first, second], plates.PlatesList);

        Assert.False(plates.DuplicateFramePlatesCommand.CanExecute(plates));
        first.IsChecked = true;
        Assert.True(plates.DuplicateFramePlatesCommand.CanExecute(plates));
        plates.DuplicateFramePlatesCommand.Execute(plates);
        var copy = plates.PlatesList[2];
        Assert.Equal(("P-1", false), (copy.Mark, copy.IsChecked));
        Assert.NotSame(first, copy);

        plates.RemoveFramePlatesCommand.Execute(plates);
        plates.FilterPlatesListCommand.Execute(null);
        Assert.Equal([second, copy], plates.PlatesList);
    }

    [Theory]
    [InlineData("10'6\"", "2.2", 3200.4, 1.0)]
    [InlineData("126", "22", 3200.4, 10.0)]
    [InlineData("ten feet", "heavy", 1000.0, 7.0)]
    [InlineData("", "", 1000.0, 7.0)]
    public void The_add_dialog_reads_imperial_text_back_and_keeps_the_number_on_text_it_cannot_read(
        string feetInches, string pounds, double mm, double kg)
    {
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
