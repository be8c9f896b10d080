using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// A component (or, with IsDataSource, a data source) whose name another one of the report has too.
    /// </summary>
    public class StiDuplicatedNameCheck : StiComponentCheck
    {
        public bool IsDataSource { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckComponent", "StiDuplicatedNameCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckComponent", "StiDuplicatedNameCheckLong"), ElementName);

        public override StiCheckStatus Status => StiCheckStatus.Error;

        public override object ProcessCheck(StiReport report, object obj)
        {
            var component = obj as StiComponent;
            if (component == null || string.IsNullOrEmpty(component.Name) || report == null) return null;

            var same = report.GetComponents().Cast<StiComponent>().Count(c => c.Name == component.Name);
            var source = report.Dictionary.DataSources.Cast<StiDataSource>().Any(s => s.Name == component.Name);
            if (same < 2 && !source) return null;

            return new StiDuplicatedNameCheck { Element = component, IsDataSource = same < 2 };
        }
    }
}
