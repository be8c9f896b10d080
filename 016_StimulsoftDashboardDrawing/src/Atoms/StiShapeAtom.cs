using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The shape of a shape element (its type, fill, stroke and line size) drawn over its location.
    /// </summary>
    public class StiShapeAtom : StiElementAtom
    {
        #region Fields
        private StiShape shape;
        #endregion

        #region Methods
        public override void Render()
        {
            shape = new StiShapeElementBuilder().Render((StiShapeElement)Element);
        }

        public override void Paint(Graphics g)
        {
            if (shape?.ShapeType == null) return;

            var zoom = (float)((Element as StiComponent)?.Page?.Zoom ?? 1d);
            shape.ShapeType.Paint(g, shape, Location.ToRectangleF(), zoom > 0 ? zoom : 1f);
        }
        #endregion

        public StiShapeAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
