using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    /// <summary>
    /// What the new-connection dialogs of the designers give back: the connection that was made, not yet added to a
    /// dictionary, and whether the caller goes straight to the SQL source editor instead of the schema wizard.
    /// </summary>
    public class StiCreateNewConnectionResult
    {
        public PriviVel Database { get; set; }

        public bool SkipSchemaWizard { get; set; }
    }
}
