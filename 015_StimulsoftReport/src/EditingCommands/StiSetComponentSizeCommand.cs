/*
 * Resizes a named component to a width and height read from JSON. LoadFrom fills ComponentName,
 * Width and Height, CanBeAppliedTo only checks that the name resolves, and ApplyTo assigns both
 * sizes, relying on that check. Left and Top are not written, so the component keeps its current
 * position.
 */
using Stimulsoft.Report.Units;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    internal class StiSetComponentSizeCommand : StiReportEditingCommand
    {
        public string ComponentName { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        /// <summary>
        /// Keys other than these three are skipped. An absent Width or Height stays 0 and ApplyTo
        /// still writes it, so a command that gives only one dimension also overwrites the other.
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

                    case "Width":
                        this.Width = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case "Height":
                        this.Height = StiJsonReportObjectHelper.DeserializeDouble(property);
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

            component.Width = this.Width;
            component.Height = this.Height;
        }
    }
}
