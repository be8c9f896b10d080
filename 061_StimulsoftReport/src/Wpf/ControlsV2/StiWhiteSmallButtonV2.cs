/*
 * A sealed Button that loads the default V2 theme in its constructor, skipped in design mode.
 * GetV2ID returns an identifier distinct from those of the other buttons in this set.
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
    public sealed class StiWhiteSmallButtonV2 : Button, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiWhiteSmallButtonV2;
        }
        #endregion

        #region Constructors
        public StiWhiteSmallButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
