/*
 * Exposes a System.Drawing.PointF value as separately editable X and Y floats. Each setter builds
 * a new PointF with one coordinate replaced and stores it through Point into the inherited Value;
 * writing a coordinate equal to the current one does nothing.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiPointFProperty : StiProperty
    {
        #region Properties
        public float X
        {
            get
            {
                return this.Point.X;
            }
            set
            {
                // Example: with Point (2, 3), setting X to 5 stores a new PointF (5, 3).
                if (this.Point.X != value)
                    this.Point = new System.Drawing.PointF(value, this.Point.Y);
            }
        }

        public float Y
        {
            get
            {
                return this.Point.Y;
            }
            set
            {
                if (this.Point.Y != value)
                    this.Point = new System.Drawing.PointF(this.Point.X, value);
            }
        }

        public System.Drawing.PointF Point
        {
            get
            {
                // Unboxes Value, so Value must hold a PointF.
                return (System.Drawing.PointF)this.Value;
            }
            set
            {
                this.Value = value;
            }
        }
        #endregion

        public StiPointFProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
