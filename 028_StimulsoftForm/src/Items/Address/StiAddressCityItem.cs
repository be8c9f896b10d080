/*
 * Exposes a city field as two editable strings: Value reads and writes the text of the
 * StiTextBoxComponent, and Label reads and writes the text of the StiTextComponent. Both accessors
 * look up components that the constructor registers.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    public sealed class StiAddressCityItem : StiFormItem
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
        /// Internal, so only this assembly creates the item. The name component is always "City",
        /// whatever default value or label the caller passes.
        /// </summary>
        internal StiAddressCityItem(string defaultCity, string defaultCityLabel) : base()
        {
            Register(new StiTextBoxComponent(defaultCity));
            Register(new StiTextComponent(defaultCityLabel));
            Register(new StiNameComponent("City"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
