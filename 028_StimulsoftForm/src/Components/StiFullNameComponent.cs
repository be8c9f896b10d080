/*
 * Change-reporting string component whose value starts at the given default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

internal class StiFullNameComponent : StiEquatableValueComponent<string>
{
    internal StiFullNameComponent(string defaultValue) : base(defaultValue) { }
}
