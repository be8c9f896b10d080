/*
 * Draws one report page inside the viewer and animates its border. It finds the page through
 * ViewerControl.Report.RenderedPages[PageIndex] and paints a drop shadow, then a rounded page
 * rectangle filled with the page's brush. On resize it scales its single child DrawingVisual so
 * the drawn page fills the element. BorderColor and BorderSize are dependency properties so a
 * storyboard can animate them, and the dest fields hold a target placement that RectVisual turns
 * into a Rect. Clear detaches every child visual through StiVisual.ClearVisuals.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Painters;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using System.Windows.Data;
using StiDropShadowHelper = Stimulsoft.Controls.Wpf.Helpers.StiDropShadowHelper;

namespace Stimulsoft.Report.Viewer
{
    public class StiPageVisual : StiVisual
    {
        #region Fields
        private int pageIndex;
        private int line;
        private IStiViewerControl viewerControl;
        private bool isOld;
        private bool contentPresent;
        /// <summary>
        /// Target geometry stored by callers; RectVisual reads it.
        /// </summary>
        public double destLeft;
        public double destTop;
        public double destWidth;
        public double destHeight;

        /// <summary>
        /// The place of the page in the view, as the stored target geometry gives it.
        /// </summary>
        public Rect RectVisual
        {
            // Negative widths or heights become 0 because Rect rejects negative sizes; a destWidth
            // of -5 gives a Rect 0 wide at the same left and top.
            get
            {
                return new Rect(destLeft, destTop, Math.Max(0, destWidth), Math.Max(0, destHeight));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Index into the report's RenderedPages; drawing and resize scaling skip the page when it
        /// is equal to or above the count.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return this.pageIndex;
            }
            set
            {
                if (this.pageIndex != value)
                {
                    this.pageIndex = value;
                }
            }
        }

        public int Line
        {
            get
            {
                return this.line;
            }
            set
            {
                if (this.line != value)
                {
                    this.line = value;
                }
            }
        }

        /// <summary>
        /// Source of the report. While it or its Report is null, only the shadow is drawn and no
        /// scaling happens.
        /// </summary>
        public IStiViewerControl ViewerControl
        {
            get
            {
                return this.viewerControl;
            }
            set
            {
                if (this.viewerControl != value)
                {
                    this.viewerControl = value;
                }
            }
        }

        public bool IsOld
        {
            get
            {
                return this.isOld;
            }
            set
            {
                if (this.isOld != value)
                {
                    this.isOld = value;
                }
            }
        }

        public bool ContentPresent
        {
            get
            {
                return this.contentPresent;
            }
            set
            {
                if (this.contentPresent != value)
                {
                    this.contentPresent = value;
                }
            }
        }              
        #endregion

        #region BorderColor
        /// <summary>
        /// Registered in the static constructor with a default of gray. Its changes redraw the
        /// border, which is what lets AnimateBorderColorAndSizeTo show each animated frame.
        /// </summary>
        public static readonly DependencyProperty BorderColorProperty;
        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }
        #endregion

        #region BorderSize
        /// <summary>
        /// Pen width of the page border, default 1.0; DrawShadowBackground also grows the shadow by
        /// half of it.
        /// </summary>
        public static readonly DependencyProperty BorderSizeProperty;
        public double BorderSize
        {
            get
            {
                return (double)GetValue(BorderSizeProperty);
            }
            set
            {
                SetValue(BorderSizeProperty, value);
            }
        }
        #endregion

        #region Methods
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Scaling applies only when the element has exactly one child visual, and only if that
            // child is a DrawingVisual.
            if (this.VisualChildrenCount == 1)
            {                
                var drawingVisual = this.visuals[0] as DrawingVisual;
                if (this.ViewerControl != null && this.ViewerControl.Report != null && drawingVisual != null && this.PageIndex < this.ViewerControl.Report.RenderedPages.Count)
                {

                    var page = this.ViewerControl.Report.RenderedPages[this.PageIndex];
                    double renderedPageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
                    double renderedPageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
                    // Maps page size to element size on each axis: a page 850 wide after
                    // ConvertToHInches, shown in an element 425 wide, gets an X scale of 0.5. The
                    // two axes scale independently, so an element with another aspect ratio
                    // stretches the drawing.
                    drawingVisual.Transform = new ScaleTransform(this.ActualWidth / renderedPageWidth, this.ActualHeight / renderedPageHeight);
                }
            }
        }       
        
        /// <summary>
        /// Runs the base reset first, then detaches every child visual, so the page drawing is gone
        /// until a new visual is added.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.ClearVisuals();
        }

        protected void DrawShadowBackground(DrawingContext dc, Rect rect, CornerRadius radius)
        {            
            var rect2 = rect;
            // A pen is centered on the outline, so half of BorderSize lies outside rect; growing
            // by that half plus 3 keeps the shadow beyond the stroke. For a 100 by 100 rect at 0,0
            // with BorderSize 2, the shadow rect becomes -3.5,-3.5 sized 108 by 108 after the
            // half-unit shift below.
            rect2.Inflate(this.BorderSize / 2, this.BorderSize / 2);
            rect2.Inflate(3, 3);
            rect2.X += 0.5;
            rect2.Y += 0.5;
            StiDropShadowHelper.DrawShadow(dc, radius, rect2, Colors.DimGray);
        }
        
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            // The shadow is drawn first so the page rectangle covers it and only the inflated edge
            // stays visible.
            this.DrawShadowBackground(dc, rect, new CornerRadius(3));

            if (this.ViewerControl == null || this.ViewerControl.Report == null || this.PageIndex >= this.ViewerControl.Report.RenderedPages.Count)
                return;

            var page = this.ViewerControl.Report.RenderedPages[this.PageIndex];
            var brush = new SolidColorBrush(this.BorderColor);
            // A solid transparent page brush is replaced by white so the shadow beneath can't show
            // through the page; any other brush is converted to a WPF brush and used as the fill.
            if (page.Brush is Stimulsoft.Base.Drawing.StiSolidBrush && ((Stimulsoft.Base.Drawing.StiSolidBrush)page.Brush).Color == System.Drawing.Color.Transparent)                        
                StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(brush, this.BorderSize), rect, 5, 5);            
            else 
                StiWpfDrawing.DrawRoundedRectangle(dc, StiBrushHelper.BrushToWpfBrush(page.Brush), new Pen(brush, this.BorderSize), rect, 5, 5);
        }
        #endregion

        public void AnimateBorderColorAndSizeTo(Color borderColor, double borderSize, TimeSpan duration, TimeSpan delay)
        {
            
            // Nothing starts when both values already match. Otherwise one storyboard carries an
            // animation for each value that differs, each starting from the current value and
            // sharing the same duration and delay.
            if (this.BorderColor != borderColor || this.BorderSize != borderSize)
            {
                var storyboard = new Storyboard();

                if (this.BorderColor != borderColor)
                {
                    ColorAnimation animFillColor = new ColorAnimation();
                    animFillColor.From = this.BorderColor;
                    animFillColor.To = borderColor;
                    animFillColor.Duration = duration;
                    animFillColor.BeginTime = delay;
                    // The animation finds this element by Name, which StiVisual's constructor
                    // makes unique and valid, and Begin(this) resolves that name against this
                    // element.
                    Storyboard.SetTargetName(animFillColor, this.Name);
                    Storyboard.SetTargetProperty(animFillColor, new PropertyPath(BorderColorProperty));
                    storyboard.Children.Add(animFillColor);
                }

                if (this.BorderSize != borderSize)
                {
                    DoubleAnimation animBorderSize = new DoubleAnimation();
                    animBorderSize.From = this.BorderSize;
                    animBorderSize.To = borderSize;
                    animBorderSize.Duration = duration;
                    animBorderSize.BeginTime = delay;
                    Storyboard.SetTargetName(animBorderSize, this.Name);
                    Storyboard.SetTargetProperty(animBorderSize, new PropertyPath(BorderSizeProperty));
                    storyboard.Children.Add(animBorderSize);
                }

                storyboard.Begin(this);
            }
        }

        #region Ctor
        /// <summary>
        /// Registers both border properties with AffectsRender and Inherits, with defaults of gray
        /// and 1.0. A static constructor guarantees they exist before any instance reads
        /// BorderColor or BorderSize.
        /// </summary>
        static StiPageVisual()
        {
            var mProps = new FrameworkPropertyMetadata();
            mProps.AffectsRender = true; //для изменения свойств при перерисовке
            mProps.DefaultValue = Colors.Gray;
            mProps.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BorderColorProperty = DependencyProperty.Register("BorderColor", typeof(Color), typeof(StiPageVisual), mProps);

            var mProps1 = new FrameworkPropertyMetadata();
            mProps1.AffectsRender = true; //для изменения свойств при перерисовке
            mProps1.DefaultValue = 1.0d;
            mProps1.Inherits = true; // Для наследования в порядке в котором рисуются элементы
            mProps1.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BorderSizeProperty = DependencyProperty.Register("BorderSize", typeof(double), typeof(StiPageVisual), mProps1);
        }

        public StiPageVisual()
        {
        }
        #endregion
    }
}
