namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;
using System.Linq;

/// <summary>
/// A string value selects the option of that text and clears the others; a text that no option has is ignored.
/// </summary>
internal sealed class StiSingleSelectionNamedValueSystem : StiNamedItemValueSubsystem<StiSingleSelectionElement>
{
    private protected override void TrySetValue(StiSingleSelectionElement item, object valueToSet)
    {
        if (valueToSet is not string value || !item.Options.Any(o => o.Text == value))
            return;

        foreach (var option in item.Options)
            option.IsSelected = option.Text == value;
    }

    private protected override object GetValue(StiSingleSelectionElement item)
    {
        return item.Options.FirstOrDefault(o => o.IsSelected)?.Text;
    }
}
