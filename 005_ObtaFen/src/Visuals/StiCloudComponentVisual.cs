using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using System.Windows;
using System.Windows.Media;
#if STIREPORT
using Stimulsoft.Base.Design;
#elif BLAZOR
using ViewerAndDesignerStyles = ObtaFen.StiClientDesignerStyles;
#endif

namespace ObtaFen.Visuals
{
    internal sealed class StiCloudComponentVisual : FrameworkElement
    {
        public StiCloudInfo Info;

        public Rect Rect
        {
            get { return new Rect(TranslateTransform.X, TranslateTransform.Y, Width, Height); }
        }

        public override string ToString()
        {
            if (Info.Component == null) return "null";

            return Info.Component.Name;
        }

        public readonly RotateTransform RotateTransform = new RotateTransform();

        public readonly TranslateTransform TranslateTransform = new TranslateTransform();

        public StiCloudComponentVisual()
        {
            var tGroup = new TransformGroup();
            tGroup.Children.Add(RotateTransform);
            tGroup.Children.Add(TranslateTransform);
            RenderTransform = tGroup;
            FlowDirection = FlowDirection.LeftToRight;
            Width = 200;
            Height = 280;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (Info.Component == null) return;

            RectangleD paintRect = Info.Component.GetPaintRectangle(true, false);
            dc.PushTransform(new TranslateTransform(-paintRect.Left, -paintRect.Top));
            var e = new StiPaintEventArgs(dc, RectangleD.Empty) { DrawChilds = false };
            Info.Component.Paint(e);
            dc.Pop();
        }
    }
}
