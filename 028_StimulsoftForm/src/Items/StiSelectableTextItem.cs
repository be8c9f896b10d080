/*
 * A selectable text entry: its text is kept in a StiTextComponent and its selection flag in a
 * StiSelectableComponent. A new entry has empty text and is unselected, since default for a bool
 * is false.
 */
using System.Diagnostics;
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    [DebuggerDisplay("{Text}, IsSelected={IsSelected}")]
    public sealed class StiSelectableTextItem : StiFormItem
    {
        public bool IsSelected
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }

        public string Text
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        public StiSelectableTextItem()
        {
            Register(new StiTextComponent(string.Empty));
            Register(new StiSelectableComponent(default));
            Register(new StiParentComponent());
        }
    }
}
