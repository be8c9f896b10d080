namespace Stimulsoft.Wizard.Wpf.Wizards.Info
{
    /// <summary>
    /// What the new-report page shows of a report file of the reports folder: its file, name, alias and description.
    /// </summary>
    public class StiReportInfo
    {
        public string Path { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }
    }
}
