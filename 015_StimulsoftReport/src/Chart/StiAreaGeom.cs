using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the cells that draw the plot area of a chart; the series cells are its children.
    /// </summary>
    public abstract class StiAreaGeom : StiCellGeom
    {
        #region Properties
        public IStiArea Area { get; }
        #endregion

        public StiAreaGeom(IStiArea area, RectangleF clientRectangle)
            : base(clientRectangle)
        {
            this.Area = area;
        }
    }
}
