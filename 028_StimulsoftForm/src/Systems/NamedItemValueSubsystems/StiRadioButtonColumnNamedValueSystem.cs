namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;

/// <summary>
/// The value of a radio button column is the index of its checked row, -1 for none; an int value checks that row alone.
/// </summary>
internal sealed class StiRadioButtonColumnNamedValueSystem : StiNamedItemValueSubsystem<StiRadioButtonColumnItem>
{
    private protected override void TrySetValue(StiRadioButtonColumnItem item, object valueToSet)
    {
        if (valueToSet is not int value)
            return;

        for (var i = 0; i < item.Cells.Count; i++)
            item.Cells[i].IsChecked = i == value;
    }

    private protected override object GetValue(StiRadioButtonColumnItem item)
    {
        for (var i = 0; i < item.Cells.Count; i++)
        {
            if (item.Cells[i].IsChecked)
                return i;
        }

        return -1;
    }
}
