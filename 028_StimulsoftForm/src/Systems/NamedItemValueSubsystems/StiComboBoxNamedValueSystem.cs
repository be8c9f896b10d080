namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;
using System.Linq;

/// <summary>
/// A string value selects the option of that text; with no such option it becomes the typed text of an editable combo box, else it is ignored.
/// </summary>
internal sealed class StiComboBoxNamedValueSystem : StiNamedItemValueSubsystem<StiComboBoxElement>
{
    private protected override void TrySetValue(StiComboBoxElement item, object valueToSet)
    {
        if (valueToSet is not string value)
            return;

        var option = item.Options.FirstOrDefault(o => o.Text == value);
        if (option == null && !item.Editable)
            return;

        foreach (var other in item.Options)
            other.IsSelected = other == option;

        if (option == null)
            item.CustomOption.Text = value;
    }

    private protected override object GetValue(StiComboBoxElement item)
    {
        return item.SelectedOption;
    }
}
