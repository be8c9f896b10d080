/*
 * An abstract panel for a roller line beside a page view in the designer, painted entirely by user
 * code. Page finds its page through the PageIndex of the first sibling StiPageViewControl and
 * looks it up in the designer's report, returning null if any step is missing. RollerStep and
 * Factor read from that page, so they need a non-null Page. Subclasses supply DrawLine and
 * GetRollerRect; Draw calls both and records the roller rectangle. Repaints follow resizes and
 * OnMouseMove, and DisposeRes drops the designer and page view references.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    abstract class StiRollerLine : Panel, IStiVisualThemeControl
	{
		#region Variables
        private StiPageViewControl pageView;
		protected StiDesignerControl designer;
		#endregion

		#region Properties
        public StiPage Page
        {
            get
            {
                if (Parent == null)
                    return null;

                // Only the first sibling StiPageViewControl is used, and -1 marks that none was
                // found.
                int index = -1;
                foreach (Control control in Parent.Controls)
                {
                    if (control is StiPageViewControl)
                    {
                        index = ((StiPageViewControl)control).PageIndex;
                        break;
                    }
                }

                if (index == -1) return null;

                if (designer ==  null || designer.Report == null)
                    return null;

                // An index outside the report's pages, such as 3 when there are only 3 pages,
                // returns null instead of throwing.
                if (index >= designer.Report.Pages.Count)
                    return null;

                return designer.Report.Pages[index];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiPageViewControl PageView
        {
            get
            {
                return pageView;
            }
            set
            {
                pageView = value;
            }
        }

        private Rectangle lastRollerLocation = Rectangle.Empty;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle LastRollerLocation
        {
            get
            {
                return lastRollerLocation;
            }
            set
            {
                lastRollerLocation = value;
            }
        }

        public double RollerStep
        {
            get
            {
                return Page.Unit.RollerStep;
            }
        }

        public double Factor
        {
            get
            {
                // Multiplies zoom, unit factor and UI scale factor; for example, zoom 2, unit
                // factor 3 and UI factor 1 give 6.
                return Page.Zoom * Page.Unit.Factor * StiScaleUI.Factor;
            }
        }
		#endregion

		#region Methods
        public void RefreshThemeColors()
        {            
        }

        public abstract void DrawLine(Graphics g, Rectangle clipRect);

        public void Draw(Graphics g, Rectangle clipRect)
        {
            Graphics gr = g;
            // When no Graphics is passed in, one is created from the control and disposed at the
            // end. A Graphics supplied by the caller is left open.
            if (gr == null) gr = CreateGraphics();

            DrawLine(gr, clipRect);

            var rect = GetRollerRect();
            // The rectangle from GetRollerRect is recorded after every draw.
            LastRollerLocation = rect;

            if (g == null) gr.Dispose();
        }

        public void UpdateRoller()
        {
            Invalidate();
        }

        public abstract Rectangle GetRollerRect();
        
        public virtual void DisposeRes()
        {
            this.pageView = null;
            this.designer = null;
        }

        #endregion

        #region Handlers
        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            UpdateRoller();
        }
        #endregion

        #region Events.Override
        /// <summary>
        /// Background painting is skipped, so the whole area must be covered by DrawLine during
        /// OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (designer == null || designer.Report == null)
                return;

            // Any exception from drawing is swallowed and the paint ends there.
            try
            {
                Draw(e.Graphics, e.ClipRectangle);
            }
            catch
            {
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            UpdateRoller();
        }
		#endregion

		public StiRollerLine(StiDesignerControl designer, StiPage page, StiPageViewControl pageView)
		{
			this.designer = designer;
            this.pageView = pageView;

			// These styles give double-buffered painting done wholly in OnPaint, with a full
			// repaint on every resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
		}
	}
}
