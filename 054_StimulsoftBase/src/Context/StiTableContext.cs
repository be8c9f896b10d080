using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTableContext
    /// <summary>
    /// Lays a table out as a list of geoms (cell rectangles, texts and images) that an export
    /// writes instead of drawing the table.
    /// </summary>
    public abstract class StiTableContext
    {
        #region Properties
        /// <summary>
        /// Gets the geoms in the order they are drawn.
        /// </summary>
        public List<StiTableGeom> Geoms { get; } = new List<StiTableGeom>();
        #endregion

        #region Methods
        /// <summary>
        /// Lays the table out in the rectangle, adding its geoms to Geoms.
        /// </summary>
        public abstract void Render(RectangleF rect);
        #endregion
    }
    #endregion
}
