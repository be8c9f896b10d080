namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only bool values for a table's check box cell.
/// </summary>
internal sealed class StiCheckBoxCellNamedValueSystem : StiNamedItemValueSubsystem<StiCheckBoxCellItem>
{
    private protected override void TrySetValue(StiCheckBoxCellItem item, object valueToSet)
    {
        if (valueToSet is not bool value)
            return;

        item.IsChecked = value;
    }

    private protected override object GetValue(StiCheckBoxCellItem item)
    {
        return item.IsChecked;
    }
}
