/*
 * A themed button that holds a string Text dependency property alongside Content and reports the
 * Ribbon22SaveAsMoreLocationsButton control ID; it adds no behaviour beyond loading its theme.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsMoreLocationsButton : Button, IStiWpfV3Control
    {
        /// <summary>
        /// No default is registered, so Text stays null until a caller or binding assigns it.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(Ribbon22SaveAsMoreLocationsButton));

        #region Constructors
        public Ribbon22SaveAsMoreLocationsButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22SaveAsMoreLocationsButton;
        }
        #endregion

        #region Properties
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        #endregion
    }
}
