/*
 * Tests the drawing print dialog and the DXF-to-PDF converter through DrawingsRig, using tiny DXF
 * files and reading the written PDFs back as text. The save and folder pickers are answered
 * through their static NextAnswer. Dispose clears those answers after each test so one test's
 * answer cannot carry into the next. Messages are awaited in order through the rig's recorded
 * notifications. A close listener records whether Submit closed the dialog.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Utilities;
using Microsoft.Win32;

namespace BraleRa.Wpf.Tests.Drawings;

public class DrawingPrintTests : IDisposable
{
    /// <summary>
    /// Output file names begin with the current date in this form, so expected names are built the
    /// same way.
    /// </summary>
    private static string Today => DateTime.Now.ToString("yyyyMMdd");

    public void Dispose()
    {
        SaveFileDialog.NextAnswer = null;
        OpenFolderDialog.NextAnswer = null;
    }

    [Fact]
    public async Task ChosenDrawings_PrintToOneCombinedPdf_OnTheChosenPaper()
    {
        await using var rig = new DrawingsRig();
        rig.AddListedFile("A1.dxf", Cad.Line(0, 0, 100, 50));
        rig.AddListedFile("E1.dxf", Cad.Line(0, 0, 20, 40));
        rig.AddListedFile("E2.dxf", Cad.Line(5, 5, 6, 60));
        var tab = rig.NewTab();
        await tab.GetDataAsync();
        // Create PDF only opens DrawingPrintView; the test takes the parameters it was given and
        // passes them to a freshly resolved print dialog.
        tab.SelectDrawingsCommand.Execute(null);
        await ((IAsyncCommand)tab.CreatePdfCommand).ExecuteAsync(null);
        var (name, parameters) = rig.Dialogs.Shown.Single();
        Assert.Equal("DrawingPrintView", name);

        var print = rig.NewPrintDialog();
        ButtonResult? closed = null;
        DialogUtilities.InitializeListener(print, r => closed = r.Result);
        print.OnDialogOpened(parameters);
        // Tabloid is 17 × 11 in, and at 72 points per inch that gives the 1224 × 792 pages checked
        // below.
        print.SelectedPaperSize = PaperSize.Tabloid17X11;
        var output = Path.Combine(rig.Root, "out", "drawings.pdf");
        Directory.CreateDirectory(Path.GetDirectoryName(output)!);
        SaveFileDialog.NextAnswer = output;

        print.SubmitCommand.Execute(null);

        Assert.Equal("PDF file(s) created successfully.", await rig.Notes.NextAsync());
        // This checks the name offered in the save dialog, not the path the test chose.
        Assert.Equal($"{Today} ErecDwgs.pdf", SaveFileDialog.LastSuggested);
        // A successful submit closes the dialog with Cancel.
        Assert.Equal(ButtonResult.Cancel, closed);
        var pdf = Cad.ReadPdf(output);
        // One page a chosen drawing (E1, E2), 17 x 11 inches in points.
        Assert.Equal([(1224, 792), (1224, 792)], Cad.Pages(pdf));
        // Each drawing holds one LINE, which becomes one PDF "l" operator, so two pages give
        // exactly two.
        Assert.Equal(2, pdf.Split(" l\n").Length - 1);
    }

    /// <summary>
    /// The paper size prints at the width and height (inches) that its picker name gives; with
    /// one PDF a drawing, the file in the chosen folder is named after the date and the drawing.
    /// </summary>
    [Theory]
    [InlineData(PaperSize.Letter11X8P5, "Letter 11 x 8.5", 792, 612)]
    public async Task PaperSize_SetsThePageSizeOfEachSeparatePdf(PaperSize size, string pickerName, double width, double height)
    {
        await using var rig = new DrawingsRig();
        var drawing = Cad.Write(rig.JobFolder, "A1.dxf", Cad.Line(0, 0, 100, 50));
        var print = rig.NewPrintDialog();
        print.OnDialogOpened(new DialogParameters { { "DrawingFiles", new[] { drawing } } });
        Assert.Contains(new KeyValuePair<PaperSize, string>(size, pickerName), print.PaperSizes);
        print.SelectedPaperSize = size;
        // With separate PDFs the destination is a folder, so the folder picker is answered instead
        // of the save picker.
        print.CombineIntoOnePdf = false;
        OpenFolderDialog.NextAnswer = Directory.CreateDirectory(Path.Combine(rig.Root, "out")).FullName;

        print.SubmitCommand.Execute(null);

        Assert.Equal("PDF file(s) created successfully.", await rig.Notes.NextAsync());
        var pdf = Cad.ReadPdf(Path.Combine(OpenFolderDialog.NextAnswer, $"{Today} A1.pdf"));
        // Letter 11 × 8.5 in at 72 points per inch is 792 × 612.
        Assert.Equal([(width, height)], Cad.Pages(pdf));
    }

    /// <summary>Monochrome prints every line black; otherwise a line keeps its DXF colour.</summary>
    [Theory]
    [InlineData(true, "0 0 0 RG")]
    [InlineData(false, "1 0 0 RG")]
    public async Task Monochrome_DrawsLinesBlackInsteadOfTheirColour(bool monochrome, string strokeColour)
    {
        await using var rig = new DrawingsRig();
        // DXF colour 1 is red, which shows up as the stroke colour 1 0 0 RG when monochrome is
        // off.
        var drawing = Cad.Write(rig.JobFolder, "E1.dxf", Cad.Line(0, 0, 100, 50, color: 1));
        var print = rig.NewPrintDialog();
        print.OnDialogOpened(new DialogParameters { { "DrawingFiles", new[] { drawing } } });
        print.ConvertToMonochrome = monochrome;
        SaveFileDialog.NextAnswer = Path.Combine(rig.Root, "e1.pdf");

        print.SubmitCommand.Execute(null);

        Assert.Equal("PDF file(s) created successfully.", await rig.Notes.NextAsync());
        Assert.Contains(strokeColour, Cad.ReadPdf(SaveFileDialog.NextAnswer));
    }

    /// <summary>
    /// Submit with no drawings does nothing and leaves the dialog open; a cancelled save dialog
    /// writes nothing; a file that is not an ASCII DXF ends in the error message.
    /// </summary>
    [Theory]
    [InlineData(null, true, null, false)]
    [InlineData("LINE", false, null, true)]
    [InlineData("not a drawing\nat all\n", true, "Error while converting DXF(s) to PDF(s).", true)]
    public async Task Submit_ErrorPaths(string? content, bool answered, string? message, bool closes)
    {
        await using var rig = new DrawingsRig();
        // No content gives an empty file list, "LINE" gives a valid drawing, and any other text is
        // written as-is to a .dxf file.
        var files = content is null ? Array.Empty<string>()
            : [Cad.Write(rig.JobFolder, "E1.dxf", content == "LINE" ? Cad.Line(0, 0, 1, 1) : content)];
        var print = rig.NewPrintDialog();
        ButtonResult? closed = null;
        DialogUtilities.InitializeListener(print, r => closed = r.Result);
        print.OnDialogOpened(new DialogParameters { { "DrawingFiles", files } });
        var output = Path.Combine(rig.Root, "out.pdf");
        SaveFileDialog.NextAnswer = answered ? output : null;

        print.SubmitCommand.Execute(null);

        // When no message is expected, nothing at all may have been shown.
        if (message is null)
            Assert.Empty(rig.Notes.All);
        else
            Assert.Equal(message, await rig.Notes.NextAsync());
        // Only the case with no drawings leaves the dialog open; a cancelled save and a failed
        // conversion both close it with Cancel.
        Assert.Equal(closes ? ButtonResult.Cancel : null, closed);
        // Whenever no message is expected, nothing may have been written to the output path.
        Assert.False(message is null && File.Exists(output));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Converter_WithoutDestination_Throws(bool singleFile)
    {
        await using var rig = new DrawingsRig();
        var drawing = Cad.Write(rig.JobFolder, "E1.dxf", Cad.Line(0, 0, 1, 1));
        // An empty destination is rejected with the same message whether singleFile is true or
        // false.
        var converter = new DxfToPdfConverter(new DxfToPdfConverter.Parameters([drawing], 11, 8.5f, singleFile, true, ""));

        var e = await Assert.ThrowsAsync<ArgumentException>(() => converter.ConvertAsync());
        Assert.Equal("Destination file is required.", e.Message);
    }
}
