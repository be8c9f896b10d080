namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only string values for a table's text box cell.
/// </summary>
internal sealed class StiTextBoxCellNamedValueSystem : StiNamedItemValueSubsystem<StiTextBoxCellItem>
{
    private protected override void TrySetValue(StiTextBoxCellItem item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        item.Text = value;
    }

    private protected override object GetValue(StiTextBoxCellItem item)
    {
        return item.Text;
    }
}
