/*
 * A DatePicker for the property grid that reports its own control identifier. It overrides
 * ThemeMode to always return Win11.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2DatePicker : DatePicker
    {
        #region Methods.override
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2DatePicker;
        }
        #endregion

        #region Properties.Overrides
        /// <summary>
        /// A getter-only override, so every instance uses the Win11 theme.
        /// </summary>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }
        #endregion
    }
}
