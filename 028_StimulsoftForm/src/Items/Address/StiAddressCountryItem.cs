/*
 * Exposes a country field as two editable strings: Value reads and writes the text of the
 * StiTextBoxComponent, and Label reads and writes the text of the StiTextComponent. Both accessors
 * depend on the components that the constructor registers.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    public sealed class StiAddressCountryItem : StiFormItem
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
        /// "Country", whatever default value or label the caller passes.
        /// </summary>
        internal StiAddressCountryItem(string defaultCountry, string defaultCountryLabel) : base()
        {
            Register(new StiTextBoxComponent(defaultCountry));
            Register(new StiTextComponent(defaultCountryLabel));
            Register(new StiNameComponent("Country"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
