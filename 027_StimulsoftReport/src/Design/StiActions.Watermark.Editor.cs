/*
 * Opens the watermark editor for the current page as a modal dialog owned by the designer. A
 * report page gets the page setup form opened on its watermark tab. A dashboard gets a watermark
 * form built by the dashboard design assembly for the first selected component that supports
 * watermarks, or for the dashboard itself. The enabled state allows the command only for page and
 * dashboard selections, which are the two cases the command handles.
 */
#region Using

#region System
using System;
using System.CodeDom;
using System.Linq;
using System.Windows.Forms;
#endregion

#region Stimulsoft.Base
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
#endregion

#region Stimulsoft.Report
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Design.Controls;
#endregion
#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The class contains functions specifying the type of lists and objects in the designer.
    /// </summary>
    public static partial class StiActions
    {
        #region Watermark
        /// <summary>
        /// The class contains information about the selected state of the Watermark Actions.
        /// </summary>
        public sealed class Watermark
        {
            #region InvokeActions
            public static void InvokeWatermarkEditor(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();

                    // A page that is neither a report page nor a dashboard matches no branch, so
                    // nothing is opened.
                    if (page.IsPage)
                    {
                        // The form opens on its tab that holds the watermark settings; the
                        // modal form is disposed when it closes.
                        using (var formPageSetup = new StiPageSetupForm(page, designer, StiPageSetupForm.StiActiveTabIndex.WatermarkTab))
                        {
                            designer.AddOwnedForm(formPageSetup);
                            formPageSetup.ShowDialog();
                        }
                    }
                    else if (page.IsDashboard)
                    {
                        // The first selected component is used when it implements
                        // IStiDashboardWatermark; otherwise the dashboard page itself becomes the
                        // target.
                        var watermarkDashboard = page.GetSelectedComponents().ToList().FirstOrDefault() as IStiDashboardWatermark;
                        if (watermarkDashboard == null)
                            watermarkDashboard = page as IStiDashboardWatermark;

                        // The factory's form is shown modally and is disposed when the using block
                        // ends.
                        using (var formWatermark = StiDashboardDesignAssembly.GetWatermarkFormFactory(watermarkDashboard))
                        {
                            designer.AddOwnedForm(formWatermark);
                            formWatermark.ShowDialog();
                        }
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public sealed class States
            {
                public static bool GetEditorEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    // Enabled only when a page or a dashboard is selected, the two kinds
                    // InvokeWatermarkEditor handles.
                    return designer.IsPageSelected || designer.IsDashboardSelected;
                }
            }
            #endregion
        }
        #endregion
    }
}
