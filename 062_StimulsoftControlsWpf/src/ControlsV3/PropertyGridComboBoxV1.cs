/*
 * A ComboBox with the control theme applied, whose generated item containers are StiComboBoxItem
 * instances.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class PropertyGridComboBoxV1 : ComboBox, IStiWpfV3Control
    {
        #region Constructors
        public PropertyGridComboBoxV1()
        {            
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridComboBoxV1;
        }

        #region Methods.Overrides
        /// <summary>
        /// Called for each item that is not already its own container. Because
        /// IsItemItsOwnContainerOverride is not overridden, ComboBoxItem items are used as they
        /// are.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiComboBoxItem();
        }
        #endregion
    }
}
