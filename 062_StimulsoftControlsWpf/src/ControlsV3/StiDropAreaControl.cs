/*
 * A themed control that exposes a Text string and a ShowText visibility as dependency properties,
 * so both can be bound or set by styles.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiDropAreaControl : Control, IStiWpfV3Control
    {
        #region Properties
        /// <summary>
        /// No metadata is given, so Text defaults to null.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiDropAreaControl), null);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// ShowText holds a Visibility rather than a bool. With no metadata, it defaults to
        /// Visibility.Visible, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(Visibility), typeof(StiDropAreaControl), null);

        public Visibility ShowText
        {
            get { return (Visibility)GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }

        #endregion

        public StiDropAreaControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDropAreaControl;
        }
    }
}
