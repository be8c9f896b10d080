using System;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using System.Threading.Tasks;
using System.Windows;
using Stimulsoft.Base.Wizards;
using ObtaFen;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
#if STIDESIGNER
using ControlTemplates = System.Windows.Controls.ControlTemplates;
using Stimulsoft.Designer.Windows;
#elif STIREPORT
using ControlTemplates = Stimulsoft.Base.Drawing.ControlTemplates;
#elif BLAZOR
using ViewerAndDesignerStyles = ObtaFen.StiClientDesignerStyles;
#endif

namespace ObtaFen.Wizards
{
    public sealed class StiCloudWizardData : IStiWizardData
    {
        public bool AllowAsync => true;

        public object CreateNewConnection(object designer, object report, object ownerWindow)
        {
            throw new NotSupportedException();
        }

        public async Task<object> CreateNewConnectionAsync(object designer, object report, object ownerWindow)
        {
            var reprotObj = report as StiReport;
            var result = await StiCloudReportNewConnection.CreateNewConnectionAsync(designer as StiDesignerControl, reprotObj, ownerWindow as Window);
            if (result == null) return null;

            var dictionary = reprotObj.Dictionary;
            dictionary.Databases.Add(result.Database);
            dictionary.Connect();

            if (result.SkipSchemaWizard && result.Database is StiSqlDatabase)
            {
                await StiCloudReportNewConnection.InvokeDataStoreSourceEditAsync(
                    designer as StiDesignerControl, 
                    reprotObj, 
                    (StiSqlDatabase)result.Database, 
                    ownerWindow as Window);
            }
            else
            {
                var wizardData = new StiCloudSelectDataWindow(designer as StiDesignerControl, reprotObj, result.Database);
                if (designer != null) wizardData.Owner = StiWindowHelper.FindWindow(designer as StiDesignerControl);
                else if (ownerWindow != null) wizardData.Owner = ownerWindow as Window;
                wizardData.ShowDialog();
            }

            return result.Database;
        }
    }
}
