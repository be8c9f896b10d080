/*
 * Draws a cards dashboard element on a WPF DrawingContext. Render builds a cards visual from the
 * element and its data table and keeps it. Paint and GetContentRectangle both use that visual, so
 * Render must be called before either of them.
 */
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Visuals.Cards;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms;

public class StiWpfCardsAtom : StiWpfElementAtom
{
    #region Properties
    protected StiCardsElement CardsElement => Element as StiCardsElement;
    #endregion

    #region Fields
    /// <summary>
    /// Set only by Render and null until Render has run.
    /// </summary>
    private StiCardsVisual visual;
    #endregion

    #region Methods.override
    public override void Paint(DrawingContext dc)
    {
        var painter = new StiWpfContextPainter(dc);
        var context = new StiContext(painter, true, false, false, 1);

        visual.Draw(context, Location.ToRectangleF());
        // The visual draws into the context first, and then the context renders over the same
        // rectangle.
        context.Render(Location.ToRectangleF());
    }

    public override void Render()
    {
        visual = new StiCardsVisual(CardsElement, DataTable);
    }
    #endregion

    #region Methods
    public RectangleF GetContentRectangle(RectangleD rect)
    {
        return visual.GetContentRectangle(rect.ToRectangleF());
    }
    #endregion

    #region Constructor
    public StiWpfCardsAtom(IStiElement element, RectangleD location, StiDataTable dataTable) : base(element, location, dataTable)
    {
    }
    #endregion
}
