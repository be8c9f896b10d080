using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Start or end points of cross lines on the page whose line is gone; LostPointsNames names them.
    /// </summary>
    public class StiLostPointsOnPageCheck : StiPageCheck
    {
        public string LostPointsNames { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckPage", "StiLostPointsOnPageCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckPage", "StiLostPointsOnPageCheckLong"), LostPointsNames, ElementName);

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        public override object ProcessCheck(StiReport report, object obj)
        {
            var page = obj as StiPage;
            if (page == null) return null;

            var components = page.GetComponents().Cast<StiComponent>().ToList();
            var lost = components.OfType<StiPointPrimitive>()
                .Where(p => !components.OfType<StiCrossLinePrimitive>().Any(l => l.Guid == p.ReferenceToGuid))
                .Select(p => p.Name).ToArray();
            if (lost.Length == 0) return null;

            return new StiLostPointsOnPageCheck { Element = page, LostPointsNames = string.Join(", ", lost) };
        }
    }
}
