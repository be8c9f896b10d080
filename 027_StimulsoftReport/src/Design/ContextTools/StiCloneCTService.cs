#if !CLOUD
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
    public class StiCloneCTService : StiCTService
	{

		#region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Data";

        public override int Position => 35;
        #endregion

        public override Type GetInterfaceType()
        {
            return typeof(IStiClone);
        }

        public static StiCloneCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                if (service.GetType() == typeof(StiCloneCTService))
                    return service as StiCloneCTService;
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

        public StiCloneCTService()
		{
		}
	}
}
#endif
