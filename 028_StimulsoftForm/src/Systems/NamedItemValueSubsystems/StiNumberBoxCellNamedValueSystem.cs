namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// Accepts only decimal values for a table's number box cell.
/// </summary>
internal sealed class StiNumberBoxCellNamedValueSystem : StiNamedItemValueSubsystem<StiNumberBoxCellItem>
{
    private protected override void TrySetValue(StiNumberBoxCellItem item, object valueToSet)
    {
        if (valueToSet is not decimal value)
            return;

        item.Number = value;
    }

    private protected override object GetValue(StiNumberBoxCellItem item)
    {
        return item.Number;
    }
}
