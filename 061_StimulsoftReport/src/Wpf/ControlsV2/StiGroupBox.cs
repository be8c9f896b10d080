/*
 * A GroupBox that loads its theme in default mode when created outside the designer. GetV2ID is
 * virtual so subclasses can reuse this constructor while reporting their own ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiGroupBox : GroupBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiGroupBox;
        }
        #endregion

        public StiGroupBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
