#region Using directives
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A cell of the matrix of a page: the component that it shows and the lines of the matrix
    /// that it covers (Left and Top the first, Width and Height the count of lines more).
    /// </summary>
    public class StiCell : ICloneable
    {
        #region Properties
        /// <summary>
        /// Gets or sets the component that the cell shows.
        /// </summary>
        public StiComponent Component { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        /// <summary>
        /// Gets or sets the count of the columns that the cell covers more than one.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the count of the rows that the cell covers more than one.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the sides of the component that the cell lies on: a piece of a component
        /// that others cover in part shows the border of those sides only.
        /// </summary>
        public StiBorderSides Sides { get; set; } = StiBorderSides.All;
        #endregion

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
