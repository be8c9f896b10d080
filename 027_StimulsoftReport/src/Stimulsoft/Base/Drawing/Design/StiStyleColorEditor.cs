/*
 * Color editor that turns off the value preview swatch when the edited property currently holds
 * Color.Transparent. Any other color, or a value that is not a Color, keeps the swatch.
 */
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiStyleColorEditor : StiColorEditor
    {
        #region Methods
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            var value = context.PropertyDescriptor?.GetValue(context.Instance);
            return !(value is Color) || (Color)value != Color.Transparent;
        }
        #endregion
    }
}
