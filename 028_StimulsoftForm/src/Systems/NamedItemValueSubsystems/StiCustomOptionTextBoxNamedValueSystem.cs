namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only string values for the text typed into a custom option.
/// </summary>
internal sealed class StiCustomOptionTextBoxNamedValueSystem : StiNamedItemValueSubsystem<StiCustomOptionTextBoxItem>
{
    private protected override void TrySetValue(StiCustomOptionTextBoxItem item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Text = value;
    }

    private protected override object GetValue(StiCustomOptionTextBoxItem item)
    {
        return item.Text;
    }
}
