/*
 * Presents a size value stored in the base property's Value as separate Width and Height numbers,
 * so each can be edited on its own. Both accessors go through Size, which unboxes Value as a SizeD
 * and writes a whole new SizeD back.
 */
using System.ComponentModel;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiSizeDProperty : StiProperty
    {

        #region Properties

        public double Width
        {
            get
            {
                return Size.Width;
            }
            set
            {
                // A new SizeD is built only when the width really differs, so setting the same
                // width leaves Value untouched.
                if (Size.Width != value)
                    this.Size = new SizeD(value, this.Size.Height);
            }
        }

        public double Height
        {
            get
            {
                return Size.Height;
            }
            set
            {
                if (Size.Height != value)
                    this.Size = new SizeD(this.Size.Width, value);
            }
        }

        public SizeD Size
        {
            get
            {
                return (SizeD)this.Value;
            }
            set
            {
                this.Value = value;
            }
        }

        #endregion

        public StiSizeDProperty(object[] values, System.Collections.Generic.List<PropertyDescriptor> properties)
            : base(values, properties)
        {
        }
    }
}
