/*
 * Base for the demo window buttons: each instance loads its V2 theme when constructed, in the mode
 * chosen by the overridable ThemeMode.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public abstract class DemoWindowButtonBase : Button, IStiWpfV2Control
    {
        #region Methods
        public abstract StiWpfV2ControlID GetV2ID();

        public DemoWindowButtonBase()
        {
            // In a design surface the constructor returns before loading the theme.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The base constructor reads this, so an override runs before any subclass constructor
        /// body and must not depend on its fields.
        /// </summary>
        public virtual StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Default;
            }
        }
        #endregion
    }
}
