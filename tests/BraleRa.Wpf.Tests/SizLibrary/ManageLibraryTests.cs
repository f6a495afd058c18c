/*
 * Tests the Manage Library flow started from JobControlViewModel. Two scripted dialogs are hosted
 * before the command runs. The Manage script opens the nested Edit dialog for "B kept", which adds
 * picked files, then deletes "A dropped" once the confirmation is answered Yes. Afterwards the
 * libraries and their files are read back from the portal through ISizLibraryService.
 */
using System.Text;
using BraleRa.Wpf.Infrastructure;
using BraleRa.Wpf.ViewModels.SizLibrary;
using Microsoft.Win32;
using static BraleRa.Wpf.Tests.SizLibrary.SizLibraryHost;

namespace BraleRa.Wpf.Tests.SizLibrary;

public class ManageLibraryTests
{
    [Fact]
    public async Task Manage_ListsTheLibraries_EditAddsThePickedFiles_DeleteRemovesOne()
    {
        await using var host = await StartAsync();
        var kept = await host.AddLibraryAsync("B kept", ("DS_A.SIZ", "a\r\n"), ("DS_B.SIZ", "b\r\n"));
        var dropped = await host.AddLibraryAsync("A dropped", ("X.SIZ", "x"));
        var picked = Directory.CreateDirectory(Path.Combine(host.Root, "picked")).FullName;
        foreach (var (name, text) in new[] { ("DS_A.SIZ", "a\n"), ("DS_B.SIZ", "b2\r\n"), ("DS_C.SIZ", "c") })
            File.WriteAllText(Path.Combine(picked, name), text);
        // The next Add Files pick gets these paths, sorted so the statuses appear in a known
        // order.
        OpenFileDialog.NextPick = Directory.GetFiles(picked).Order().ToArray();

        host.Dialogs.Host<EditLibraryViewModel>("EditLibraryView", async vm =>
        {
            await Until(() => !vm.IsBusy);
            Assert.Equal((true, "B kept"), (vm.IsEditMode, vm.LibraryName));
            vm.AddFilesCommand.Execute(null);
            // DS_A "a\n" against the library's "a\r\n" counts as identical and is left unchecked;
            // DS_B's content differs and DS_C is new.
            Assert.Equal(["DS_A.SIZ Identical False", "DS_B.SIZ Overwrite True", "DS_C.SIZ New True"],
                vm.Files.Select(f => $"{f.FileName} {f.Status} {f.IsChecked}"));
            await ((IAsyncCommand)vm.SaveCommand).ExecuteAsync(null);
        });
        host.Dialogs.Host<ManageLibraryViewModel>("ManageLibraryView", async vm =>
        {
            await Until(() => !vm.IsBusy);
            Assert.Equal(["A dropped", "B kept"], vm.Libraries.Select(l => l.Name));
            // Last() is "B kept" because the list is sorted by name; this opens EditLibraryView
            // and runs the script above.
            await ((IAsyncCommand)vm.EditLibraryCommand).ExecuteAsync(vm.Libraries.Last());
            // Set before the delete so that its confirmation is answered Yes.
            host.Dialogs.Press = ButtonIDs.YES;
            await ((IAsyncCommand)vm.DeleteLibraryCommand).ExecuteAsync(vm.Libraries.First());
            Assert.Equal(["B kept"], vm.Libraries.Select(l => l.Name));
            vm.CloseCommand.Execute(null);
        });

        var control = host.Container.Resolve<JobControlViewModel>();
        await ((IAsyncCommand)control.ManageLibraryCommand).ExecuteAsync(null);
        await host.Dialogs.DoneAsync();

        Assert.Equal(["B kept"], (await host.Libraries.GetAllSizLibrariesAsync()).Select(l => l.Name));
        // DS_A keeps the library's bytes because it was unchecked; DS_B is replaced and DS_C is
        // added.
        Assert.Equal(["DS_A.SIZ a\r\n", "DS_B.SIZ b2\r\n", "DS_C.SIZ c"],
            (await host.Libraries.GetSizLibraryFilesAsync(kept)).Select(f => $"{f.FileName} {Encoding.UTF8.GetString(f.Content!)}"));
        // The deleted library's files are gone as well.
        Assert.Empty(await host.Libraries.GetSizLibraryFilesAsync(dropped));
        Assert.Contains("A dropped", Assert.Single(host.Dialogs.Confirms));
        Assert.Empty(host.Dialogs.Errors);
    }
}
