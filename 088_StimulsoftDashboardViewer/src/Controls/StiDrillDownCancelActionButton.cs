/*
 * Bordered button that shows only text, with the image slot aligned left and the text right. Its
 * caption and tooltip both come from the localized Cancel entry of the Buttons section.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;


namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiDrillDownCancelActionButton : StiActionButton
    {
        #region StiButton override

        /// <summary>
        /// Overrides without calling the base, so this refresh applies no image or icon.
        /// </summary>
        public override void RefreshImageOrIcon()
        {

        }
        #endregion Properties

        public StiDrillDownCancelActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            DrawBorder = true;

            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleRight;
            Text = Loc.GetCleaned("Buttons", "Cancel");

            ToolTip = Loc.GetCleaned("Buttons", "Cancel");
        }
    }
}
