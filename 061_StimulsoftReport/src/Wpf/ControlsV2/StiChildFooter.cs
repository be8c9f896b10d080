/*
 * A content control that only reports its own control ID and, outside the designer, loads its
 * theme in default mode when constructed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiChildFooter : ContentControl, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiChildFooter;
        }
        #endregion

        public StiChildFooter()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
