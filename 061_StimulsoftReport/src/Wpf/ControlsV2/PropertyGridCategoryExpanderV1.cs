/*
 * An StiExpander that reports its own control ID and overrides ThemeMode to Default. Because the
 * base constructor reads the virtual ThemeMode, this override decides which theme mode is loaded.
 */
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
	[DesignTimeVisible(false)]
    public class PropertyGridCategoryExpanderV1 : StiExpander
    {
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridCategoryExpanderV1;
        }
        #endregion

        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
    }
}
