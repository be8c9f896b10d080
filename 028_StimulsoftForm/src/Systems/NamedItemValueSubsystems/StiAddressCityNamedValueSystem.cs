/*
 * Connects city items to named-value exchange: only string inputs are written to the item's Value,
 * any other input is ignored, and reads return Value unchanged.
 */
namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Address;

internal sealed class StiAddressCityNamedValueSystem : StiNamedItemValueSubsystem<StiAddressCityItem>
{
    private protected override void TrySetValue(StiAddressCityItem item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Value = value;
    }

    private protected override object GetValue(StiAddressCityItem item)
    {
        return item.Value;
    }
}
