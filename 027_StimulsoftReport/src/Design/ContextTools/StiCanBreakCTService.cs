/*
 * Declares a dashboard-only context tool in the Options group, bound to components that implement
 * IStiBreakable. Its Position is 62, after the can-grow (60) and can-shrink (61) tools and before
 * auto-width (64).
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
    public class StiCanBreakCTService : StiCTService
	{
		
		#region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Options";

        public override int Position => 62;
        #endregion

        public override Type GetInterfaceType()
        {
            return typeof(IStiBreakable);
        }
                
        /// <summary>
        /// Walks StiDesignerOptions.ContextMenu in order and returns the first entry whose runtime
        /// type is exactly this class. An empty collection or no match yields null, so callers must
        /// check the result.
        /// </summary>
        public static StiCanBreakCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                if (service.GetType() == typeof(StiCanBreakCTService))
                    return service as StiCanBreakCTService;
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

        public StiCanBreakCTService()
        {
        }
	}
}
