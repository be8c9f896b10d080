#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Components;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Deletes the checked page or component from its report.
    /// </summary>
    public class StiDeleteComponentAction : StiAction
    {
        #region Properties.Override
        public override string Name
        {
            get
            {
                return StiLocalizationExt.Get("CheckActions", "Delete");
            }
        }

        public override string Description
        {
            get
            {
                return StiLocalizationExt.Get("CheckActions", "StiDeleteComponentActionDescription");
            }
        }
        #endregion

        #region Methods.Override
        public override void Invoke(StiReport report, object element, string elementName)
        {
            base.Invoke(report, element, elementName);

            var page = element as StiPage;
            if (page != null)
            {
                // A page is removed from the report's page list, not from a container.
                var pageReport = page.Report ?? report;
                if (pageReport != null && pageReport.Pages.Contains(page))
                    pageReport.Pages.Remove(page);
                return;
            }

            var component = element as StiComponent;
            if (component != null && component.Parent != null)
                component.Parent.Components.Remove(component);
        }
        #endregion
    }
}
