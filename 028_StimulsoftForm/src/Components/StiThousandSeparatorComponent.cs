/*
 * Enum-valued component holding a StiThousandSeparator value that reports changes, and its
 * constructor argument is the starting default.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiThousandSeparatorComponent : StiEnumValueComponent<StiThousandSeparator>
    {
        public StiThousandSeparatorComponent(StiThousandSeparator defaultAlignment) : base(defaultAlignment) { }
    }
}
