/*
 * Enum-valued component holding a StiPenStyle value that reports changes, starting at the default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiPenStyleComponent : StiEnumValueComponent<StiPenStyle>
    {
        internal StiPenStyleComponent(StiPenStyle defaultPenStyle) : base(defaultPenStyle) { }
    }
}
