using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts colors to text for the property grid and back; besides the names and "r, g, b" lists
    /// which the standard color converter reads, hex text ("#FF0000") is read as well.
    /// </summary>
    public class StiColorConverter : ColorConverter
    {
        #region Methods
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                text = text.Trim();
                if (text.StartsWith("#", StringComparison.Ordinal))
                    return StiColor.Get(text);
            }

            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
