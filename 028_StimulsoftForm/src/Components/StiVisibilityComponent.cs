/*
 * Change-reporting bool component whose value starts at the given default and reports only real
 * changes.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiVisibilityComponent : StiEquatableValueComponent<bool>
    {
        public StiVisibilityComponent(bool defaultValue) : base(defaultValue) { }
    }
}
