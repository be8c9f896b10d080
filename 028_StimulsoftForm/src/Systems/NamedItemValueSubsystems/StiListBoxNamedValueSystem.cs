namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items.Elements;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A list of strings selects the options of those texts and clears the others.
/// </summary>
internal sealed class StiListBoxNamedValueSystem : StiNamedItemValueSubsystem<StiListBoxElement>
{
    private protected override void TrySetValue(StiListBoxElement item, object valueToSet)
    {
        if (valueToSet is not IEnumerable<string> values)
            return;

        var texts = values.ToList();
        foreach (var option in item.Options)
            option.IsSelected = texts.Contains(option.Text);
    }

    private protected override object GetValue(StiListBoxElement item)
    {
        return item.Options.Where(o => o.IsSelected).Select(o => o.Text).ToList();
    }
}
