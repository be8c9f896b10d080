namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;
using System;

/// <summary>
/// Accepts DateTime values, and null, which clears the date.
/// </summary>
internal sealed class StiDateTimeBoxNamedValueSystem : StiNamedItemValueSubsystem<StiDateTimeBoxElement>
{
    private protected override void TrySetValue(StiDateTimeBoxElement item, object valueToSet)
    {
        if (valueToSet is DateTime value)
            item.DateValue = value;
        else if (valueToSet == null)
            item.DateValue = null;
    }

    private protected override object GetValue(StiDateTimeBoxElement item)
    {
        return item.DateValue;
    }
}
