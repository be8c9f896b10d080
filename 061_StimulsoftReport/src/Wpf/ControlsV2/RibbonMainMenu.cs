/*
 * Menu subclass that reports RibbonMainMenu as its V2 control ID. Outside design mode it calls
 * StiWpfV2ThemeHelper.LoadControlTheme with the Default mode when created.
 */
#region Usings
using System.ComponentModel;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMainMenu : Menu, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMainMenu;
        }
        #endregion

        #region Constructors
        public RibbonMainMenu()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
