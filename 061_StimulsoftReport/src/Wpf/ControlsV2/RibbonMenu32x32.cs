/*
 * Menu subclass whose virtual GetV2ID reports RibbonMenu32x32. Outside design mode its constructor
 * calls StiWpfV2ThemeHelper.LoadControlTheme with the Default mode.
 */
#region Usings
using System.ComponentModel;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMenu32x32 : Menu, IStiWpfV2Control
    {
        #region Methods
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMenu32x32;
        }
        #endregion

        #region Constructors
        public RibbonMenu32x32()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
