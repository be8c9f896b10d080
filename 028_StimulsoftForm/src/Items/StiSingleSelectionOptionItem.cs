/*
 * An option holding a text and a selected flag, each in its own component. A new option has empty
 * text and is not selected, because default for a bool is false.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Items
{
    public sealed class StiSingleSelectionOptionItem : StiFormItem
    {
        public string Text
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        public bool IsSelected
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }

        public StiSingleSelectionOptionItem()
        {
            Register(new StiTextComponent(string.Empty));
            Register(new StiSelectableComponent(default));
            Register(new StiParentComponent());
        }
    }
}
