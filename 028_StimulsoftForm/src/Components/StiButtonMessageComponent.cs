/*
 * Change-reporting string component whose value starts at the given default message.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiButtonMessageComponent : StiEquatableValueComponent<string>
    {
        public StiButtonMessageComponent(string defaultValue) : base(defaultValue) { }
    }
}
