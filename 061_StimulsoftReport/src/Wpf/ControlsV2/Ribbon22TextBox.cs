/*
 * Derives a TextBox that loads the V2 default theme when it is created outside the designer.
 * GetV2ID returns its own fixed control ID.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22TextBox : TextBox, IStiWpfV2Control
    {
        #region Methods
        public Ribbon22TextBox()
        {
            // Design mode returns before the theme call, leaving only the standard TextBox style.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22TextBox;
        }
        #endregion
    }
}
