// Stands in for the drawing side of the commercial CAD library WW.Cad (not served): GraphicsConfig, the wireframe
// graphics factory and drawable interfaces, WireframeGraphics2Cache (the entities turned into drawables once, replayed
// into any factory), BoundsCalculator and DxfUtil.GetScaleTransform.
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Math;

namespace WW.Cad.Drawing;

public class GraphicsConfig : ICloneable
{
    /// <summary>White background; entities drawn in the background colour (e.g. white) are drawn black instead.</summary>
    public static readonly GraphicsConfig WhiteBackgroundCorrectForBackColor = new()
    {
        BackColor = System.Drawing.Color.White,
        CorrectColorForBackgroundColor = true
    };

    public System.Drawing.Color BackColor { get; set; } = System.Drawing.Color.Black;

    public bool CorrectColorForBackgroundColor { get; set; }

    public bool TryDrawingTextAsText { get; set; } = true;

    /// <summary>Line segments for a full circle (an arc gets its share).</summary>
    public int NoOfArcLineSegments { get; set; } = 72;

    public int NoOfSplineLineSegments { get; set; } = 32;

    /// <summary>Drawing units per hundred pixels as the caller sets it; the WPF lines are one pixel (DotsPerInch / 100) wide.</summary>
    public double DotsPerInch { get; set; } = 100;

    public object Clone() => MemberwiseClone();
}

/// <summary>Receives what the entities draw: polylines and text, in output coordinates.</summary>
public interface IWireframeGraphicsFactory2
{
    void CreatePolyline(ArgbColor color, IReadOnlyList<Point3D> points, bool closed);

    /// <summary>Text on a baseline starting at <paramref name="position"/>; rotation in radians.</summary>
    void CreateText(ArgbColor color, Point3D position, double height, double rotation, string text);
}

public interface IWireframeDrawable2
{
    void Draw(IWireframeGraphicsFactory2 graphicsFactory);
}

/// <summary>State passed down while entities draw themselves (inserts go one level deeper per block).</summary>
internal sealed class DrawContext
{
    public DrawContext(DxfModel model, GraphicsConfig config, IWireframeGraphicsFactory2 factory)
    {
        Model = model;
        Config = config;
        Factory = factory;
    }

    public DxfModel Model { get; }

    public GraphicsConfig Config { get; }

    public IWireframeGraphicsFactory2 Factory { get; }

    public int Depth { get; set; }

    public ArgbColor ResolveColor(DxfEntity entity, ArgbColor? byBlockColor)
    {
        var color = entity.Color.ColorType switch
        {
            ColorType.ByLayer => ArgbColor.FromColorIndex(Model.GetLayer(entity.Layer)?.ColorIndex ?? 7),
            ColorType.ByBlock => byBlockColor ?? ArgbColor.FromColorIndex(7),
            _ => ArgbColor.FromColorIndex(entity.Color.ColorIndex)
        };
        var back = Config.BackColor;
        if (Config.CorrectColorForBackgroundColor && color.R == back.R && color.G == back.G && color.B == back.B)
            color = back.GetBrightness() > 0.5 ? ArgbColor.FromRgb(0, 0, 0) : ArgbColor.FromRgb(255, 255, 255);
        return color;
    }

    public IEnumerable<Point3D> Arc(Point3D centre, double radius, double start, double end)
    {
        var segments = System.Math.Max(2, (int)System.Math.Ceiling(System.Math.Max(8, Config.NoOfArcLineSegments) * System.Math.Abs(end - start) / (2 * System.Math.PI)));
        for (var i = 0; i <= segments; i++)
        {
            var a = start + (end - start) * i / segments;
            yield return new Point3D(centre.X + radius * System.Math.Cos(a), centre.Y + radius * System.Math.Sin(a), centre.Z);
        }
    }

    public void Polyline(ArgbColor color, IEnumerable<Point3D> points, Matrix4D transform, bool closed) =>
        Factory.CreatePolyline(color, points.Select(transform.Transform).ToList(), closed);

    /// <summary>Draws the model-space entities, or those of the paper-space layout when one is given.</summary>
    public void DrawEntities(Matrix4D transform, DxfLayout? layout, Func<IWireframeGraphicsFactory2>? factoryPerEntity = null)
    {
        foreach (var entity in Model.Entities.Where(e => e.PaperSpace == (layout != null)))
            entity.Draw(factoryPerEntity == null ? this : new DrawContext(Model, Config, factoryPerEntity()), transform, null);
    }
}

public class WireframeGraphics2Cache
{
    private sealed class RecordedDrawable : IWireframeDrawable2, IWireframeGraphicsFactory2
    {
        private readonly List<Action<IWireframeGraphicsFactory2>> _calls = new();

        public void CreatePolyline(ArgbColor color, IReadOnlyList<Point3D> points, bool closed) =>
            _calls.Add(f => f.CreatePolyline(color, points, closed));

        public void CreateText(ArgbColor color, Point3D position, double height, double rotation, string text) =>
            _calls.Add(f => f.CreateText(color, position, height, rotation, text));

        public void Draw(IWireframeGraphicsFactory2 graphicsFactory)
        {
            foreach (var call in _calls)
                call(graphicsFactory);
        }
    }

    private readonly bool _excludePaperSpace;
    private readonly bool _createDrawablesForModelSpace;

    public WireframeGraphics2Cache(bool excludePaperSpace, bool createDrawablesForModelSpace)
    {
        _excludePaperSpace = excludePaperSpace;
        _createDrawablesForModelSpace = createDrawablesForModelSpace;
    }

    public GraphicsConfig Config { get; set; } = new();

    public List<IWireframeDrawable2> Drawables { get; } = new();

    /// <summary>One drawable per model-space entity, in the coordinates the transform gives.</summary>
    public void CreateDrawables(DxfModel model, Matrix4D transform)
    {
        Drawables.Clear();
        if (_createDrawablesForModelSpace)
            Create(model, transform, null);
    }

    /// <summary>One drawable per entity of the paper-space layout, untransformed.</summary>
    public void CreateDrawables(DxfModel model, DxfLayout layout)
    {
        Drawables.Clear();
        if (!_excludePaperSpace)
            Create(model, Matrix4D.Identity, layout);
    }

    private void Create(DxfModel model, Matrix4D transform, DxfLayout? layout)
    {
        new DrawContext(model, Config, new RecordedDrawable()).DrawEntities(transform, layout, () =>
        {
            var drawable = new RecordedDrawable();
            Drawables.Add(drawable);
            return drawable;
        });
    }
}

public class BoundsCalculator
{
    private sealed class BoundsFactory : IWireframeGraphicsFactory2
    {
        public Bounds3D Bounds { get; } = new();

        public void CreatePolyline(ArgbColor color, IReadOnlyList<Point3D> points, bool closed)
        {
            foreach (var point in points)
                Bounds.Update(point);
        }

        public void CreateText(ArgbColor color, Point3D position, double height, double rotation, string text)
        {
            // The text box is estimated: each character about 0.7 of the height wide.
            var width = 0.7 * height * text.Length;
            Bounds.Update(position);
            Bounds.Update(position + new Vector3D(width * System.Math.Cos(rotation), width * System.Math.Sin(rotation), 0));
            Bounds.Update(position + new Vector3D(-height * System.Math.Sin(rotation), height * System.Math.Cos(rotation), 0));
        }
    }

    public Bounds3D Bounds { get; private set; } = new();

    /// <summary>The bounds of the model-space entities.</summary>
    public void GetBounds(DxfModel model) => GetBounds(model, null);

    /// <summary>The bounds of the layout's entities (model space when the layout is null).</summary>
    public void GetBounds(DxfModel model, DxfLayout? layout)
    {
        var factory = new BoundsFactory();
        new DrawContext(model, new GraphicsConfig(), factory).DrawEntities(Matrix4D.Identity, layout);
        Bounds = factory.Bounds;
    }
}

public static partial class DxfUtil
{
    /// <summary>
    /// The transform that scales the box (from1, from2) uniformly to fit the box (to1, to2), keeping each axis's
    /// direction (a target box given top to bottom flips Y), and moves fromReference onto toReference.
    /// </summary>
    public static Matrix4D GetScaleTransform(Point3D from1, Point3D from2, Point3D fromReference, Point3D to1, Point3D to2, Point3D toReference)
    {
        var (scaleX, scaleY) = GetScales(from2.X - from1.X, from2.Y - from1.Y, to2.X - to1.X, to2.Y - to1.Y);
        return Transformation4D.Translation(toReference - Point3D.Zero)
               * Transformation4D.Scaling(scaleX, scaleY, 1)
               * Transformation4D.Translation(Point3D.Zero - fromReference);
    }

    internal static (double X, double Y) GetScales(double fromWidth, double fromHeight, double toWidth, double toHeight)
    {
        var sx = fromWidth == 0 ? double.PositiveInfinity : toWidth / fromWidth;
        var sy = fromHeight == 0 ? double.PositiveInfinity : toHeight / fromHeight;
        var scale = System.Math.Min(System.Math.Abs(sx), System.Math.Abs(sy));
        if (double.IsInfinity(scale))
            scale = 1;
        return (scale * (sx < 0 ? -1 : 1), scale * (sy < 0 ? -1 : 1));
    }
}
