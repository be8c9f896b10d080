/*
 * Connects second street line items to named-value exchange: only string inputs are written to the
 * item's Value, other input is ignored, and reads return Value unchanged.
 */
namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Address;

internal sealed class StiAddressStreet2NamedValueSystem : StiNamedItemValueSubsystem<StiAddressStreet2Item>
{
    private protected override void TrySetValue(StiAddressStreet2Item item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Value = value;
    }

    private protected override object GetValue(StiAddressStreet2Item item)
    {
        return item.Value;
    }
}
