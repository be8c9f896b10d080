using System;
using Stimulsoft.Report.Components;
using StiBase = Stimulsoft.Base;

namespace Stimulsoft.Report.Design.ContextTools
{
    /// <summary>
    /// Display Print On First Page option in context menu
    /// </summary>
    [System.Obsolete("This service is not used more.")]
    public class StiPrintOnFirstPageCTService : StiCTService
    {
        #region Properties

        /// <summary>
        /// Gets a page type, in which this service will be available
        /// </summary>
        public override StiPageType PageType
        {
            get 
            {
                return StiPageType.Page;
            }
        }

        /// <summary>
        /// Gets a category, in which this item will be located
        /// </summary>
        public override string GroupCategory
        {
            get 
            {
                return "Options";
            }
        }

        /// <summary>
        /// Gets a position of this item in the group
        /// </summary>
        public override int Position
        {
            get 
            {
                return 1;
            }
        }

        #endregion

        #region Methods
        private void miPrintOnFirstPage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Gets the type of interface.
        /// </summary>
        /// <returns>Type of interface.</returns>
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiPrintOnFirstPageCTService GetService()
        {
            // Returns the registered instance matched by exact type; null when none is registered.
            StiBase.Services.StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiCTService), false);
            foreach (StiCTService servis in services)
            {
                if (servis.GetType() == typeof(StiPrintOnFirstPageCTService))
                    return servis as StiPrintOnFirstPageCTService;
            }
            return null;
        }

        public override void CreateMenuItem(StiDesigner designer)
        {
        }
        #endregion
    }
}
