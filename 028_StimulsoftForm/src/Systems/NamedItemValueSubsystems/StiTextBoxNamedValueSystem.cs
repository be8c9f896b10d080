namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;

/// <summary>
/// Accepts only string values for the text box's text.
/// </summary>
internal sealed class StiTextBoxNamedValueSystem : StiNamedItemValueSubsystem<StiTextBoxElement>
{
    private protected override void TrySetValue(StiTextBoxElement item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Text = value;
    }

    private protected override object GetValue(StiTextBoxElement item)
    {
        return item.Text;
    }
}
