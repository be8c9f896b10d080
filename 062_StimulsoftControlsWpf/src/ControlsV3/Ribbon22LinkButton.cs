/*
 * A themed button that holds a string Text dependency property alongside its normal Content and
 * reports the Ribbon22LinkButton control ID; it adds no behaviour beyond loading its theme.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LinkButton : Button, IStiWpfV3Control
    {
        /// <summary>
        /// No metadata is registered, so Text stays null until it is assigned.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(Ribbon22LinkButton));

        #region Constructors
        public Ribbon22LinkButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22LinkButton;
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
