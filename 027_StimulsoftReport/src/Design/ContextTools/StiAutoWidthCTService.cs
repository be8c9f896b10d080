/*
 * Declares a dashboard-only context tool in the Options group, bound to components that implement
 * IStiAutoWidth. GetService can return it only after an instance has been added to the shared
 * StiDesignerOptions.ContextMenu collection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// EditorBrowsable set to Never hides the class from IntelliSense. Passing false to Obsolete
    /// makes any use a compiler warning rather than an error.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("This service is not used more.", false)]
    public class StiAutoWidthCTService : StiCTService
	{
        #region Properties.override
        public override StiPageType PageType => (StiPageType.Dashboard);

        public override string GroupCategory => "Options";

        public override int Position => 64;
        #endregion

        public override Type GetInterfaceType()
        {
            return typeof(IStiAutoWidth);
        }

        public static StiAutoWidthCTService GetService()
        {
            foreach (StiCTService service in StiDesignerOptions.ContextMenu)
            {
                // The exact type comparison means a subclass registered in the menu is not
                // returned.
                if (service.GetType() == typeof(StiAutoWidthCTService))
                    return service as StiAutoWidthCTService;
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

        public StiAutoWidthCTService()
        {
        }
    }
}
