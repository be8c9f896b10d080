/*
 * Moves a named band to a given index inside its parent container's Components. LoadFrom reads
 * BandName and Index, CanBeAppliedTo checks that the band exists and that the index lies within
 * the parent's current list, and ApplyTo removes the band and reinserts it, relying on that check.
 */
using System;
using System.Linq;
using Stimulsoft.Report.Units;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    internal class StiSetBandPositionCommand : StiReportEditingCommand
    {
        public string BandName { get; private set; }

        public int Index { get; private set; }

        internal override void LoadFrom(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "BandName":
                        this.BandName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Index":
                        this.Index = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;
                }
            }
        }

        internal override bool CanBeAppliedTo(StiReport targetReport)
        {
            var band = targetReport.GetComponentByName(this.BandName) as StiBand;

            if (band == null)
                return false;

            var parent = band.Parent;

            int minIndex = 0;

            // The range is taken before removal, while the band is still counted, so with 4
            // components the accepted indexes are 0 to 3.
            int maxIndex = parent.Components.Count - 1;

            if (this.Index < minIndex || maxIndex < this.Index)
                return false;

            return true;
        }

        internal override void ApplyTo(StiReport targetReport)
        {
            var band = (StiBand)targetReport.GetComponentByName(this.BandName);

            StiContainer parent = band.Parent;

            int currIndex = parent.Components.IndexOf(band);

            // After removal the list is one shorter, so an Index equal to the old last position
            // inserts at the end. For example, a band at index 1 among 4 components moved to index
            // 3 ends up last, at index 3.
            parent.Components.RemoveAt(currIndex);

            parent.Components.Insert(this.Index, band);
        }
    }
}
