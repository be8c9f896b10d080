/*
 * Places a named component at new coordinates read from JSON. LoadFrom fills ComponentName, X and
 * Y, and CanBeAppliedTo only checks that the name resolves to a component. ApplyTo then writes X
 * to Left and Y to Top with no range check, relying on that lookup succeeding.
 */
using Stimulsoft.Report.Units;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    internal class StiSetComponentPositionCommand : StiReportEditingCommand
    {
        public string ComponentName { get; private set; }

        public double X { get; private set; }

        public double Y { get; private set; }

        /// <summary>
        /// A missing X or Y key leaves that value at 0, so ApplyTo sets the coordinate to 0 rather
        /// than keeping the old one.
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

                    case "X":
                        this.X = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case "Y":
                        this.Y = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;
                }
            }
        }

        internal override bool CanBeAppliedTo(StiReport targetReport)
        {
            var component = targetReport.GetComponentByName(this.ComponentName);

            return component != null;
        }

        internal override void ApplyTo(StiReport targetReport)
        {
            var component = targetReport.GetComponentByName(this.ComponentName);

            component.Left = this.X;
            component.Top = this.Y;
        }
    }
}
