/*
 * Declares a dashboard-only context tool in the Text group, bound to components that implement
 * IStiEditable. GetService finds the instance registered in StiDesignerOptions.ContextMenu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// EditorBrowsable set to Never hides the class from IntelliSense. The false flag keeps any use
    /// of the class a warning, not a build error.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.", false)]
    public class StiEditableCTService : StiCTService
	{
		
		#region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Text";

        public override int Position => 109;
        #endregion

        public override Type GetInterfaceType()
        {
            return typeof(IStiEditable);
        }

        /// <summary>
        /// Scans the shared menu in order for an entry of exactly this type, not a subclass. It
        /// returns null when none is registered.
        /// </summary>
        public static StiEditableCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                if (service.GetType() == typeof(StiEditableCTService))
                    return service as StiEditableCTService;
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

        public StiEditableCTService()
		{
		}
	}
}
