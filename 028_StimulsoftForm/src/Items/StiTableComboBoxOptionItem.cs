/*
 * Represents one option of a table combo box: read-only text that starts empty and a selection
 * flag that starts false, each kept in its own registered component.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    public sealed class StiTableComboBoxOptionItem : StiFormItem
    {
        /// <summary>
        /// No setter exists here, so the text is read-only through this item.
        /// </summary>
        public string Text => Component<StiReadOnlyTextComponent>().Text;

        public bool IsSelected
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }

        internal StiTableComboBoxOptionItem()
        {
            Register(new StiReadOnlyTextComponent(string.Empty));
            Register(new StiSelectableComponent(false));
            Register(new StiParentComponent());
        }
    }
}
