/*
 * Connects zip code items to named-value exchange: only string inputs are written to the item's
 * Value, other input is ignored, and reads return Value unchanged.
 */
namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Address;

internal sealed class StiAddressZipCodeNamedValueSystem : StiNamedItemValueSubsystem<StiAddressZipCodeItem>
{
    private protected override void TrySetValue(StiAddressZipCodeItem item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Value = value;
    }

    private protected override object GetValue(StiAddressZipCodeItem item)
    {
        return item.Value;
    }
}
