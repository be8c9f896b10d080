/*
 * Describes a "bring to front" context tool for every page type, placed first (position 0) in the
 * "Focus" group, whose click is passed to the layout toolbar's InvokeBringToFront. The attribute
 * marks it obsolete in favour of StiOrderCRService, and CreateMenuItem adds nothing.
 */
#region Using directives
using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Toolbars;
#endregion

namespace Stimulsoft.Report.Design.ContextTools
{
    [Obsolete("This service is not used more. Please use StiOrderCRService.")]
    public class StiBringToFrontCTService : StiCTService
    {
        #region Properies
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.All;
            }
        }

        /// <summary>
        /// Gets group category.
        /// </summary>
        public override string GroupCategory
        {
            get
            {
                return "Focus";
            }
        }

        public override int Position
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Looks up the layout toolbar service for this tool's designer on every click and lets it
        /// carry out the reordering.
        /// </summary>
        private void miBringToFront_Click(object sender, EventArgs e)
        {
            StiLayoutToolbarService toolService = StiLayoutToolbarService.GetService(designer);
            toolService.InvokeBringToFront();
        }
        #endregion        

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Searches the globally registered context-tool services and returns the first one whose
        /// type is exactly this class, or null if none is registered.
        /// </summary>
        public static StiBringToFrontCTService GetService()
        {
            StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiCTService), false);

            foreach (StiCTService service in container)
            {
                // An exact type comparison, so a subclass instance is not returned.
                if (service.GetType() == typeof(StiBringToFrontCTService))
                    return service as StiBringToFrontCTService;
            }

            return null;
        }

        public override void CreateMenuItem(StiDesigner designer)
        {
        }
        #endregion
    }
}
