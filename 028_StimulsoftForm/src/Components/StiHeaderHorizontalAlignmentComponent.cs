/*
 * Sealed StiEnumValueComponent over StiHorizontalAlignment whose only member is a constructor that
 * passes the default alignment to its base.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiHeaderHorizontalAlignmentComponent : StiEnumValueComponent<StiHorizontalAlignment>
    {
        public StiHeaderHorizontalAlignmentComponent(StiHorizontalAlignment defaultAlignment)
            : base(defaultAlignment)
        {
        }
    }
}
