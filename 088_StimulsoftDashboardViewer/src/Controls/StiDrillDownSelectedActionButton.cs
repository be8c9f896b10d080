/*
 * Bordered text button with the image slot aligned left and the text right. Its caption and
 * tooltip both come from the localized DrillDownSelected entry of the Dashboard section.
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
    public class StiDrillDownSelectedActionButton : StiActionButton
    {
        #region StiButton override

        /// <summary>
        /// Overrides without calling the base, so this refresh applies no image or icon.
        /// </summary>
        public override void RefreshImageOrIcon()
        {

        }
        #endregion Properties
        public StiDrillDownSelectedActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            DrawBorder = true;

            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleRight;
            Text = Loc.GetCleaned("Dashboard", "DrillDownSelected");

            ToolTip = Loc.GetCleaned("Dashboard", "DrillDownSelected");
        }
    }
}
