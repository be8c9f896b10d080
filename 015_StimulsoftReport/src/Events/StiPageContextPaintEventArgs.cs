#region Using directives
using System;
using System.Drawing;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries the context a page is painted into, for the handlers of StiPage.PagePainting and
    /// PagePainted: the clip rectangle, the rectangle of the page and that of the whole painted area.
    /// </summary>
    public class StiPageContextPaintEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the drawing context (a Graphics, or the DrawingContext of WPF).
        /// </summary>
        public object Context { get; }

        public Rectangle ClipRectangle { get; }

        /// <summary>
        /// Gets the rectangle of the page inside the painted area.
        /// </summary>
        public Rectangle PageRectangle { get; }

        /// <summary>
        /// Gets the rectangle of the whole painted area, the margins included.
        /// </summary>
        public Rectangle FullRectangle { get; }

        public bool IsPrinting { get; }

        public bool IsDesigning { get; }
        #endregion

        #region this
        public StiPageContextPaintEventArgs(object context, Rectangle clipRectangle, Rectangle pageRectangle, Rectangle fullRectangle, bool isPrinting, bool isDesigning)
        {
            this.Context = context;
            this.ClipRectangle = clipRectangle;
            this.PageRectangle = pageRectangle;
            this.FullRectangle = fullRectangle;
            this.IsPrinting = isPrinting;
            this.IsDesigning = isDesigning;
        }
        #endregion
    }
}
