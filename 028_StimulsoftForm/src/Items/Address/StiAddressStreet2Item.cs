/*
 * Exposes a second street line as two editable strings: Value reads and writes the text of the
 * StiTextBoxComponent, and Label reads and writes the text of the StiTextComponent. Both accessors
 * depend on the components that the constructor registers.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    public sealed class StiAddressStreet2Item : StiFormItem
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
        /// Internal, so only this assembly creates the item. The name component is always
        /// "StreetAddress2", whatever default value or label the caller passes.
        /// </summary>
        internal StiAddressStreet2Item(string defaultStreet2, string defaultStreet2Label) : base()
        {
            Register(new StiTextBoxComponent(defaultStreet2));
            Register(new StiTextComponent(defaultStreet2Label));
            Register(new StiNameComponent("StreetAddress2"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
