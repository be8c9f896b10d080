/*
 * Sealed StiEnumValueComponent over StiVerticalAlignment that adds only a constructor passing the
 * default alignment to the base.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiVerticalAlignmentComponent : StiEnumValueComponent<StiVerticalAlignment>
    {
        public StiVerticalAlignmentComponent(StiVerticalAlignment defaultAlignment)
            : base(defaultAlignment)
        {
        }
    }
}
