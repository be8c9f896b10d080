/*
 * Sealed StiEnumValueComponent over StiHorizontalAlignment with just a constructor handing its
 * default alignment to the base class.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiValueHorizontalAlignmentComponent : StiEnumValueComponent<StiHorizontalAlignment>
    {
        public StiValueHorizontalAlignmentComponent(StiHorizontalAlignment defaultAlignment)
            : base(defaultAlignment)
        {
        }
    }
}
