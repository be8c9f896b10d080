namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;

/// <summary>
/// Accepts only bool values, which check or uncheck the check box.
/// </summary>
internal sealed class StiCheckBoxNamedValueSystem : StiNamedItemValueSubsystem<StiCheckBoxElement>
{
    private protected override void TrySetValue(StiCheckBoxElement item, object valueToSet)
    {
        if (valueToSet is not bool value)
            return;

        item.IsChecked = value;
    }

    private protected override object GetValue(StiCheckBoxElement item)
    {
        return item.IsChecked;
    }
}
