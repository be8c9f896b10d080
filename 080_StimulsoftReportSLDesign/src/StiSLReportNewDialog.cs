/*
 * Creates a blank report in the given designer, raises the global created-report event, and then
 * returns the designer's report.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.SLDesign
{
    #region StiReportNewDialog
    public static class StiSLReportNewDialog
    {
        #region Methods
        public static StiReport CreateNewReport(StiSLDesignerControl designer)
        {
            StiActions.MainMenu.InvokeReportNewBlank(designer);

            StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer as IStiDesignerBase);

            // The null check runs after both calls, so a null designer is still passed to them.
            if (designer == null) return null;

            return designer.Report;
        }
        #endregion
    }
    #endregion
}
