/*
 * Themed TextBox: outside the designer it loads the Default account theme and, on Windows 11,
 * replaces its border thickness with the scaled value from StiScale.
 */
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTextBox : System.Windows.Controls.TextBox, IStiAccountV2Control
    {
        #region IStiAccountV2Control.override

        /// <summary>
        /// Virtual so that subclasses can return their own control ID instead of StiTextBox.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiTextBox;

        #endregion
        #region Methods

        public StiTextBox()
        {
            // In the designer the constructor returns before both steps, so neither the theme nor
            // the border change applies there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            if (Stimulsoft.Base.Helpers.StiOSVersion.IsWindows11())
            {
                // пересчитать толщину border. Образовалась на Windows 11
                BorderThickness = new System.Windows.Thickness(Base.StiScale.ScaleThickness);
            }
        }
        #endregion
    }
}
