namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only bool values, which select or clear the custom option of a multiple selection.
/// </summary>
internal sealed class StiMultiSelectionCustomOptionNamedValueSystem : StiNamedItemValueSubsystem<StiMultiSelectionCustomOptionItem>
{
    private protected override void TrySetValue(StiMultiSelectionCustomOptionItem item, object valueToSet)
    {
        if (valueToSet is not bool value)
            return;

        item.IsSelected = value;
    }

    private protected override object GetValue(StiMultiSelectionCustomOptionItem item)
    {
        return item.IsSelected;
    }
}
