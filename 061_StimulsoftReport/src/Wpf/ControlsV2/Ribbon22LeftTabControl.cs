/*
 * A TabControl with one extra object-valued AdditionalButtons property. Outside a designer it
 * loads its theme in Default mode, and it reports the Ribbon22LeftTabControl id.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Окно левой вкладки.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LeftTabControl : TabControl, IStiWpfV2Control
    {
        #region Properties

        public object AdditionalButtons
        {
            get
            {
                return (object)GetValue(AdditionalButtonsProperty);
            }
            set
            {
                SetValue(AdditionalButtonsProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so it defaults to null. The class never reads it, so any
        /// extra buttons appear only where a style or template places this value.
        /// </summary>
        public static readonly DependencyProperty AdditionalButtonsProperty = DependencyProperty.Register("AdditionalButtons", typeof(object), typeof(Ribbon22LeftTabControl));
        #endregion

        #region Constructors

        public Ribbon22LeftTabControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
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
            return StiWpfV2ControlID.Ribbon22LeftTabControl;
        }
        #endregion
    }
}
