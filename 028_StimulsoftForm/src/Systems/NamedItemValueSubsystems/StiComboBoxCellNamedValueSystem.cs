namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only int values, the index of the option selected in a table's combo box cell.
/// </summary>
internal sealed class StiComboBoxCellNamedValueSystem : StiNamedItemValueSubsystem<StiComboBoxCellItem>
{
    private protected override void TrySetValue(StiComboBoxCellItem item, object valueToSet)
    {
        if (valueToSet is not int value)
            return;

        item.SelectedIndex = value;
    }

    private protected override object GetValue(StiComboBoxCellItem item)
    {
        return item.SelectedIndex;
    }
}
