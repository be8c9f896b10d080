/*
 * Exposes a StiMargins value as four separately editable sides. Each side setter builds a new
 * StiMargins with only that side replaced and assigns it through Margins to the inherited Value;
 * it does not modify the existing margins object. Writing a value equal to the current side does
 * nothing.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiMarginsProperty : StiProperty
    {
        #region Properties
        public double Left
        {
            get
            {
                return this.Margins.Left;
            }
            set
            {
                // The StiMargins constructor takes its arguments in the order left, right, top,
                // bottom.
                if (this.Margins.Left != value)
                    this.Margins = new StiMargins(value, this.Right, this.Top, this.Bottom);
            }
        }

        public double Top
        {
            get
            {
                return this.Margins.Top;
            }
            set
            {
                // Example: with Left 1, Right 2, Top 3, Bottom 4, setting Top to 5 builds
                // StiMargins(1, 2, 5, 4).
                if (this.Margins.Top != value)
                    this.Margins = new StiMargins(this.Left, this.Right, value, this.Bottom);
            }
        }

        public double Right
        {
            get
            {
                return this.Margins.Right;
            }
            set
            {
                if (this.Margins.Right != value)
                    this.Margins = new StiMargins(this.Left, value, this.Top, this.Bottom);
            }
        }

        public double Bottom
        {
            get
            {
                return this.Margins.Bottom;
            }
            set
            {
                if (this.Margins.Bottom != value)
                    this.Margins = new StiMargins(this.Left, this.Right, this.Top, value);
            }
        }

        /// <summary>
        /// Typed view of the inherited Value. Every side getter reads through it, so all four sides
        /// come from the same stored object.
        /// </summary>
        public StiMargins Margins
        {
            get
            {
                // Assumes Value holds a StiMargins; the cast does not convert other types.
                return (StiMargins)this.Value;
            }
            set
            {
                this.Value = value;
            }
        }
        #endregion

        public StiMarginsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
