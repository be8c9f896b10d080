using System;
using System.Windows.Forms;

using Stimulsoft.Base.Context;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.ContextTools
{
	/// <summary>
	/// Represents a service in the Context tool which allows to send the selected components to the background. 
	/// </summary>
    [Obsolete("This service is not used more. Please use StiOrderCRService.")]
	public class StiSendToBackCTService : StiCTService
	{
        #region Properties
        /// <summary>
        /// Gets a value indicating the type of the report page.
        /// </summary>
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.All;
            }
        }

        /// <summary>
        /// Gets a value which identifies commands that are included into the radial menu.
        /// </summary>
        public override string GroupCategory
        {
            get
            {
                return "Focus";
            }
        }

        /// <summary>
        /// Gets a value that indicates a position of the group in the radial menu.
        /// </summary>
        public override int Position
        {
            get
            {
                return 2;
            }
        }
        #endregion

        #region Handlers
        private void miSendToBack_Click(object sender, EventArgs e)
		{
			StiLayoutToolbarService service = StiLayoutToolbarService.GetService(designer);
			service.InvokeSendToBack();
		}
        #endregion

        #region Methods
        public override Type GetInterfaceType()
		{
			// Null means the tool exposes no interface type.
			return null;
		}

        public static StiSendToBackCTService GetService()
        {
            StiServiceContainer tools = StiConfig.Services.GetServices(typeof(StiCTService), false);
            foreach (StiCTService service in tools)
            {
                // Compares the exact type, so a subclass registered as a context tool is not
                // returned.
                if (service.GetType() == typeof (StiSendToBackCTService)) return service as StiSendToBackCTService;
            }
            // Null when no such tool is registered in the configuration.
            return null;
        }
        
        /// <summary>
        /// Creates no menu item, so the tool never appears in the radial menu.
        /// </summary>
        public override void CreateMenuItem(StiDesigner designer)
        {
		}
        #endregion
    }
}
