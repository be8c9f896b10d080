/*
 * Base for the ribbon window buttons: each instance loads its V2 theme when constructed, in the
 * mode chosen by the overridable ThemeMode.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public abstract class CloudRibbonWindowButtonBase : Button, IStiWpfV2Control
    {
        #region Methods
        public abstract StiWpfV2ControlID GetV2ID();

        public CloudRibbonWindowButtonBase()
        {
            // In a design surface the constructor returns before loading the theme.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The base constructor reads this. An override therefore runs before any subclass
        /// constructor body, so it must not depend on fields set there.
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
