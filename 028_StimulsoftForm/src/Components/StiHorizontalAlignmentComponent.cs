/*
 * Sealed StiEnumValueComponent over StiHorizontalAlignment that adds nothing but a constructor
 * forwarding the default alignment to the base.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiHorizontalAlignmentComponent : StiEnumValueComponent<StiHorizontalAlignment>
    {
        public StiHorizontalAlignmentComponent(StiHorizontalAlignment defaultAlignment)
            : base(defaultAlignment)
        {
        }
    }
}
