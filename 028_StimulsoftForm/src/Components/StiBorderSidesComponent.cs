/*
 * Enum-valued component holding a StiBorderSides value that reports changes, starting at the given
 * default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiBorderSidesComponent : StiEnumValueComponent<StiBorderSides>
    {
        internal StiBorderSidesComponent(StiBorderSides defaultBorderSides) : base(defaultBorderSides) { }
    }
}
