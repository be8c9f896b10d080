using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements.Cards
{
    /// <summary>
    /// The cards of a cards element, drawn by its atom (016's StiCardsAtom) from the element's data over the client
    /// place of its host.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCardsControl : Control
    {
        #region Fields
        private StiDataTable dataTable;
        private StiElementAtom atom;
        #endregion

        #region Properties
        private IStiElement Element { get; }
        #endregion

        #region Methods
        public void RefreshChild(StiDataTable dataTable)
        {
            this.dataTable = dataTable;
            RefreshAtom();
        }

        /// <summary>
        /// Takes the client place of the host as its own and lays the cards out in it again.
        /// </summary>
        public void RecalculateSize(Rectangle clientRect)
        {
            Bounds = clientRect;
            RefreshAtom();
        }

        private void RefreshAtom()
        {
            atom?.Dispose();
            atom = dataTable == null || Width <= 0 || Height <= 0
                ? null
                : StiElementAtom.Get(new RectangleD(0, 0, Width, Height), Element, dataTable, null, false);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            atom?.Paint(e.Graphics);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                atom?.Dispose();
                atom = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        public StiCardsControl(IStiElement element)
        {
            Element = element;

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
