/*
 * Change-reporting string component whose value starts at the given default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiUserIdComponent : StiEquatableValueComponent<string>
    {
        public StiUserIdComponent(string defaultValue) : base(defaultValue) { }
    }
}
