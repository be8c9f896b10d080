/*
 * Base canvas for designer overlays and component containers. It is placed by a translate
 * transform exposed through Rect and can be rotated by a transform applied before that
 * translation. It is painted by DrawBackground over its full rendered size; subclasses override
 * DrawBackground.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Visuals
{
    [DesignTimeVisible(false)]
    internal abstract class StiVisual : Canvas
    {
        #region Properties

        /// <summary>
        /// Reads position from TT and size from Width and Height rather than the Actual values, so
        /// it reflects the last assignment even before layout.
        /// </summary>
        public Rect Rect
        {
            get => new(TT.X, TT.Y, Width, Height);

            set
            {
                TT.X = value.Left;
                TT.Y = value.Top;

                Width = value.Width;
                Height = value.Height;
            }
        }

        #endregion

        #region Methods.Override

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            var rect = new Rect(0, 0, ActualWidth, ActualHeight);
            DrawBackground(dc, rect);
        }

        protected virtual void DrawBackground(DrawingContext dc, Rect rect)
        {
            StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(Brushes.Black, 3), rect, 10, 10);
        }

        #endregion

        public void ClearVisuals()
        {
            Children.Clear();
        }

        public void AddVisual(StiCloudComponentVisual visual)
        {
            Children.Add(visual);
        }

        public void DeleteVisual(StiCloudComponentVisual visual)
        {
            Children.Remove(visual);
        }

        public RotateTransform RT = new RotateTransform();
        public TranslateTransform TT = new TranslateTransform();

        /// <summary>
        /// Rotation turns the element about its own origin before the translation, so turning does
        /// not move where TT places it. New visuals start at 25 by 25.
        /// </summary>
        protected StiVisual()
        {
            var group = new TransformGroup();
            group.Children.Add(RT);
            group.Children.Add(TT);

            RenderTransform = group;
            FlowDirection = FlowDirection.LeftToRight;

            Width = 25;
            Height = 25;
        }
    }
}
