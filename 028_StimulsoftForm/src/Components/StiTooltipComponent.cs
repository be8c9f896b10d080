/*
 * Change-reporting string component whose value starts at the given default tooltip.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiTooltipComponent : StiEquatableValueComponent<string>
    {
        public StiTooltipComponent(string defaultValue) : base(defaultValue) { }
    }
}
