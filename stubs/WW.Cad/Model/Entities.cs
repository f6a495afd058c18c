// Stands in for the entity classes of the commercial CAD library WW.Cad (not served): LINE, CIRCLE, ARC,
// (LW)POLYLINE (straight segments), TEXT/MTEXT and block references (INSERT, and DIMENSION through its block). Each entity
// turns itself into polylines and text for a graphics factory, under a transform.
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Math;

namespace WW.Cad.Model.Entities;

public abstract class DxfEntity
{
    public EntityColor Color { get; set; } = EntityColors.ByLayer;

    public string Layer { get; set; } = "0";

    /// <summary>Group code 67: the entity belongs to paper space.</summary>
    public bool PaperSpace { get; set; }

    /// <summary>Group codes 210/220/230; (0, 0, -1) is the usual mirrored case and is drawn mirrored in X.</summary>
    public Vector3D Extrusion { get; set; } = new(0, 0, 1);

    internal void Draw(DrawContext context, Matrix4D transform, ArgbColor? byBlockColor)
    {
        var color = context.ResolveColor(this, byBlockColor);
        var matrix = Extrusion.Z < 0 ? transform * Transformation4D.Scaling(-1, 1, -1) : transform;
        DrawCore(context, matrix, color);
    }

    internal abstract void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color);
}

public class DxfLine : DxfEntity
{
    public Point3D Start { get; set; }

    public Point3D End { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color) =>
        context.Polyline(color, new[] { Start, End }, transform, false);
}

public class DxfCircle : DxfEntity
{
    public Point3D Center { get; set; }

    public double Radius { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color) =>
        context.Polyline(color, context.Arc(Center, Radius, 0, 2 * System.Math.PI), transform, true);
}

public class DxfArc : DxfCircle
{
    /// <summary>Degrees, counter-clockwise from the X axis.</summary>
    public double StartAngle { get; set; }

    public double EndAngle { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color)
    {
        var start = StartAngle * System.Math.PI / 180;
        var end = EndAngle * System.Math.PI / 180;
        while (end <= start)
            end += 2 * System.Math.PI;
        context.Polyline(color, context.Arc(Center, Radius, start, end), transform, false);
    }
}

public class DxfLwPolyline : DxfEntity
{
    public List<Point2D> Vertices { get; } = new();

    public bool Closed { get; set; }

    public double Elevation { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color) =>
        context.Polyline(color, Vertices.Select(v => new Point3D(v.X, v.Y, Elevation)), transform, Closed);
}

public class DxfText : DxfEntity
{
    public string Text { get; set; } = string.Empty;

    /// <summary>The left end of the baseline.</summary>
    public Point3D Position { get; set; }

    public double Height { get; set; } = 1;

    /// <summary>Degrees, counter-clockwise.</summary>
    public double Rotation { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color)
    {
        if (string.IsNullOrWhiteSpace(Text))
            return;
        var angle = Rotation * System.Math.PI / 180;
        var direction = transform.Transform(new Vector3D(System.Math.Cos(angle), System.Math.Sin(angle), 0));
        var up = transform.Transform(new Vector3D(-System.Math.Sin(angle), System.Math.Cos(angle), 0) * Height);
        context.Factory.CreateText(color, transform.Transform(Position), up.Length, System.Math.Atan2(direction.Y, direction.X), Text);
    }
}

public class DxfInsert : DxfEntity
{
    public string BlockName { get; set; } = string.Empty;

    public Point3D InsertionPoint { get; set; }

    public Vector3D ScaleFactor { get; set; } = new(1, 1, 1);

    /// <summary>Degrees, counter-clockwise.</summary>
    public double Rotation { get; set; }

    internal override void DrawCore(DrawContext context, Matrix4D transform, ArgbColor color)
    {
        var block = context.Model.GetBlock(BlockName);
        if (block == null || context.Depth > 16)
            return;
        var blockTransform = transform
            * Transformation4D.Translation(InsertionPoint - Point3D.Zero)
            * Transformation4D.RotateZ(Rotation * System.Math.PI / 180)
            * Transformation4D.Scaling(ScaleFactor.X, ScaleFactor.Y, ScaleFactor.Z)
            * Transformation4D.Translation(Point3D.Zero - block.BasePoint);
        context.Depth++;
        foreach (var entity in block.Entities)
            entity.Draw(context, blockTransform, color);
        context.Depth--;
    }
}
