/*
 * Moves a named component into another named container. LoadFrom reads ComponentName and
 * ParentName. CanBeAppliedTo rejects a component that is missing or has no parent, a target that
 * is not a StiContainer, and any move that would nest a component inside itself. ApplyTo detaches
 * the component and reattaches it, relying on those checks.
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
    internal class StiSetComponentParentCommand : StiReportEditingCommand
    {
        public string ComponentName { get; private set; }

        public string ParentName { get; private set; }

        internal override void LoadFrom(JObject jObject)
        {
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "ComponentName":
                        this.ComponentName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "ParentName":
                        this.ParentName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }

        internal override bool CanBeAppliedTo(StiReport targetReport)
        {
            var component = targetReport.GetComponentByName(this.ComponentName);

            if (component == null || component.Parent == null)
                return false;

            var parent = targetReport.GetComponentByName(this.ParentName) as StiContainer;

            if (parent == null)
                return false;

            // Walks from the target up through its ancestors. Finding the component means the
            // target is the component itself or lies inside it. For example, moving A into its
            // child B visits B, then A, and returns false.
            for (StiComponent ancestor = parent; ancestor != null; ancestor = ancestor.Parent)
                if (ancestor == component)
                    return false;

            return true;
        }

        internal override void ApplyTo(StiReport targetReport)
        {
            var component = targetReport.GetComponentByName(this.ComponentName);

            var parent = (StiContainer)targetReport.GetComponentByName(this.ParentName);

            // Removal from the old parent comes first so the component is not held by two
            // containers.
            component.Parent.Components.Remove(component);

            parent.Components.Add(component);
        }
    }
}
