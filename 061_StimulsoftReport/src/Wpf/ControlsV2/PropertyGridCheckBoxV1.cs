/*
 * A sealed CheckBox that, unless constructed in the designer, loads its theme in the Win11 mode
 * taken from its ThemeMode property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridCheckBoxV1 : CheckBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridCheckBoxV1;
        }
        #endregion

        /// <summary>
        /// The property is not virtual and the class is sealed, so every instance uses Win11 mode.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;

        public PropertyGridCheckBoxV1()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
    }
}
