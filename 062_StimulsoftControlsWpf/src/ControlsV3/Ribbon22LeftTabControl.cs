/*
 * A sealed tab control that adds an AdditionalButtons dependency property, reports its control ID
 * through GetV3ID, and passes each new instance to the shared theme loader.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LeftTabControl : TabControl, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Typed as object with no metadata, so AdditionalButtons accepts any value and defaults to
        /// null; this class only stores it.
        /// </summary>
        public static readonly DependencyProperty AdditionalButtonsProperty =
            DependencyProperty.Register("AdditionalButtons", typeof(object), typeof(Ribbon22LeftTabControl));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22LeftTabControl;
        }
        #endregion

        #region Properties
        public object AdditionalButtons
        {
            get
            {
                return this.GetValue(AdditionalButtonsProperty);
            }
            set
            {
                this.SetValue(AdditionalButtonsProperty, value);
            }
        }
        #endregion

        #region Constructors
        public Ribbon22LeftTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
