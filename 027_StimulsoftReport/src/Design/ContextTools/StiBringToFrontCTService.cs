/*
 * Describes a context tool in the Focus group that applies to report pages, dashboards and
 * screens, so PageType combines all three flags. Unlike the Options tools, it names no component
 * interface: GetInterfaceType returns null. GetService finds the registered instance by scanning
 * StiDesignerOptions.ContextMenu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.ContextTools
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more. Please use StiOrderCRService.", false)]
    public class StiBringToFrontCTService : StiCTService
	{
        #region Properties.override
        public override StiPageType PageType => (StiPageType.Page | StiPageType.Dashboard | StiPageType.Screen);

        public override string GroupCategory => "Focus";

        public override int Position => 0;
        #endregion

        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiBringToFrontCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                // GetType() equality skips derived classes. The first exact match wins, and null
                // comes back when the menu holds no instance of this class.
                if (service.GetType() == typeof(StiBringToFrontCTService))
                    return service as StiBringToFrontCTService;
            }
            return null;
        }

        /// <summary>
        /// Creates ContextMenu.
        /// </summary>
        /// <param name="designer">Model of ContextMenu.</param>
        public override void CreateMenuItem(StiDesignerControl designer)
        {
        }

        public StiBringToFrontCTService()
		{
		}
	}
}
