/*
 * Adds a Properties entry to the context menu. Clicking it selects the designer's properties panel
 * through StiDockingPanelSelector.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools
{
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Actions.Properties.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Actions.Properties.png", null)]
    public class StiPropertiesCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Tools";

        /// <summary>
        /// Position 102 is one above the interaction service's 101 in the same Tools group,
        /// although that service targets the Viewer page type and this one ReportOrPage.
        /// </summary>
        public override int Position => 102;
        #endregion

        #region Methods.Events
        private void Properties_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception raised while selecting the panel is shown through
                // StiExceptionProvider rather than leaving the click handler.
                StiDockingPanelSelector.PropertiesPanelSelect(Designer);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiPropertiesCTService GetService()
        {
            // Exact-type lookup among the registered context services; null when none matches.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiPropertiesCTService)) as StiPropertiesCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            // No selection check is made, so the item is added for any selection, including none.
            this.Designer = designer;

            var itemProperties = new StiButtonItemX
            {
                Text = StiLocalization.Get("Panels", "Properties"),
                Image = StiReportDesignImages.Actions.Properties(StiImageSize.Small, true)
            };
            itemProperties.Click += Properties_Click;
            designer.cmDesigner.SubItems.Add(itemProperties);
        }
    }
}
