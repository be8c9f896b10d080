/*
 * Text box that loads a theme chosen by the virtual ThemeMode property, skipping it in the
 * designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiTextBox : TextBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTextBox;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read from the base constructor, so an override runs before the derived constructor body
        /// and must not depend on state set there.
        /// </summary>
        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;
        #endregion

        public StiTextBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
    }
}
