/*
 * Deletes a named component from a report. LoadFrom reads the name from a JSON object,
 * CanBeAppliedTo checks that the component exists and sits inside a parent container, and ApplyTo
 * removes it from that parent's Components. ApplyTo repeats the lookup without any checks, so it
 * depends on CanBeAppliedTo having returned true first.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Units;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    internal class StiDeleteComponentCommand : StiReportEditingCommand
    {
        public string ComponentName { get; private set; }

        /// <summary>
        /// Keys other than ComponentName are ignored, and if that key is absent the name stays
        /// null.
        /// </summary>
        internal override void LoadFrom(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "ComponentName":
                        this.ComponentName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }

        internal override bool CanBeAppliedTo(StiReport targetReport)
        {
            StiComponent component = targetReport.GetComponentByName(this.ComponentName);

            return component != null && component.Parent != null;
        }

        internal override void ApplyTo(StiReport targetReport)
        {
            StiComponent component = targetReport.GetComponentByName(this.ComponentName);

            component.Parent.Components.Remove(component);
        }
    }
}
