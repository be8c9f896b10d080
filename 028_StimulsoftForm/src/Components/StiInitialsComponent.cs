/*
 * Change-reporting string component whose value starts at the given default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

internal class StiInitialsComponent : StiEquatableValueComponent<string>
{
    internal StiInitialsComponent(string defaultValue) : base(defaultValue) { }
}
