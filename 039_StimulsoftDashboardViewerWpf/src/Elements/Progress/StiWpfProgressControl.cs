/*
 * Draws a progress element by holding an atom built from a data table and painting it across the
 * control's whole actual size on each WPF render. RefreshChild builds a new atom sized to the
 * control, and setting Atom forces a repaint only when the reference changes. RecalculateSize then
 * resizes the control to the atom's content rectangle. Before painting, the painter's empty-data
 * and no-result checks run first, and the atom paints itself only when both pass.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Progress
{
    public class StiWpfProgressControl : StiWpfBaseElementControl
    {
        #region Properties
        public StiWpfProgressAtom Atom
        {
            get => this.atom;
            set
            {
                // Comparing references skips InvalidateVisual when the same atom is assigned
                // again.
                if (this.atom != value)
                {
                    this.atom = value;
                    InvalidateVisual();
                }
            }
        }
        #endregion

        #region Methods
        protected override void OnRender(DrawingContext drawingContext)
        {
            PaintAtom(drawingContext);
        }

        protected virtual void PaintAtom(DrawingContext dc)
        {
            if (Atom == null)
            {
                return;
            }

            var painter = new StiProgressElementWpfPainter();

            // The area starts at the origin and spans ActualWidth by ActualHeight, so a control
            // not yet laid out gives a zero-sized area.
            var displayArea = new RectangleD(0, 0, ActualWidth, ActualHeight);
            if (painter.IsEmptyData(Atom.Element, Atom.DataTable))
            {
                painter.PaintEmptyData(dc, displayArea, Element);
                return;
            }
            else if (painter.IsNoResult(Atom.Element, Atom.DataTable))
            {
                painter.PaintNoResult(dc, displayArea, Element);
                return;
            }

            // Location is overwritten on every paint, so the atom follows the control's current
            // size rather than its size at creation.
            Atom.Location = displayArea;
            Atom.Paint(dc);
        }

        public void RefreshChild(StiDataTable dataTable)
        {
            // The cast yields null when the factory returns another atom type, and then PaintAtom
            // and RecalculateSize do nothing.
            Atom = StiWpfElementAtom.Get(new RectangleD(0, 0, ActualWidth, ActualHeight), Element, dataTable) as StiWpfProgressAtom;
        }

        public void RecalculateSize(Rectangle rect)
        {
            if (Atom == null)
            {
                return;
            }

            var contentSize = Atom.GetContentRectangle(RectangleD.CreateFromRectangle(rect), Element);
            // The int casts truncate, so a content width of 120.9 becomes 120.
            Width = (int)contentSize.Width;
            Height = (int)contentSize.Height;
        }
        #endregion

        #region Fields
        private StiWpfProgressAtom atom;
        #endregion

        public StiWpfProgressControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {

        }
    }
}
