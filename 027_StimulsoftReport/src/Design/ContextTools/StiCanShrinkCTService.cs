/*
 * Declares a dashboard-only context tool in the Options group, bound to components that implement
 * IStiCanShrink. GetService locates the instance registered in StiDesignerOptions.ContextMenu.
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
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.", false)]
    public class StiCanShrinkCTService : StiCTService
	{

		#region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Options";

        /// <summary>
        /// Position 61 falls between the can-grow tool's 60 and the can-break tool's 62.
        /// </summary>
        public override int Position => 61;
        #endregion

        public override Type GetInterfaceType()
        {
            return typeof(IStiCanShrink);
        }

        /// <summary>
        /// Returns the first menu entry whose runtime type is exactly StiCanShrinkCTService. It
        /// returns null when the collection is empty or holds no such entry.
        /// </summary>
        public static StiCanShrinkCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                if (service.GetType() == typeof(StiCanShrinkCTService))
                    return service as StiCanShrinkCTService;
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

        public StiCanShrinkCTService()
		{
		}
	}
}
