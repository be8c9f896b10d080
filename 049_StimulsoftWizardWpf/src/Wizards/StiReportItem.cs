using Stimulsoft.Wizard.Wpf.Wizards.Info;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// An item of the new-report page's list of report files.
    /// </summary>
    public class StiReportItem
    {
        public StiReportInfo Info { get; }

        public string Path => Info?.Path;

        public string Name => string.IsNullOrEmpty(Info?.Alias) ? Info?.Name : Info.Alias;

        public string Description => Info?.Description;

        /// <summary>
        /// Whether the item was found by the search (not listed from the folder).
        /// </summary>
        public bool IsFound { get; }

        public override string ToString() => Name;

        public StiReportItem(StiReportInfo info, bool isFound)
        {
            Info = info;
            IsFound = isFound;
        }
    }
}
