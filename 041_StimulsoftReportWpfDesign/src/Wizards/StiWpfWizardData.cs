/*
 * Implements the wizard data hook for WPF. It runs the new-connection dialog, adds the resulting
 * database to the report's dictionary and connects it. It then shows either the SQL data source
 * editor or the select-data window, so the user can pick data from the new connection. The
 * operation is synchronous only, and the async variant is not supported.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    public sealed class StiWpfWizardData : IStiWizardData
    {
        #region Methods.IStiWizardData
        /// <summary>
        /// Reporting false tells callers to use the synchronous method, because the async one
        /// throws.
        /// </summary>
        public bool AllowAsync => false;

        public object CreateNewConnection(object designer, object report, object ownerWindow)
        {
            var currentReport = report as StiReport;
            var newConnectionResult = StiReportNewConnection.CreateNewConnection(designer as
                StiWpfDesignerControl, currentReport, ownerWindow as System.Windows.Window);

            // A null result ends the process before anything is added to the dictionary.
            if (newConnectionResult == null)
            {
                return null;
            }

            var dictionary = currentReport.Dictionary;

            dictionary.Databases.Add(newConnectionResult.Database);
            // The dictionary connects right after the database is added, so the windows that
            // follow can work against the new connection.
            dictionary.Connect(false, null, true);

            // A SQL database that asks to skip the schema wizard goes straight to editing a data
            // source. Every other case opens the select-data window.
            if (newConnectionResult.SkipSchemaWizard && newConnectionResult.Database is StiSqlDatabase)
            {
                StiReportNewConnection.InvokeDataStoreSourceEdit(designer as 
                    StiWpfDesignerControl, currentReport, (StiSqlDatabase)newConnectionResult.Database, 
                    ownerWindow as System.Windows.Window);
            }
            else
            {
                var selectDataWindow = new StiSelectDataWindow(designer as StiWpfDesignerControl,
                    currentReport, newConnectionResult.Database);

                // The designer's window is preferred as owner, and the given owner window is used
                // only when there is no designer.
                if (designer != null)
                {
                    selectDataWindow.Owner = StiWindowHelper.FindWindow(designer as StiWpfDesignerControl);
                }
                else if (ownerWindow != null)
                {
                    selectDataWindow.Owner = ownerWindow as System.Windows.Window;
                }

                selectDataWindow.ShowDialog();
            }

            // The new database is returned whatever the user does in the follow-up window.
            return newConnectionResult.Database;
        }

        public Task<object> CreateNewConnectionAsync(object designer, object report, object ownerWindow)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
