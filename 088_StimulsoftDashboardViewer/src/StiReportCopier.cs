/*
 * Makes a separate report instance from an existing one. It serializes and reloads the report, or
 * creates an instance of its compiled type, and then carries over variable values, dialog item
 * lists, registered data, business objects and resources.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Dashboard.Viewer
{
    public class StiReportCopier
    {
        public static StiReport Copy(StiReport report)
        {
            StiReport reportCopy;
            // A save-and-load round trip is used unless the report is compiled, fully trusted and
            // not forced into interpretation. Otherwise a new instance of the report's own type is
            // created.
            if (!StiOptions.Engine.FullTrust || report.CalculationMode == StiCalculationMode.Interpretation ||
                StiOptions.Engine.ForceInterpretationMode || report.NeedsCompiling)
            {
                reportCopy = new StiReport();

                var stream = new MemoryStream();
                report.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                reportCopy.Load(stream);
                stream.Close();
            }
            else
            {
                reportCopy = StiActivator.CreateObject(report.GetType()) as StiReport;
            }

            // Every page is pointed back at the copy as its owning report.
            reportCopy.Pages.ToList().ForEach(p => p.Report = reportCopy);
            
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                var newVariable = reportCopy.Dictionary.Variables[variable.Name];
                if (newVariable != null)
                {
                    // The arrays are cloned, so changing item lists in the copy leaves the
                    // source's lists alone.
                    newVariable.DialogInfo.Keys = variable.DialogInfo.Keys?.Clone() as string[];
                    newVariable.DialogInfo.Values = variable.DialogInfo.Values?.Clone() as string[];
                    newVariable.DialogInfo.CheckedStates = variable.DialogInfo.CheckedStates?.Clone() as bool[];
                }

                string name = StiCodeDomSerializator.ReplaceSymbols(variable.Name);
                // A compiled report keeps a variable in a public field whose name is the variable
                // name passed through ReplaceSymbols. That field's current value is copied.
                FieldInfo fi = report.GetType().GetField(name);
                if (fi != null) reportCopy[variable.Name] = fi.GetValue(report);
            }

            if (report.Variables != null && report.Variables.Count > 0)
            {
                foreach (string varName in report.Variables.Keys)
                {
                    PropertyInfo pi = report.GetType().GetProperty(varName);
                    // For a read-only property of that name, the value is taken from the Variables
                    // dictionary. Otherwise it goes through the report indexer.
                    if ((pi != null) && (!pi.CanWrite))
                        reportCopy[varName] = report.Variables[varName];
                    else
                        reportCopy[varName] = report[varName];
                }
            }

            // No variable in the copy asks the user for input again.
            reportCopy.Dictionary.Variables.ToList().ForEach(v => v.RequestFromUser = false);
            reportCopy.RegData(report.DataStore, false);
            reportCopy.RegBusinessObject(report.BusinessObjectsStore, false);

            // The copy's resources are replaced by the source report's resources.
            reportCopy.Dictionary.Resources.Clear();
            reportCopy.Dictionary.Resources.AddRange(report.Dictionary.Resources);

            return reportCopy;
        }
    }
}
