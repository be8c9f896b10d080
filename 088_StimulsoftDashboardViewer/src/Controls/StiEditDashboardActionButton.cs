/*
 * Icon button for editing: each image refresh applies the viewer's edit image. Its tooltip comes
 * from the Edit entry of the QueryBuilder localization section.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;


namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiEditDashboardActionButton : StiActionButton
    {
        #region StiButton override
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.Edit);
        }
        #endregion Properties

        public StiEditDashboardActionButton(StiControlColorCollection colors, Point? position = null) : base(colors, position)
        {
            ToolTip = Loc.Get("QueryBuilder", "Edit");
        }
    }
}
