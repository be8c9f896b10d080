/*
 * Change-reporting string component whose value starts at the given default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

internal class StiSpecialFontNameComponent : StiEquatableValueComponent<string>
{
    internal StiSpecialFontNameComponent(string defaultValue) : base(defaultValue) { }
}
