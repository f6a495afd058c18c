// Stands in for DxfReader / CadReader of the commercial CAD library WW.Cad (not served): reads an ASCII DXF file
// (group code / value line pairs): $TILEMODE from the header, layer colours, blocks, and the entities LINE, CIRCLE,
// ARC, LWPOLYLINE, POLYLINE/VERTEX, TEXT, MTEXT (its text as written), INSERT and DIMENSION (drawn through its
// block). Other entities are skipped. Binary DXF and DWG files are not read.
using System.Globalization;
using System.IO;
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.IO;

public static class CadReader
{
    /// <summary>
    /// Every file goes to the ASCII DXF parser here, whatever its extension, whereas the library's
    /// CadReader also opens DWG files; a DWG file fails at its first line, which is not a group
    /// code, so the constructor throws InvalidDataException.
    /// </summary>
    public static DxfModel Read(string filename) => DxfReader.Read(filename);
}

public class DxfReader
{
    private readonly List<(int Code, string Value)> _pairs = new();
    private int _index;

    private DxfReader(string[] lines)
    {
        for (var i = 0; i + 1 < lines.Length; i += 2)
        {
            if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var code))
                throw new InvalidDataException($"Not an ASCII DXF file: line {i + 1} is not a group code.");
            _pairs.Add((code, lines[i + 1].Trim()));
        }
    }

    public static DxfModel Read(string filename)
    {
        var lines = File.ReadAllLines(filename, System.Text.Encoding.Latin1);
        return new DxfReader(lines).ReadModel();
    }

    private bool IsAt(string name) => _index < _pairs.Count && _pairs[_index].Code == 0 && _pairs[_index].Value == name;

    private DxfModel ReadModel()
    {
        var model = new DxfModel();
        while (_index < _pairs.Count)
        {
            if (!IsAt("SECTION"))
            {
                _index++;
                continue;
            }
            var name = _index + 1 < _pairs.Count ? _pairs[_index + 1].Value : string.Empty;
            _index += 2;
            switch (name)
            {
                case "HEADER":
                    ReadHeader(model);
                    break;
                case "TABLES":
                    ReadLayers(model);
                    break;
                case "BLOCKS":
                    ReadBlocks(model);
                    break;
                case "ENTITIES":
                    model.Entities.AddRange(ReadEntities("ENDSEC"));
                    break;
                default:
                    while (_index < _pairs.Count && !IsAt("ENDSEC"))
                        _index++;
                    break;
            }
        }

        if (model.Entities.Any(e => e.PaperSpace))
            model.ActiveLayout = new DxfLayout();
        return model;
    }

    private void ReadHeader(DxfModel model)
    {
        string? variable = null;
        for (; _index < _pairs.Count && !IsAt("ENDSEC"); _index++)
        {
            var (code, value) = _pairs[_index];
            if (code == 9)
                variable = value;
            else if (variable == "$TILEMODE" && code == 70)
                model.Header.ShowModelSpace = value != "0";
        }
    }

    private void ReadLayers(DxfModel model)
    {
        while (_index < _pairs.Count && !IsAt("ENDSEC"))
        {
            if (IsAt("LAYER"))
            {
                var record = ReadRecord();
                var layer = new DxfLayer { Name = Text(record, 2) ?? "0", ColorIndex = (short)System.Math.Abs(Int(record, 62, 7)) };
                model.Layers.Add(layer);
            }
            else
            {
                _index++;
            }
        }
    }

    private void ReadBlocks(DxfModel model)
    {
        while (_index < _pairs.Count && !IsAt("ENDSEC"))
        {
            if (!IsAt("BLOCK"))
            {
                _index++;
                continue;
            }
            var record = ReadRecord();
            var block = new DxfBlock { Name = Text(record, 2) ?? string.Empty, BasePoint = Point(record, 10) };
            block.Entities.AddRange(ReadEntities("ENDBLK"));
            model.Blocks.Add(block);
        }
    }

    /// <summary>The pairs of the record at the current code 0, up to the next code 0.</summary>
    private List<(int Code, string Value)> ReadRecord()
    {
        var record = new List<(int, string)> { _pairs[_index++] };
        while (_index < _pairs.Count && _pairs[_index].Code != 0)
            record.Add(_pairs[_index++]);
        return record;
    }

    private List<DxfEntity> ReadEntities(string end)
    {
        var entities = new List<DxfEntity>();
        while (_index < _pairs.Count && !IsAt(end) && !IsAt("ENDSEC"))
        {
            if (_pairs[_index].Code != 0)
            {
                _index++;
                continue;
            }
            var record = ReadRecord();
            var entity = CreateEntity(record[0].Value, record);
            if (entity is DxfLwPolyline polyline && record[0].Value == "POLYLINE")
            {
                while (IsAt("VERTEX"))
                {
                    var vertex = ReadRecord();
                    polyline.Vertices.Add(new Point2D(Double(vertex, 10), Double(vertex, 20)));
                }
                if (IsAt("SEQEND"))
                    ReadRecord();
            }
            if (entity == null)
                continue;
            entity.Layer = Text(record, 8) ?? "0";
            entity.Color = EntityColor.FromDxfCode((short)Int(record, 62, 256));
            entity.PaperSpace = Int(record, 67, 0) == 1;
            entity.Extrusion = new Vector3D(Double(record, 210), Double(record, 220), Double(record, 230, 1));
            entities.Add(entity);
        }
        if (IsAt(end) && end != "ENDSEC")
            ReadRecord();
        return entities;
    }

    private static DxfEntity? CreateEntity(string type, List<(int Code, string Value)> record)
    {
        switch (type)
        {
            case "LINE":
                return new DxfLine { Start = Point(record, 10), End = Point(record, 11) };
            case "CIRCLE":
                return new DxfCircle { Center = Point(record, 10), Radius = Double(record, 40) };
            case "ARC":
                return new DxfArc { Center = Point(record, 10), Radius = Double(record, 40), StartAngle = Double(record, 50), EndAngle = Double(record, 51) };
            case "LWPOLYLINE":
            {
                var polyline = new DxfLwPolyline { Closed = (Int(record, 70, 0) & 1) == 1, Elevation = Double(record, 38) };
                // Each vertex starts with its code 10; the code 20 after it is that vertex's Y.
                foreach (var (code, value) in record)
                {
                    if (code == 10)
                        polyline.Vertices.Add(new Point2D(ParseDouble(value), 0));
                    else if (code == 20 && polyline.Vertices.Count > 0)
                        polyline.Vertices[^1] = new Point2D(polyline.Vertices[^1].X, ParseDouble(value));
                }
                return polyline;
            }
            case "POLYLINE":
                return new DxfLwPolyline { Closed = (Int(record, 70, 0) & 1) == 1, Elevation = Double(record, 30) };
            case "TEXT":
            {
                // Aligned text (codes 72/73 not 0) is placed at its second point.
                var aligned = Int(record, 72, 0) != 0 || Int(record, 73, 0) != 0;
                return new DxfText
                {
                    Text = Text(record, 1) ?? string.Empty,
                    Position = aligned && record.Any(p => p.Code == 11) ? Point(record, 11) : Point(record, 10),
                    Height = Double(record, 40, 1),
                    Rotation = Double(record, 50)
                };
            }
            case "MTEXT":
            {
                var height = Double(record, 40, 1);
                var rotation = record.Any(p => p.Code == 11)
                    ? System.Math.Atan2(Double(record, 21), Double(record, 11)) * 180 / System.Math.PI
                    : Double(record, 50);
                var text = string.Concat(record.Where(p => p.Code == 3).Select(p => p.Value)) + (Text(record, 1) ?? string.Empty);
                var position = Point(record, 10);
                // Attachment 1-3 is at the top of the text: its baseline is one text height lower.
                if (Int(record, 71, 1) <= 3)
                {
                    var angle = rotation * System.Math.PI / 180;
                    position += new Vector3D(System.Math.Sin(angle) * height, -System.Math.Cos(angle) * height, 0);
                }
                return new DxfText { Text = text, Position = position, Height = height, Rotation = rotation };
            }
            case "INSERT":
                return new DxfInsert
                {
                    BlockName = Text(record, 2) ?? string.Empty,
                    InsertionPoint = Point(record, 10),
                    ScaleFactor = new Vector3D(Double(record, 41, 1), Double(record, 42, 1), Double(record, 43, 1)),
                    Rotation = Double(record, 50)
                };
            case "DIMENSION":
                return new DxfInsert { BlockName = Text(record, 2) ?? string.Empty };
            default:
                return null;
        }
    }

    private static string? Text(List<(int Code, string Value)> record, int code) =>
        record.Where(p => p.Code == code).Select(p => p.Value).FirstOrDefault();

    private static double ParseDouble(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);

    private static double Double(List<(int Code, string Value)> record, int code, double fallback = 0)
    {
        var text = Text(record, code);
        return text == null ? fallback : ParseDouble(text);
    }

    private static int Int(List<(int Code, string Value)> record, int code, int fallback)
    {
        var text = Text(record, code);
        return text == null ? fallback : int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    private static Point3D Point(List<(int Code, string Value)> record, int xCode) =>
        new(Double(record, xCode), Double(record, xCode + 10), Double(record, xCode + 20));
}
