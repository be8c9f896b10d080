/*
 * Sets the height of a named band from a value loaded from JSON. LoadFrom fills BandName and
 * Height, CanBeAppliedTo confirms that the name resolves to a StiBand, and ApplyTo assigns the
 * height, relying on that check.
 */
using Stimulsoft.Report.Units;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    internal class StiSetBandHeightCommand : StiReportEditingCommand
    {
        public string BandName { get; private set; }

        public double Height { get; private set; }

        /// <summary>
        /// Missing keys keep their defaults, a null BandName or a Height of 0, and unknown keys are
        /// skipped.
        /// </summary>
        internal override void LoadFrom(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "BandName":
                        this.BandName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Height":
                        this.Height = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;
                }
            }
        }

        internal override bool CanBeAppliedTo(StiReport targetReport)
        {
            // The as-cast yields null for a component that exists but is not a band, so such a
            // name is rejected rather than resized.
            var band = targetReport.GetComponentByName(this.BandName) as StiBand;

            return band != null;
        }

        internal override void ApplyTo(StiReport targetReport)
        {
            var band = targetReport.GetComponentByName(this.BandName) as StiBand;

            band.Height = this.Height;
        }
    }
}
