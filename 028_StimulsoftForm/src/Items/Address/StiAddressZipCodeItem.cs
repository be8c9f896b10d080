using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    /// <summary>
    /// Zip code part of an address; Label is the caption text and Value is the entered text, each held
    /// in its own component.
    /// </summary>
    public sealed class StiAddressZipCodeItem : StiFormItem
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
        /// Internal, so only the owning address code creates it; the fixed name "ZipCode" does not
        /// depend on the arguments.
        /// </summary>
        internal StiAddressZipCodeItem(string defaultZipCode, string defaultZipCodeLabel) : base()
        {
            Register(new StiTextBoxComponent(defaultZipCode));
            Register(new StiTextComponent(defaultZipCodeLabel));
            Register(new StiNameComponent("ZipCode"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
