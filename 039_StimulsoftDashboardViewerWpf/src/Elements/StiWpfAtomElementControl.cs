/*
 * Hosts a dashboard element that is drawn by a WPF atom rather than by child controls. CreateChild
 * builds an atom that has no data yet. RefreshChild rebuilds the atom from a data table and marks
 * the control as initialized. OnRender paints either the atom or a no-result placeholder, and then
 * the progress indicator.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System.ComponentModel;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    [ToolboxItem(false)]
    public class StiWpfAtomElementControl : StiWpfElementControl, IStiRefreshControl
    {
        #region IRefreshControl
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Updates raised for other elements are ignored. For this element, the atom is
            // re-rendered and a repaint is queued.
            if (sender == Element)
            {
                Atom.Render();
                this.InvalidateVisual();
            }
        }
        #endregion

        #region Properties
        #region Atom
        private StiWpfElementAtom atom;
        public StiWpfElementAtom Atom
        {
            get
            {
                return atom;
            }
            set
            {
                // Assigning the same atom again skips invalidation, so only a real change forces a
                // repaint.
                if (atom != value)
                {
                    atom = value;
                    this.InvalidateVisual();
                }
            }
        }
        #endregion

        #region IsDbsInitialized
        /// <summary>
        /// Stays false until RefreshChild has supplied data. Until then PaintAtom never draws the
        /// no-result placeholder, so an element still waiting for its first data is not shown as
        /// empty.
        /// </summary>
        public bool IsDbsInitialized { get; set; }
        #endregion

        #region ShowActionButtons
        /// <summary>
        /// Gets a value indicating that an action button is allowed to display for this control.
        /// </summary>
        public override bool ShowActionButtons
        {
            get
            {
                // Text, image and shape elements get no action buttons; all other elements do.
                return !(Element is IStiTextElement) && !(Element is IStiImageElement) && !(Element is IStiShapeElement);
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Paint this control. 
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            PaintAtom(drawingContext);
            PaintProgress(drawingContext);
        }

        public override void CreateChild()
        {
            this.Atom = StiWpfElementAtom.Get(new RectangleD(0, 0, this.ActualWidth, this.ActualHeight), Element, null);
        }

        /// <summary>
        /// Rebuilds the Elements table.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null or empty table sets the no-result state before the atom is rebuilt around the
            // new data.
            this.IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            this.Atom = StiWpfElementAtom.Get(new RectangleD(0, 0, this.ActualWidth, this.ActualHeight), Element, dataTable);
            this.IsDbsInitialized = true;
        }

        /// <summary>
        /// Paintes WPF atom.
        /// </summary>
        public virtual void PaintAtom(DrawingContext dc)
        {
            if (!IsShowProgress && Atom != null)
            {
                var painter = new StiElementWpfPainter();
                // The placeholder needs both a no-result verdict from the painter and completed
                // data initialization. Otherwise the atom is re-fitted to the control's current
                // size and painted.
                if (painter.IsNoResult(Atom.Element, Atom.DataTable) && !IsShowProgress && IsDbsInitialized)
                {
                    painter.PaintNoResult(dc, new RectangleD(0, 0, ActualWidth, ActualHeight), Atom.Element, 1d);
                }
                else
                {
                    Atom.Location = new RectangleD(0, 0, this.ActualWidth, this.ActualHeight);
                    Atom.Paint(dc);
                }
            }
        }
        #endregion

        #region Ctor
        public StiWpfAtomElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {

        }
        #endregion
    }

}
