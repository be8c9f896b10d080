/*
 * The toggle button counterpart of StiWhiteSmallButtonV2: it loads the default V2 theme in its
 * constructor unless it is in design mode and returns its own identifier from GetV2ID, with no
 * added properties.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiWhiteSmallToggleButtonV2 : ToggleButton, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiWhiteSmallToggleButtonV2;
        }
        #endregion

        #region Constructors
        public StiWhiteSmallToggleButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
