namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;

/// <summary>
/// Accepts only decimal values for the number box's value.
/// </summary>
internal sealed class StiNumberBoxNamedValueSystem : StiNamedItemValueSubsystem<StiNumberBoxElement>
{
    private protected override void TrySetValue(StiNumberBoxElement item, object valueToSet)
    {
        if (valueToSet is not decimal value)
            return;

        item.Value = value;
    }

    private protected override object GetValue(StiNumberBoxElement item)
    {
        return item.Value;
    }
}
