/*
 * Exposes a state field as two editable strings: Value reads and writes the text of the
 * StiTextBoxComponent, and Label reads and writes the text of the StiTextComponent. Both accessors
 * look up components that the constructor registers.
 */
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items.Address
{
    public sealed class StiAddressStateItem : StiFormItem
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
        /// Internal, so only this assembly creates the item. The name component is always "State",
        /// whatever default value or label the caller passes.
        /// </summary>
        internal StiAddressStateItem(string defaultState, string defaultStateLabel) : base()
        {
            Register(new StiTextBoxComponent(defaultState));
            Register(new StiTextComponent(defaultStateLabel));
            Register(new StiNameComponent("State"));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
