namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only bool values, which select or clear an option of a multiple selection.
/// </summary>
internal sealed class StiMultiSelectionOptionNamedValueSystem : StiNamedItemValueSubsystem<StiMultiSelectionOptionItem>
{
    private protected override void TrySetValue(StiMultiSelectionOptionItem item, object valueToSet)
    {
        if (valueToSet is not bool value)
            return;

        item.IsSelected = value;
    }

    private protected override object GetValue(StiMultiSelectionOptionItem item)
    {
        return item.IsSelected;
    }
}
