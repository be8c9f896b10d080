using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    /// <summary>
    /// First street line of an address; Label is the caption text and Value is the entered text, each held
    /// in its own component.
    /// </summary>
    public sealed class StiAddressStreetItem : StiFormItem
    {
        #region Properties
        public string Label
        {
            get
            {
                return Component<StiTextComponent>().Text;
            }
            set
            {
                Component<StiTextComponent>().Text = value;
            }
        }

        public string Value
        {
            get
            {
                return Component<StiTextBoxComponent>().Text;
            }
            set
            {
                Component<StiTextBoxComponent>().Text = value;
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Internal, so only the owning address code creates it; the fixed name "StreetAddress" does not
        /// depend on the arguments.
        /// </summary>
        internal StiAddressStreetItem(string defaultStreet, string defaultStreetLabel) : base()
        {
            Register(new StiTextBoxComponent(defaultStreet));
            Register(new StiTextComponent(defaultStreetLabel));
            Register(new StiNameComponent("StreetAddress"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
