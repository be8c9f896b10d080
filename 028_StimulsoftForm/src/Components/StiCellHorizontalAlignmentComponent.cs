/*
 * Sealed StiEnumValueComponent over StiHorizontalAlignment that adds only a constructor passing
 * the default alignment to the base.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiCellHorizontalAlignmentComponent : StiEnumValueComponent<StiHorizontalAlignment>
    {
        public StiCellHorizontalAlignmentComponent(StiHorizontalAlignment defaultAlignment)
            : base(defaultAlignment)
        {
        }
    }
}
