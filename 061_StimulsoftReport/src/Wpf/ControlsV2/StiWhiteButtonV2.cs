/*
 * A Button that loads the default V2 theme outside design mode and returns its own identifier from
 * GetV2ID; its appearance comes from the style the theme supplies.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiWhiteButtonV2 : Button, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiWhiteButtonV2;
        }
        #endregion

        #region Constructors
        public StiWhiteButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
