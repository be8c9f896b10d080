/*
 * A text box item whose text starts as the caller's defaultText and whose name starts as "Text".
 * Both are held in components registered by the internal constructor, so only code in the same
 * assembly creates it.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    public sealed class StiCustomOptionTextBoxItem : StiFormItem
    {
        public string Text
        {
            get => Component<StiTextBoxComponent>().Text;
            set => Component<StiTextBoxComponent>().Text = value;
        }

        public string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        internal StiCustomOptionTextBoxItem(string defaultText)
        {
            Register(new StiTextBoxComponent(defaultText));
            Register(new StiNameComponent("Text"));
            Register(new StiParentComponent());
        }
    }
}
