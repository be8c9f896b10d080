/*
 * Enum-valued component holding a StiGridLines value that reports changes, starting at the given
 * default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiGridLinesComponent : StiEnumValueComponent<StiGridLines>
    {
        internal StiGridLinesComponent(StiGridLines defaultGridLines) : base(defaultGridLines) { }
    }
}
