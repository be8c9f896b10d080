/*
 * A custom option holding just a text, kept in a StiTextBoxComponent that starts empty; only code
 * in the same assembly can construct it.
 */
using System.Diagnostics;
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    [DebuggerDisplay("{Text}")]
    public sealed class StiComboBoxCustomOptionItem : StiFormItem
    {
        public string Text
        {
            get => Component<StiTextBoxComponent>().Text;
            set => Component<StiTextBoxComponent>().Text = value;
        }

        internal StiComboBoxCustomOptionItem()
        {
            Register(new StiTextBoxComponent(string.Empty));
            Register(new StiParentComponent());
        }
    }
}
