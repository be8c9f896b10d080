/*
 * An StiExpander for the property grid that reports its own control identifier. It overrides
 * ThemeMode to always return the default theme mode.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class PropertyGridExpanderV1 : StiExpander
    {
        #region Methods.override
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridExpanderV1;
        }
        #endregion

        #region Properties.Overrides
        /// <summary>
        /// A getter-only override, so the theme mode cannot be changed per instance.
        /// </summary>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Default;
            }
        }
        #endregion
    }
}
