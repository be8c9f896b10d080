#region Using directives
using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries what a component needs to paint itself: the drawing context (a Graphics for GDI+
    /// painting), the clip rectangle and which parts to draw.
    /// </summary>
    public class StiPaintEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the drawing context.
        /// </summary>
        public object Context { get; }

        /// <summary>
        /// Gets the drawing context as a Graphics, or null when it is another kind of context.
        /// </summary>
        public Graphics Graphics => Context as Graphics;

        /// <summary>
        /// Gets the rectangle to paint in; an empty rectangle means everything.
        /// </summary>
        public RectangleD ClipRectangle { get; }

        /// <summary>
        /// Gets or sets a value which cancels the painting.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets a value which draws the child components of a container.
        /// </summary>
        public bool DrawChilds { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which draws the formatting of the borders.
        /// </summary>
        public bool DrawBorderFormatting { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which draws the sides of the topmost borders (a pass drawn after
        /// all components).
        /// </summary>
        public bool DrawTopmostBorderSides { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the component is painted into a thumbnail.
        /// </summary>
        public bool IsPaintThumbnail { get; set; }
        #endregion

        #region this
        public StiPaintEventArgs(object context, RectangleD clipRectangle)
        {
            this.Context = context;
            this.ClipRectangle = clipRectangle;
        }
        #endregion
    }
}
