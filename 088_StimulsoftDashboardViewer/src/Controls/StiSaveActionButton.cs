using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiSaveActionButton : StiActionButton
    {
        #region Methods

        /// <summary>
        /// Shows the save action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.Save);
        }
        #endregion

        public StiSaveActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("Buttons", "Save");
        }
    }
}
