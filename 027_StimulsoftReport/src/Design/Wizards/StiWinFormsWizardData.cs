/*
 * Adds a new data connection to a report from the WinForms designer, synchronously only. A
 * database queued on the dictionary panel can replace the one from the connection dialog, and it
 * is taken once and cleared. The database is renamed if its name is already taken, added to the
 * report dictionary and connected, and then the user goes on to pick data from it. Any exception
 * along the way yields null.
 */
using System;
using Stimulsoft.Base.Wizards;
using System.Threading.Tasks;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Report.Design.Wizards
{
    public sealed class StiWinFormsWizardData : IStiWizardData
    {
        /// <summary>
        /// False tells callers to use CreateNewConnection, because the async variant throws.
        /// </summary>
        public bool AllowAsync => false;

        public object CreateNewConnection(object designer, object report, object ownerWindow)
        {
            try
            {
                var stiReport = (StiReport)report;

                var result = StiReportNewConnection.CreateNewConnection(designer as StiDesignerControl, stiReport);
                // Null means the dialog produced no connection, so nothing is added to the
                // dictionary.
                if (result == null) return null;

                var database = result.Database;
                var panelService = StiDictionaryPanelService.GetService(designer as StiDesignerControl);
                // Clearing the property means the queued database is used for one connection only.
                if (panelService != null && panelService.MoveToResourceXmlDatabase != null)
                {
                    database = panelService.MoveToResourceXmlDatabase;
                    panelService.MoveToResourceXmlDatabase = null;
                }

                var dictionary = stiReport.Dictionary;

                if (StiNameCreation.IsConnectionNameExists(stiReport, database.Name))
                {
                    var newDbName = StiNameCreation.CreateConnectionName(stiReport, database.Name);
                    // The alias follows the new name only when it matched the old name, so a
                    // custom alias is kept.
                    if (database.Name == database.Alias)
                        database.Alias = newDbName;
                    database.Name = newDbName;
                }

                dictionary.Databases.Add(database);
                dictionary.Connect(false, null, true);

                // SQL databases flagged to skip the schema wizard go straight to the data source
                // editor, and all others open the data selection form.
                if (result.SkipSchemaWizard && database is StiSqlDatabase)
                {
                    StiReportNewConnection.InvokeDataStoreSourceEdit(designer as StiDesignerControl, stiReport, (StiSqlDatabase)database, true);
                }
                else
                {
                    var form = new StiSelectDataForm(stiReport, database);
                    form.ShowDialog();
                }

                return database;
            }
            catch
            {
            }
            return null;
        }

        public Task<object> CreateNewConnectionAsync(object designer, object report, object ownerWindow)
        {
            throw new NotSupportedException();
        }
    }
}
