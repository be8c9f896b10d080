/*
 * Change-reporting string component whose value starts at the given default key.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiVersionKeyComponent : StiEquatableValueComponent<string>
    {
        public StiVersionKeyComponent(string defaultValue) : base(defaultValue) { }
    }
}
