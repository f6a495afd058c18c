/*
 * Converts a list of DXF drawings to PDF, either as pages of one document written to
 * DestinationPath or as one PDF per drawing inside the DestinationPath folder. ConvertAsync
 * chooses the path from Parameters. Both paths call DrawPage once per file on a worker thread.
 * DrawPage reads the model, builds a paper size and a transform that fits the model bounds inside
 * a half-inch margin, optionally recolors entities, and draws onto the exporter. Each exporter is
 * ended before its stream is disposed at scope exit, and progress reports a 1-based count of
 * finished files.
 */
using System.Drawing.Printing;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;

namespace BraleRa.Wpf.Utilities;

/// <summary>
/// Exports multiple DXF files into a single PDF file or separate PDF files
/// </summary>
public class DxfToPdfConverter
{
    /// <summary>
    /// Immutable settings snapshot; every conversion step reads paper size, color mode and paths
    /// from here.
    /// </summary>
    private readonly Parameters _parameters;

    public DxfToPdfConverter(Parameters parameters)
    {
        _parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
    }

    public async Task ConvertAsync(IProgress<int>? progress = null)
    {
        if (_parameters.IsGenerateSingleFile)
        {
            await GenerateSingleFileAsync(progress);
        }
        else
        {
            await GenerateMultipleFilesAsync(progress);
        }
    }

    private async Task GenerateMultipleFilesAsync(IProgress<int>? progress)
    {
        if (string.IsNullOrEmpty(_parameters.DestinationPath))
        {
            throw new ArgumentException("Destination file is required.");
        }

        // Starts at 1 so the first report after the first file is 1 and the last equals the file
        // count.
        var current = 1;
        foreach (var file in _parameters.Files)
        {
            // Prefix "Job" and file "C:\dwg\A1.dxf" give "Job A1.pdf" inside the destination
            // folder; File.Create then overwrites any existing file of that name.
            var path = Path.Combine(_parameters.DestinationPath, _parameters.FileNamePrefix + " " + Path.GetFileNameWithoutExtension(file) + ".pdf");
            await using var stream = File.Create(path);

            PdfExporter pdfExporter = new(stream);
            // Reading and drawing run off the caller's thread, but each file is awaited before the
            // next, so only one exporter is busy at a time.
            await Task.Run(() => DrawPage(file, pdfExporter));

            // Finishes this PDF before the await using disposes its stream at the end of the loop
            // iteration.
            pdfExporter.EndDocument();

            progress?.Report(current++);
        }
    }

    private async Task GenerateSingleFileAsync(IProgress<int>? progress)
    {
        if (string.IsNullOrEmpty(_parameters.DestinationPath))
        {
            throw new ArgumentException("Destination file is required.");
        }

        var current = 1;
        // In single-file mode DestinationPath is the full output file path, not a folder.
        await using var stream = File.Create(_parameters.DestinationPath);
        PdfExporter pdfExporter = new(stream);

        foreach (var file in _parameters.Files)
        {
            // Pages are drawn strictly one after another, so they appear in the order of Files and
            // the shared exporter is never used concurrently.
            await Task.Run(() => DrawPage(file, pdfExporter));
            progress?.Report(current++);
        }

        pdfExporter.EndDocument();
    }

    private void DrawPage(string file, PdfExporter pdfExporter)
    {
        // Read the DXF model
        DxfModel model = CadReader.Read(file);

        // Get the paper size and 2D transformation for the model bounds
        GetTransform(model, _parameters.PaperWidth, _parameters.PaperHeight, out PaperSize paperSize, out Matrix4D to2DTransform);

        // Apply monochrome color if needed
        if (_parameters.IsMonochrome)
        {
            ApplyMonochrome(model);
        }

        pdfExporter.DrawPage(model, GetGraphicsConfig(), to2DTransform, paperSize);
    }

    private static void GetTransform(DxfModel model, int outputPaperWidth, int outputPaperHeight, out PaperSize paperSize, out Matrix4D to2DTransform)
    {
        // Sizes are in hundredths of an inch, so 1100 x 850 is named "11x8.5" and converted back
        // to 11 x 8.5 inches for the layout.
        paperSize = new(string.Format($"{outputPaperWidth / 100f}x{outputPaperHeight / 100f}"), outputPaperWidth, outputPaperHeight);
        float width = paperSize.Width / 100f, height = paperSize.Height / 100f;
        // The margin is in inches; multiplying by 72 converts to points, so an 11 x 8.5 page maps
        // to the box (36,36)-(756,576) with top-center (396,576).
        var margin = 0.5f;

        BoundsCalculator boundsCalculator = new();
        boundsCalculator.GetBounds(model);
        var modelBounds = boundsCalculator.Bounds;

        // The scale transform maps the model's bounding box into that box and pins the model's
        // top-center to the page's top-center, so the drawing hangs from the top margin, centered
        // horizontally.
        to2DTransform = DxfUtil.GetScaleTransform(
            modelBounds.Corner1, modelBounds.Corner2, // Original points of the model
            new Point3D(modelBounds.Center.X, modelBounds.Corner2.Y, 0), // Original top-center (the top is the back)
            new Point3D(new Vector3D(margin, margin, 0) * 72), // New destination bottom-left location
            new Point3D(new Vector3D(width - margin, height - margin, 0) * 72), // New destination top right location
            new Point3D(new Vector3D(width / 2, height - margin, 0) * 72) // New destination top-center location
        );
    }

    /// <summary>
    /// Top-level entities are all set to White. Block entities keep an explicit ByColor color, and
    /// only their other color types are switched to White.
    /// </summary>
    private static void ApplyMonochrome(DxfModel model)
    {
        foreach (var entity in model.Entities)
        {
            entity.Color = EntityColors.White;
        }

        foreach (var block in model.Blocks)
        {
            foreach (var entity in block.Entities)
            {
                if (entity.Color.ColorType != ColorType.ByColor)
                {
                    entity.Color = EntityColors.White;
                }
            }
        }
    }

    /// <summary>
    /// A fixed configuration with a white background and 30 or 32 line segments per arc and spline,
    /// built fresh for each page.
    /// </summary>
    private static GraphicsConfig GetGraphicsConfig()
    {
        GraphicsConfig graphicsConfig = new()
        {
            BackColor = System.Drawing.Color.White,
            TryDrawingTextAsText = true,
            NoOfArcLineSegments = 30,
            NoOfSplineLineSegments = 32,
            CorrectColorForBackgroundColor = true
        };
        return graphicsConfig;
    }

    public class Parameters
    {
        public Parameters(
            IEnumerable<string> files,
            float paperWidth,
            float paperHeight,
            bool isGenerateSingleFile,
            bool isMonochrome,
            string destinationPath,
            string? fileNamePrefix = null)
        {
            Files = files;
            IsGenerateSingleFile = isGenerateSingleFile;
            IsMonochrome = isMonochrome;
            DestinationPath = destinationPath;
            FileNamePrefix = fileNamePrefix;

            // Round the paper size to 1/100th of an inch
            PaperWidth = (int)(paperWidth * 100d);
            // The int cast truncates, so 8.5 inches becomes 850 but 8.4999 becomes 849.
            PaperHeight = (int)(paperHeight * 100d);
        }

        /// <summary>
        /// Enumerated once per conversion; its order sets page order in single-file mode.
        /// </summary>
        public IEnumerable<string> Files { get; }

        /// <summary>
        /// The width of the paper in inches multiplied by 100
        /// </summary>
        public int PaperWidth { get; }

        /// <summary>
        /// The height of the paper in inches multiplied by 100
        /// </summary>
        public int PaperHeight { get; }

        public bool IsGenerateSingleFile { get; }

        public bool IsMonochrome { get; }

        /// <summary>
        /// A folder when writing separate files, a full file path when IsGenerateSingleFile is
        /// true.
        /// </summary>
        public string DestinationPath { get; }

        public string? FileNamePrefix { get; }
    }
}
