/*
 * Drives the Drawings tab's view model through a test rig. Files go into the portal folder, the
 * job folder or straight into the tab's list, and the tab loads them either by opening the job
 * through the job data service or by calling GetDataAsync. The tests then run View, Refresh, the
 * selection buttons, search and Create PDF. Results are checked against the tab's collections, the
 * rig's recorded notes and the dialogs it recorded as shown.
 */
namespace BraleRa.Wpf.Tests.Drawings;

public class DrawingsTabTests
{
    /// <summary>
    /// One DXF line shared by tests whose drawing content does not matter. E1.dxf is written with
    /// this same text to both folders, so its two copies match.
    /// </summary>
    private static readonly string LineDxf = Cad.Line(0, 0, 100, 50);

    [Fact]
    public async Task OpeningAJob_ListsItsDrawingsWithThePortalsReviewState_AndViewOpensTheViewerOnOne()
    {
        await using var rig = new DrawingsRig();
        rig.AddServerFile("A1.dxf", LineDxf, "Approved");              // only in the portal folder
        rig.AddServerFile("E1.dxf", LineDxf, "Issued");                // in both, same content
        rig.AddServerFile("BOM.OUT", "report", "Unknown");             // not a drawing
        Cad.Write(rig.JobFolder, "E1.dxf", LineDxf);
        Cad.Write(rig.JobFolder, "E2.dxf", Cad.Line(0, 0, 10, 10));     // only in the job folder
        await rig.StartAsync();
        var tab = rig.NewTab();

        // Opening the job merges both folders. A1, only in the portal folder, keeps its portal
        // state Approved. E1, in both, keeps Issued. E2, only local, gets Unknown. BOM.OUT is left
        // out as not a drawing.
        await rig.JobData.OpenJobAsync(rig.JobFolder);

        Assert.Equal(
            new Dictionary<string, string> { ["A1.dxf"] = "Approved", ["E1.dxf"] = "Issued", ["E2.dxf"] = "Unknown" },
            tab.DrawingFiles.ToDictionary(f => f.Name, f => f.Status));
        // Every listed path points into the job folder, and A1, which existed only on the portal,
        // now exists on disk there after the opening.
        Assert.All(tab.DrawingFiles, f => Assert.Equal(Path.Combine(rig.JobFolder, f.Name), f.Path));
        Assert.True(File.Exists(Path.Combine(rig.JobFolder, "A1.dxf")));

        var e1 = tab.DrawingFiles.Single(f => f.Name == "E1.dxf");
        // View is run with the chosen file as its parameter, and the rig records the dialog name
        // with its parameters.
        await ((IAsyncCommand)tab.ViewCommand).ExecuteAsync(e1);

        var (name, parameters) = rig.Dialogs.Shown.Last();
        Assert.Equal("DxfView", name);
        // Assert.Same checks that the viewer receives the tab's own FileModel instance and
        // collection.
        Assert.Same(e1, parameters.GetValue<FileModel>("DefaultDrawingFile"));
        Assert.Same(tab.DrawingFiles, parameters.GetValue<IEnumerable<FileModel>>("DrawingFiles"));
    }

    [Fact]
    public async Task Refresh_ListsADrawingAddedToTheJobFolder()
    {
        await using var rig = new DrawingsRig();
        Cad.Write(rig.JobFolder, "E1.dxf", LineDxf);
        await rig.StartAsync();
        var tab = rig.NewTab();
        await rig.JobData.OpenJobAsync(rig.JobFolder);
        Cad.Write(rig.JobFolder, "E2.dxf", LineDxf);

        // Refresh takes no parameter and rescans the job folder, so E2, written after the job was
        // opened, is now listed after E1.
        await ((IAsyncCommand)tab.RefreshFilesCommand).ExecuteAsync(null);

        Assert.Contains("Files are refreshed.", rig.Notes.All);
        Assert.Equal(["E1.dxf", "E2.dxf"], tab.DrawingFiles.Select(f => f.Name));
    }

    /// <summary>
    /// The Approvals and Drawings buttons select by the whitelist's sheet rule (A and a number is
    /// an approval drawing) and set the header box: all, none or mixed (null).
    /// </summary>
    [Theory]
    [InlineData("Approvals", new[] { "A1.dxf", "A12.dxf", "E1.dxf", "AB.dxf" }, new[] { "A1.dxf", "A12.dxf" }, null)]
    [InlineData("Drawings", new[] { "A1.dxf", "A12.dxf", "E1.dxf", "AB.dxf" }, new[] { "E1.dxf", "AB.dxf" }, null)]
    [InlineData("Approvals", new[] { "a2.DXF", "A3.dxf" }, new[] { "a2.DXF", "A3.dxf" }, true)]
    [InlineData("Drawings", new[] { "A2.dxf" }, new string[0], false)]
    public async Task SelectionButtons_SelectApprovalOrErectionDrawings(string button, string[] names, string[] selected, bool? checkedAll)
    {
        await using var rig = new DrawingsRig();
        // Every drawing starts selected, so a button must also clear the selection of the drawings
        // it does not pick.
        foreach (var n in names)
            rig.AddListedFile(n, LineDxf).IsSelected = true;
        // BOM.OUT is listed but is not a drawing, so it must not appear in DrawingFiles.
        rig.AddListedFile("BOM.OUT", "report");
        var tab = rig.NewTab();
        await tab.GetDataAsync();

        (button == "Approvals" ? tab.SelectApprovalsCommand : tab.SelectDrawingsCommand).Execute(null);

        Assert.Equal(names, tab.DrawingFiles.Select(f => f.Name));
        Assert.Equal(selected, tab.DrawingFiles.Where(f => f.IsSelected).Select(f => f.Name));
        // In the first two rows, 2 of 4 drawings end up selected, so CheckedAll is null. In the
        // third, a2.DXF still counts as A and a number, so both are selected and CheckedAll is
        // true. In the fourth, Drawings finds none among A2 only, so CheckedAll is false.
        Assert.Equal(checkedAll, tab.CheckedAll);
    }

    /// <summary>The search box matches the file name or the full name of the last editor.</summary>
    [Theory]
    [InlineData("e1", new[] { "E1.dxf" })]
    [InlineData("ann dr", new[] { "A1.dxf", "E2.dxf" })]
    [InlineData("Bob", new string[0])]
    [InlineData(" ", new[] { "A1.dxf", "E1.dxf", "E2.dxf" })]
    public async Task Search_MatchesNameOrEditorsFullName(string search, string[] shown)
    {
        await using var rig = new DrawingsRig();
        // Ann is the last editor of A1 and E2. E1's editor id matches no listed employee, so E1
        // can match on its name only.
        var ann = Guid.NewGuid();
        rig.Auth.Employees = [new ALTENOR.Common.Dto.PersonDto { LogicalId = ann, FullName = "Ann Drafter" }];
        rig.AddListedFile("A1.dxf", LineDxf, ann);
        rig.AddListedFile("E1.dxf", LineDxf, Guid.NewGuid());
        rig.AddListedFile("E2.dxf", LineDxf, ann);
        var tab = rig.NewTab();
        await tab.GetDataAsync();

        // For example, "ann dr" matches Ann Drafter's full name and lists A1 and E2, while a
        // single space leaves all three shown.
        tab.SearchText = search;

        Assert.Equal(shown, tab.DrawingFilesView!.Cast<FileModel>().Select(f => f.Name));
    }

    [Fact]
    public async Task CreatePdf_WithNothingSelected_AsksForAFileAndOpensNoDialog()
    {
        await using var rig = new DrawingsRig();
        rig.AddListedFile("E1.dxf", LineDxf);
        var tab = rig.NewTab();
        await tab.GetDataAsync();

        // No file was marked selected, so the command only posts its note and opens no dialog.
        await ((IAsyncCommand)tab.CreatePdfCommand).ExecuteAsync(null);

        Assert.Equal(["Please select at least one file to create a PDF."], rig.Notes.All);
        Assert.Empty(rig.Dialogs.Shown);
    }
}
