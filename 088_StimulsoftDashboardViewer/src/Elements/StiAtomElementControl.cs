/*
 * A dashboard element control that draws its element through one atom object, built from the
 * element, a data table and the control's animation engine. RefreshChild rebuilds the atom each
 * time new data arrives. RefreshControl re-renders the existing atom when the report signals a
 * change to this element. Painting runs the base paint and then draws one of three things:
 * nothing, a no-result placeholder or the atom, followed by the progress display. IsInitialized
 * tells the data-less atom made at construction apart from one built after a data load.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements;

[ToolboxItem(false)]
public class StiAtomElementControl :
    StiElementControl,
    IStiRefreshControl
{
    #region Properties
    private StiElementAtom atom;
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiElementAtom Atom
    {
        get
        {
            return atom;
        }
        set
        {
            // Repaints only when a different atom is assigned; assigning the same instance does
            // nothing.
            if (atom != value)
            {
                atom = value;
                this.Invalidate();
            }
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsInitialized { get; set; } = false;
    #endregion

    #region IStiRefreshControl override
    public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
    {
        // Update events for other elements are ignored, and the animation engine is finished
        // before rendering, so no animation is still in progress when the atom re-renders.
        if (sender == Element)
        {
            this.AnimationEngine?.Finish();
            (this.Atom).Render();
            this.Invalidate();
        }
    }
    #endregion

    #region IDisposable
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The atom is disposed and cleared before the animation engine that was passed to it
            // when it was built.
            this.Atom?.Dispose();
            this.Atom = null;
            this.AnimationEngine?.Finish();
            this.AnimationEngine?.Dispose();
            this.AnimationEngine = null;
        }

        base.Dispose(disposing);
    }
    #endregion

    #region IStiElementAction override
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override bool ShowActionButtons
    {
        get
        {
            // Text, image and shape elements get no action buttons; every other element type does.
            return !(this.Element is IStiTextElement) && !(this.Element is IStiImageElement) && !(this.Element is IStiShapeElement);
        }
    }
    #endregion

    #region Methods.override
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        this.PaintAtom(e.Graphics);
        this.PaintProgress(e.Graphics);
    }

    public override void CreateChild()
    {
        // Builds an atom with no data table, so there is something to paint before the first load;
        // IsInitialized stays false, which keeps the no-result placeholder from showing.
        this.Atom = StiElementAtom.Get(new RectangleD(0, 0, this.Width, this.Height), this.Element, default(StiDataTable), this.AnimationEngine, false);
    }

    public override void RefreshChild(StiDataTable dataTable)
    {
        base.RefreshChild(dataTable);

        // Null data is the no-result case; a non-null but empty table is the separate empty-data
        // case.
        this.IsShowNoResult = dataTable == null;
        this.IsShowEmptyData = (dataTable != null) && dataTable.IsEmpty;

        this.Atom = StiElementAtom.Get(new RectangleD(0, 0, this.Width, this.Height), this.Element, dataTable, this.AnimationEngine, false);

        this.IsInitialized = true;
    }
    #endregion

    #region Methods
    public virtual void PaintAtom(Graphics g)
    {
        if (this.IsActiveProgress)
            return;

        if (this.Atom == null)
            return;

        StiElementGdiPainter painter = new StiElementGdiPainter();

        // The no-result placeholder is drawn only after a real data load (IsInitialized) and only
        // while no progress is shown.
        if (painter.IsNoResult(this.Atom.Element, this.Atom.DataTable) && !this.IsShowProgress && IsInitialized)
        {
            painter.PaintNoResult(g, new RectangleD(0, 0, this.Width, this.Height), this.Atom.Element, 1);
            return;
        }

        // With empty data nothing is drawn at all.
        if (painter.IsEmptyData(this.Atom.Element, this.Atom.DataTable) && !this.IsShowProgress)
        {
            return;
        }

        // Location is set to the current client size on every paint, so after a resize the same
        // atom still fills the control.
        this.Atom.Location = new RectangleD(0, 0, this.Width, this.Height);
        this.Atom.Paint(g);
    }
    #endregion

    #region Methods.constructor
    public StiAtomElementControl(IStiElement element)
        : base(element)
    {
    }
    #endregion
}
