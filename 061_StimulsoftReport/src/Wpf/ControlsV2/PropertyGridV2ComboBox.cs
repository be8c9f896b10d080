/*
 * A property grid ComboBox built on StiComboBox that always uses the Win11 theme mode. It wraps
 * each item in a PropertyGridV2ComboBoxItem container.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ComboBox : StiComboBox
    {
        #region Methods.override
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ComboBox;
        }
        #endregion

        #region Properties
        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion

        #region Methods.Overrides
        /// <summary>
        /// WPF calls this for items that are not already containers, so generated items get the
        /// property grid item style.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PropertyGridV2ComboBoxItem();
        }
        #endregion
    }
}
