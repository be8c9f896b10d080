using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiCellGeom
    /// <summary>
    /// A rectangular cell of a drawing tree (a chart area, a series element, a label). A cell draws
    /// itself into a StiContext and may hold child cells that are drawn after it.
    /// </summary>
    public abstract class StiCellGeom
    {
        #region Fields
        private RectangleF clientRectangle;
        private List<StiCellGeom> childGeoms;
        #endregion

        #region Properties
        public RectangleF ClientRectangle
        {
            get
            {
                return this.clientRectangle;
            }
            set
            {
                this.clientRectangle = value;
            }
        }

        /// <summary>
        /// Null until CreateChildGeoms is called.
        /// </summary>
        public List<StiCellGeom> ChildGeoms
        {
            get
            {
                return this.childGeoms;
            }
        }
        #endregion

        #region Methods
        public void CreateChildGeoms()
        {
            if (this.childGeoms == null)
                this.childGeoms = new List<StiCellGeom>();
        }

        /// <summary>
        /// The rectangle of the given geom, one of this geom's or of its children's, offset by the rectangles of the
        /// geoms that hold it; empty where this geom does not hold it.
        /// </summary>
        public RectangleF GetRect(StiCellGeom geom)
        {
            if (geom == this) return ClientRectangle;

            foreach (var child in ChildGeoms ?? new List<StiCellGeom>())
            {
                var rect = child.GetRect(geom);
                if (!rect.IsEmpty)
                {
                    rect.Offset(ClientRectangle.Location);
                    return rect;
                }
            }
            return RectangleF.Empty;
        }

        public virtual bool Contains(float x, float y)
        {
            return this.ClientRectangle.Contains(x, y);
        }

        /// <summary>
        /// Draws this cell and then its child cells in list order.
        /// </summary>
        public void DrawGeom(StiContext context)
        {
            this.Draw(context);

            if (this.childGeoms != null)
            {
                foreach (StiCellGeom geom in this.childGeoms)
                {
                    geom.DrawGeom(context);
                }
            }
        }

        public abstract void Draw(StiContext context);

        /// <summary>
        /// Lets go of the child cells (the tree of a render that is not kept).
        /// </summary>
        public virtual void Dispose()
        {
            if (this.childGeoms == null) return;

            foreach (var geom in this.childGeoms)
                geom.Dispose();

            this.childGeoms.Clear();
        }
        #endregion

        public StiCellGeom(RectangleF clientRectangle)
        {
            this.clientRectangle = clientRectangle;
        }
    }
    #endregion
}
