/*
 * Declares a dashboard-only context tool in the Options group, bound to components that implement
 * IStiCanGrow. Its Position of 60 is the lowest among the Options tools shown here.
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
    public class StiCanGrowCTService : StiCTService
	{
		
		#region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Options";

        public override int Position => 60;
        #endregion

        /// <summary>
        /// The returned type ties the tool to IStiCanGrow, in the same way the can-shrink tool
        /// returns IStiCanShrink.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return typeof(IStiCanGrow);
        }

        public static StiCanGrowCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                // GetType() equality, rather than an is check, matches only an instance of exactly
                // this class. Because of that, the following as cast cannot yield null.
                if (service.GetType() == typeof(StiCanGrowCTService))
                    return service as StiCanGrowCTService;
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

        public StiCanGrowCTService()
		{
		}
	}
}
