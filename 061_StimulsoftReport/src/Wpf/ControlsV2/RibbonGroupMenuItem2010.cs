/*
 * ToggleButton subclass that reports RibbonGroupMenuItem2010 as its V2 control ID. Outside design
 * mode, its constructor calls StiWpfV2ThemeHelper.LoadControlTheme with the Default mode.
 */
#region Usings
using System.ComponentModel;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonGroupMenuItem2010 : ToggleButton, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonGroupMenuItem2010;
        }
        #endregion

        #region Constructors
        public RibbonGroupMenuItem2010()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
