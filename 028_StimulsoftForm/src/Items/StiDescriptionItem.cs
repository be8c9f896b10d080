/*
 * A text item fixed to 9 point regular Segoe UI that reports its font and its current text to a
 * font collector as a static font.
 */
using System.Drawing;
using Stimulsoft.Form.Fonts;

namespace Stimulsoft.Form.Items
{
    public sealed class StiDescriptionItem : StiTextItem, IStiUsedFonts
    {
        #region IStiUsedFonts
        public void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            fontCollector.AddStaticFont(Font, Value);
        }
        #endregion

        internal StiDescriptionItem(string defaultText)
            : base(defaultText, new Font(new FontFamily("Segoe UI"), 9, FontStyle.Regular, GraphicsUnit.Point))
        {
        }
    }
}
