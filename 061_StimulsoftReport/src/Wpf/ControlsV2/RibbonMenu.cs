/*
 * Menu subclass that reports RibbonMenu as its V2 control ID. Outside design mode it calls
 * StiWpfV2ThemeHelper.LoadControlTheme with the Default mode when constructed.
 */
#region Usings
using System.ComponentModel;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMenu : Menu, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMenu;
        }
        #endregion

        #region Constructors
        public RibbonMenu()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
