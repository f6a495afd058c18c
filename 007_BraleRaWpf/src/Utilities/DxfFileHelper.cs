/*
 * Displays a DXF drawing on a WPF canvas with wheel zoom and drag pan, using WW.Cad. Draw reads
 * the file, chooses model space or the active paper-space layout, recolours entities white, builds
 * drawables into a cache and renders them into a visual container placed on the canvas. Zoom and
 * pan are kept as a scale factor and a translation in normalized canvas units from -1 to 1. The
 * mouse handlers update them, and UpdateRenderTransform turns them into the canvas
 * RenderTransform. The mouse handlers and UpdateRenderTransform read the canvas directly, so they
 * need the constructor that takes a canvas.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using WW;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.Drawing.Wpf;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Math;

namespace BraleRa.Wpf.Utilities
{
    public class DxfFileHelper
    {
        /// <summary>
        /// Null when the object is built with the parameterless constructor; Draw then returns
        /// without doing anything.
        /// </summary>
        private readonly Canvas _canvas;
        private const string DxfFileExtension = ".dxf";
        private DxfModel _model;
        private DxfLayout _paperSpaceLayout;
        private WpfWireframeGraphics3DUsingDrawingVisual _wpfGraphics;
        private WpfWireframeGraphics3DUsingDrawingVisual.VisualContainer _visualContainer;
        private WireframeGraphics2Cache _graphicsCache;
        private GraphicsConfig _graphicsConfig;
        private Bounds3D _bounds;
        /// <summary>
        /// Pan offset in normalized units where 2 spans the whole canvas, e.g. 0.5 moves the
        /// drawing a quarter of the canvas width; Z stays 0.
        /// </summary>
        private Vector3D _translation;
        private Vector3D _translationAtMouseClick;
        /// <summary>
        /// Zoom factor, where 1 means fitted; each wheel step multiplies or divides it by 1.1.
        /// </summary>
        private double _scaling = 1;
        private Point2D _mouseDownLocation;
        private bool _mouseDown;
        private string _currentFileName;
        /// <summary>
        /// Moves the model-space bounds centre to the origin; stays identity for paper-space
        /// layouts.
        /// </summary>
        private Matrix4D _centerTransform = Matrix4D.Identity;

        public DxfFileHelper(Canvas? canvas)
        {

            _canvas = canvas!;
        }

        public DxfFileHelper()
        {

        }

        private void ResetScaleAndLocation()
        {
            _scaling = 1;
            _translation.X = 0;
            _translation.Y = 0;
            _translation.Z = 0;
        }

        /// <summary>
        /// Reloads the last drawn file from disk, which also resets zoom and pan; before any
        /// successful Draw the name is null and nothing happens.
        /// </summary>
        public void FitToScreen()
        {
            Draw(_currentFileName);
        }


        public void Draw(string filePath)
        {

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (_canvas == null)
            {
                return;
            }
            var strExtension = Path.GetExtension(filePath);
            // Only .dxf in any letter case is accepted; other files return silently and the
            // previous drawing stays on the canvas.
            if (!strExtension.Equals(DxfFileExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            ResetScaleAndLocation();
            _model = DxfReader.Read(filePath);
            // The name is stored only after a successful read, so FitToScreen reloads the last
            // file that parsed.
            _currentFileName = filePath;

            // Cloned so that the DotsPerInch changes here and in UpdateRenderTransform do not
            // alter the library's shared preset.
            _graphicsConfig = (GraphicsConfig)GraphicsConfig.WhiteBackgroundCorrectForBackColor.Clone();

            BoundsCalculator boundsCalculator = new BoundsCalculator();
            // Model space is shown when there is no active layout or the header asks for model
            // space; otherwise the bounds come from the active paper-space layout.
            if (_model.ActiveLayout == null || _model.Header.ShowModelSpace)
            {
                _paperSpaceLayout = null;
                boundsCalculator.GetBounds(_model);
            }
            else
            {
                _paperSpaceLayout = _model.ActiveLayout;
                boundsCalculator.GetBounds(_model, _model.ActiveLayout);
            }

            _bounds = boundsCalculator.Bounds;
            Vector3D boundsSize = _bounds.Delta;
            Size canvasSize = new Size(500, 500);
            // Fits the bounds into a fixed 500 by 500 reference area: bounds of 1000 by 250 units
            // give min(0.5, 2) = 0.5 pixels per unit, so DotsPerInch is 100 / 0.5 = 200. Paper
            // space always uses 100.
            double pixelsPerUnit = System.Math.Min(canvasSize.Width / boundsSize.X, canvasSize.Height / boundsSize.Y);
            double dotsPerInch = _paperSpaceLayout == null ? pixelsPerUnit : 1;
            _graphicsConfig.DotsPerInch = 100.0 / dotsPerInch;

            ApplyMonochrome(_model);

            _graphicsCache = new WireframeGraphics2Cache(excludePaperSpace: false, createDrawablesForModelSpace: true)
            {
                Config = _graphicsConfig
            };

            if (_paperSpaceLayout == null)
            {
                // Centring the model on the origin lets later zoom and pan work about the middle
                // of the drawing; the bounds are moved by the same matrix so they stay in the
                // drawables' coordinates.
                _centerTransform = Transformation4D.Translation(Point3D.Zero - _bounds.Center);
                _graphicsCache.CreateDrawables(_model, _centerTransform);

                // Update bounds according to transformation.
                _bounds.Transform(_centerTransform);
            }
            else
            {
                // Don't transform.
                _graphicsCache.CreateDrawables(_model, _model.ActiveLayout);
            }

            _wpfGraphics = new WW.Cad.Drawing.Wpf.WpfWireframeGraphics3DUsingDrawingVisual()
            {
                Config = _graphicsConfig
            };
            _wpfGraphics.EnableDrawablesUpdate();

            _visualContainer = new WpfWireframeGraphics3DUsingDrawingVisual.VisualContainer();

            // The canvas holds only this drawing's container; any earlier content is dropped.
            _canvas.Children.Clear();
            _canvas.Children.Add(_visualContainer);
            // Visuals are built before the transform is set; for model space the transform step
            // then rebuilds them at the canvas's real size.
            UpdateWpfGraphics();
            UpdateRenderTransform();
        }

        private static void ApplyMonochrome(DxfModel model)
        {
            // Set all model entities, and block entities without an explicit
            // color, to white.
            foreach (var entity in model.Entities)
                entity.Color = EntityColors.White;
            foreach (DxfBlock block in model.Blocks)
            {
                foreach (DxfEntity entity in block.Entities)
                    if (entity.Color.ColorType != ColorType.ByColor)
                        entity.Color = EntityColors.White;
            }
        }

        public void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only the sign of the wheel delta is used, so each event is one 1.1 zoom step
            // whatever its size.
            int delta = System.Math.Sign(e.Delta);
            double scaling = _scaling;
            if (delta > 0)
                scaling *= 1.1;
            else if (delta < 0)
                scaling /= 1.1;

            // The sender must be a UserControl, or the cast throws.
            var mousePos = e.GetPosition((UserControl)sender);
            // Mouse pixels are mapped to -1..1 with Y flipped, e.g. x 300 on a 400-wide canvas
            // gives 0.5.
            var winPosition = new Point3D(
                mousePos.X / _canvas.ActualWidth * 2 - 1,
                -mousePos.Y / _canvas.ActualHeight * 2 + 1,
                0);
            var transform =
                Transformation4D.Translation(_translation) *
                Transformation4D.Scaling(_scaling);
            Point3D modelPosition = transform.GetInverse().Transform(winPosition);
            var newTransform =
                Transformation4D.Translation(_translation) *
                Transformation4D.Scaling(scaling);
            Point3D winPosition2 = newTransform.Transform(modelPosition);

            // Shifts the pan so the point under the cursor stays in place: going from scale 1 to
            // 1.1 with no pan and the cursor at x 0.5, model point 0.5 would move to 0.55, so the
            // translation becomes -0.05.
            _translation += winPosition - winPosition2;
            _scaling = scaling;
            UpdateRenderTransform();
        }
        public void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDown = true;
            // Pan is measured from the state at the press, so each move recomputes from here
            // instead of adding up small steps.
            _translationAtMouseClick = _translation;
            var mousePos = e.GetPosition((UserControl)sender);
            _mouseDownLocation = new Point2D(mousePos.X, mousePos.Y);
            // Capture keeps move and up events arriving while the pointer is outside the canvas
            // during a drag.
            _canvas.CaptureMouse();
        }

        public void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _mouseDown = false;
            _canvas.ReleaseMouseCapture();
        }

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_mouseDown)
            {
                _canvas.Cursor = Cursors.SizeAll;
                Point mousePos = e.GetPosition((UserControl)sender);
                Vector2D mouseDelta = new Point2D(mousePos.X, mousePos.Y) - _mouseDownLocation;
                // Pixels are converted to normalized units, with Y negated because screen Y grows
                // downward, e.g. a 100 pixel drag to the right on a 400-wide canvas adds 0.5.
                _translation = _translationAtMouseClick + new Vector3D(
                    mouseDelta.X * 2 / _canvas.ActualWidth,
                    -mouseDelta.Y * 2 / _canvas.ActualHeight,
                    0);

                UpdateRenderTransform();
            }
        }

        /// <summary>
        /// Replays every cached drawable into the WPF graphics for the current layout and config,
        /// then refreshes the visuals on the canvas.
        /// </summary>
        private void UpdateWpfGraphics()
        {
            if (_wpfGraphics != null)
            {
                _wpfGraphics.Clear();

                IWireframeGraphicsFactory2 gf = _wpfGraphics.CreateGraphicsFactory(_paperSpaceLayout);
                if (_graphicsCache?.Drawables != null)
                {
                    foreach (IWireframeDrawable2 drawable in _graphicsCache.Drawables)
                        drawable.Draw(gf);
                }
            }

            UpdateWpfVisuals();
        }

        private void UpdateWpfVisuals()
        {
            if (_visualContainer != null)
            {
                _visualContainer.Visuals.Clear();
                _wpfGraphics?.Draw(_visualContainer.Visuals);
            }
        }

        /// <summary>
        /// For model space, recomputes DotsPerInch from the real canvas size divided by the zoom
        /// and regenerates all graphics on every call; paper space only updates the transform.
        /// Example: bounds of 400 by 100 on an 800 by 600 canvas give 2 pixels per unit and
        /// DotsPerInch 50, which becomes 25 at zoom 2.
        /// </summary>
        public void UpdateRenderTransform()
        {
            var width = _canvas.ActualWidth;
            var height = _canvas.ActualHeight;

            if (_model == null)
                return;
            if (_model.ActiveLayout == null || _model.Header.ShowModelSpace)
            {
                if (_bounds != null)
                {
                    Vector3D delta = _bounds.Delta;
                    double pixelsPerUnit = System.Math.Min(width / delta.X, height / delta.Y);
                    if (_graphicsConfig != null)
                    {
                        _graphicsConfig.DotsPerInch = 100.0 / pixelsPerUnit;
                    }
                }

                if (_graphicsConfig != null)
                {
                    _graphicsConfig.DotsPerInch /= _scaling;
                }
                
                UpdateWpfGraphics();

            }
            if (_bounds != null)
            {
                // Maps the first bounds corner to the bottom-left pixel and the second to the
                // top-right, flipping Y so drawing units run upward on screen.
                MatrixTransform scaleTransform = DxfUtil.GetScaleWMMatrixTransform(
                    (Point2D)_bounds.Corner1, (Point2D)_bounds.Corner2, (Point2D)_bounds.Center,
                    new Point2D(1, height), new Point2D(width, 1),
                    new Point2D(0.5 * (width + 1), 0.5 * (height + 1)));
                TransformGroup group = new TransformGroup();
                group.Children.Add(scaleTransform);
                // Zoom is applied about the canvas centre: shift the centre to the origin, scale,
                // then shift back.
                group.Children.Add(new TranslateTransform { X = -width / 2.0, Y = -height / 2.0 });
                group.Children.Add(new ScaleTransform { ScaleX = _scaling, ScaleY = _scaling });
                group.Children.Add(new TranslateTransform { X = width / 2.0, Y = height / 2.0 });
                // Pan comes last, converted from normalized units to pixels, with Y negated back
                // into screen direction.
                group.Children.Add(new TranslateTransform { X = _translation.X * width / 2, Y = -_translation.Y * height / 2 });
                _canvas.RenderTransform = group;
            }
        }
    }


}
