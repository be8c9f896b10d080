/*
 * A theme-only content control. Outside a designer its constructor passes itself to the theme
 * helper with the Default mode, and GetV2ID reports PropertyGridV2ExpanderEx. Unlike
 * PropertyGridV2Expander, it adds no expanded state and no events.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Еще одна раскрывающася область для свойств.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridV2ExpanderEx : ContentControl, IStiWpfV2Control
    {
        #region Constructors

        public PropertyGridV2ExpanderEx()
        {
            // Design-time instances skip theme loading.
            if (DesignerProperties.GetIsInDesignMode(this)) // hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ExpanderEx;
        }
        #endregion
    }
}
