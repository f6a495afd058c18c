// Stands in for the WPF output of the commercial CAD library WW.Cad (not served): WpfWireframeGraphics3DUsingDrawingVisual
// collects what the drawables draw (lines one pixel wide, text) and puts it into a DrawingVisual of a VisualContainer
// on a canvas; DxfUtil.GetScaleWMMatrixTransform maps drawing coordinates to canvas pixels.
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using WW.Cad.Model.Objects;
using WW.Math;

namespace WW.Cad.Drawing.Wpf
{
    public class WpfWireframeGraphics3DUsingDrawingVisual
    {
        /// <summary>The element placed on the canvas that shows the drawing visuals.</summary>
        public class VisualContainer : FrameworkElement
        {
            public VisualContainer()
            {
                Visuals = new VisualCollection(this);
            }

            public VisualCollection Visuals { get; }

            protected override int VisualChildrenCount => Visuals.Count;

            protected override Visual GetVisualChild(int index) => Visuals[index];
        }

        private sealed class Factory : IWireframeGraphicsFactory2
        {
            private readonly WpfWireframeGraphics3DUsingDrawingVisual _owner;

            public Factory(WpfWireframeGraphics3DUsingDrawingVisual owner)
            {
                _owner = owner;
            }

            public void CreatePolyline(ArgbColor color, IReadOnlyList<Point3D> points, bool closed)
            {
                if (points.Count < 2)
                    return;
                if (!_owner._lines.TryGetValue(color, out var geometry))
                {
                    geometry = new StreamGeometry();
                    _owner._lines[color] = geometry;
                    _owner._contexts[color] = geometry.Open();
                }
                var context = _owner._contexts[color];
                context.BeginFigure(new Point(points[0].X, points[0].Y), false, closed);
                for (var i = 1; i < points.Count; i++)
                    context.LineTo(new Point(points[i].X, points[i].Y), true, false);
            }

            public void CreateText(ArgbColor color, Point3D position, double height, double rotation, string text)
            {
                // FormattedText takes em sizes up to about 35,000.
                if (height > 0 && height < 35000)
                    _owner._texts.Add((color, position, height, rotation, text));
            }
        }

        private readonly Dictionary<ArgbColor, StreamGeometry> _lines = new();
        private readonly Dictionary<ArgbColor, StreamGeometryContext> _contexts = new();
        private readonly List<(ArgbColor Color, Point3D Position, double Height, double Rotation, string Text)> _texts = new();

        public GraphicsConfig Config { get; set; } = new();

        public void EnableDrawablesUpdate()
        {
        }

        public void Clear()
        {
            foreach (var context in _contexts.Values)
                context.Close();
            _contexts.Clear();
            _lines.Clear();
            _texts.Clear();
        }

        public IWireframeGraphicsFactory2 CreateGraphicsFactory(DxfLayout? layout) => new Factory(this);

        /// <summary>Adds one DrawingVisual with everything drawn since the last Clear.</summary>
        public void Draw(VisualCollection visuals)
        {
            foreach (var context in _contexts.Values)
                context.Close();
            _contexts.Clear();

            // One pixel wide: the caller sets DotsPerInch to 100 / (pixels per drawing unit), so DotsPerInch / 100 units is a pixel.
            var thickness = Config.DotsPerInch / 100.0;
            // Before the canvas has a size the caller's DotsPerInch is infinite; the lines are then drawn again later.
            if (!double.IsFinite(thickness) || thickness < 0)
                thickness = 0;
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                foreach (var (color, geometry) in _lines)
                {
                    geometry.Freeze();
                    var pen = new Pen(new SolidColorBrush(ToColor(color)), thickness);
                    pen.Freeze();
                    dc.DrawGeometry(null, pen, geometry);
                }
                foreach (var text in _texts)
                {
                    var formatted = new FormattedText(text.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface("Arial"), text.Height, new SolidColorBrush(ToColor(text.Color)), 1.0);
                    // Drawing Y runs upward: flip the text about its baseline, then rotate and move it into place.
                    var matrix = Matrix.Identity;
                    matrix.Scale(1, -1);
                    matrix.Rotate(text.Rotation * 180 / System.Math.PI);
                    matrix.Translate(text.Position.X, text.Position.Y);
                    dc.PushTransform(new MatrixTransform(matrix));
                    dc.DrawText(formatted, new Point(0, -formatted.Baseline));
                    dc.Pop();
                }
            }
            _lines.Clear();
            _texts.Clear();
            visuals.Add(visual);
        }

        private static Color ToColor(ArgbColor c) => Color.FromArgb(c.A, c.R, c.G, c.B);
    }
}

namespace WW.Cad.Drawing
{
    public static partial class DxfUtil
    {
        /// <summary>
        /// As GetScaleTransform, as a WPF transform: the box (from1, from2) scaled uniformly into (to1, to2) with each
        /// axis's direction kept (to1 at the bottom-left pixel and to2 at the top-right flips Y), fromReference moved
        /// onto toReference.
        /// </summary>
        public static MatrixTransform GetScaleWMMatrixTransform(Point2D from1, Point2D from2, Point2D fromReference, Point2D to1, Point2D to2, Point2D toReference)
        {
            var (scaleX, scaleY) = GetScales(from2.X - from1.X, from2.Y - from1.Y, to2.X - to1.X, to2.Y - to1.Y);
            return new MatrixTransform(scaleX, 0, 0, scaleY, toReference.X - fromReference.X * scaleX, toReference.Y - fromReference.Y * scaleY);
        }
    }
}
