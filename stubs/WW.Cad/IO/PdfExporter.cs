// Stands in for PdfExporter of the commercial CAD library WW.Cad (not served): writes a PDF with one page per
// DrawPage call, the model-space entities drawn as stroked lines (and text in Helvetica) through the given transform
// (drawing units to points). The PDF is written by hand: a page tree, one content stream per page, the xref table.
using System.Drawing.Printing;
using System.IO;
using System.Globalization;
using System.Text;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Math;

namespace WW.Cad.IO;

public class PdfExporter
{
    private sealed class PdfGraphicsFactory : IWireframeGraphicsFactory2
    {
        public StringBuilder Content { get; } = new("1 J 1 j 0.25 w\n");

        public void CreatePolyline(ArgbColor color, IReadOnlyList<Point3D> points, bool closed)
        {
            if (points.Count < 2)
                return;
            Content.Append(Color(color)).Append(" RG\n");
            for (var i = 0; i < points.Count; i++)
                Content.Append(Number(points[i].X)).Append(' ').Append(Number(points[i].Y)).Append(i == 0 ? " m\n" : " l\n");
            Content.Append(closed ? "s\n" : "S\n");
        }

        public void CreateText(ArgbColor color, Point3D position, double height, double rotation, string text)
        {
            if (height <= 0)
                return;
            var cos = System.Math.Cos(rotation);
            var sin = System.Math.Sin(rotation);
            var escaped = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                    escaped.Append('\\');
                escaped.Append(c > 255 || char.IsControl(c) ? '?' : c);
            }
            // The font is 1 unit high and scaled by the text matrix, so very small heights still print.
            Content.Append(Color(color)).Append(" rg BT /F1 1 Tf ")
                .Append(Number(cos * height)).Append(' ').Append(Number(sin * height)).Append(' ')
                .Append(Number(-sin * height)).Append(' ').Append(Number(cos * height)).Append(' ')
                .Append(Number(position.X)).Append(' ').Append(Number(position.Y))
                .Append(" Tm (").Append(escaped).Append(") Tj ET\n");
        }

        private static string Color(ArgbColor c) => $"{Number(c.R / 255.0)} {Number(c.G / 255.0)} {Number(c.B / 255.0)}";
    }

    private const int CatalogObject = 1;
    private const int PagesObject = 2;
    private const int FontObject = 3;

    private readonly Stream _stream;
    private readonly Dictionary<int, long> _offsets = new();
    private readonly List<int> _pages = new();
    private long _position;
    private int _nextObject = 4;

    public PdfExporter(Stream stream)
    {
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        Write("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
    }

    /// <summary>Adds a page of the given paper size (hundredths of an inch) with the model-space entities.</summary>
    public void DrawPage(DxfModel model, GraphicsConfig config, Matrix4D to2DTransform, PaperSize paperSize)
    {
        var factory = new PdfGraphicsFactory();
        new DrawContext(model, config, factory).DrawEntities(to2DTransform, null);

        var content = factory.Content.ToString();
        var contentObject = WriteObject($"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}endstream");
        var width = Number(paperSize.Width / 100.0 * 72);
        var height = Number(paperSize.Height / 100.0 * 72);
        _pages.Add(WriteObject(
            $"<< /Type /Page /Parent {PagesObject} 0 R /MediaBox [0 0 {width} {height}] " +
            $"/Resources << /Font << /F1 {FontObject} 0 R >> >> /Contents {contentObject} 0 R >>"));
    }

    /// <summary>Writes the page tree, catalog, cross-reference table and trailer; the stream stays open.</summary>
    public void EndDocument()
    {
        WriteObject("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>", FontObject);
        var kids = string.Join(" ", _pages.Select(p => $"{p} 0 R"));
        WriteObject($"<< /Type /Pages /Kids [{kids}] /Count {_pages.Count} >>", PagesObject);
        WriteObject($"<< /Type /Catalog /Pages {PagesObject} 0 R >>", CatalogObject);

        var xref = _position;
        var count = _nextObject;
        var table = new StringBuilder($"xref\n0 {count}\n0000000000 65535 f \n");
        for (var i = 1; i < count; i++)
            table.Append(_offsets[i].ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
        table.Append($"trailer\n<< /Size {count} /Root {CatalogObject} 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        Write(table.ToString());
        _stream.Flush();
    }

    private int WriteObject(string body, int? number = null)
    {
        var objectNumber = number ?? _nextObject++;
        _offsets[objectNumber] = _position;
        Write($"{objectNumber} 0 obj\n{body}\nendobj\n");
        return objectNumber;
    }

    private void Write(string text)
    {
        var bytes = Encoding.Latin1.GetBytes(text);
        _stream.Write(bytes, 0, bytes.Length);
        _position += bytes.Length;
    }

    private static string Number(double value) =>
        double.IsFinite(value) ? System.Math.Round(value, 3).ToString("0.###", CultureInfo.InvariantCulture) : "0";
}
