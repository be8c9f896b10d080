using System.Threading.Tasks;
using Stimulsoft.Form.Exceptions;
using Stimulsoft.Form.Items;

namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// A new report or dashboard chosen in the start screen: it holds no form, so reading it tells the window
    /// to open the report designer with the matching wizard.
    /// </summary>
    internal sealed class StiReportWithoutFormReadWriter : StiNewFormReadWriter
    {
        private readonly string commandLine;

        internal static StiReportWithoutFormReadWriter NewDashboard()
        {
            return new StiReportWithoutFormReadWriter("-runwizard=blankdashboard");
        }

        internal static StiReportWithoutFormReadWriter NewReport()
        {
            return new StiReportWithoutFormReadWriter("-runwizard=blank");
        }

        public override Task<StiForm> ReadFormOrDefaultAsync()
        {
            throw new StiFormNotFoundInReportException("The new report holds no form.");
        }

        public override string GetReportCommandLineParameterOrDefault()
        {
            return commandLine;
        }

        private StiReportWithoutFormReadWriter(string commandLine)
        {
            this.commandLine = commandLine;
        }
    }
}
