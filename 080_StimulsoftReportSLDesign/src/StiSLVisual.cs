/*
 * Abstract canvas placed by a translate transform that the constructor assigns; Rect combines that
 * offset with the current width and height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Stimulsoft.Report.SLDesign
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
	public abstract class StiSLVisual : Canvas
	{
        public Rect Rect
        {
            get { return new Rect(Tt.X, Tt.Y, Width, Height); }
        }

        protected readonly TranslateTransform Tt = new TranslateTransform();

        public StiSLVisual()
        {
            // Moving Tt shifts only rendering, not layout, so Rect reads position from Tt.
            RenderTransform = Tt;
            // Starting size 200 by 280 until changed.
            Width = 200;
            Height = 280;
        }
	}
}
