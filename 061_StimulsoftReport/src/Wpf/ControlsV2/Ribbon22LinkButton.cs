/*
 * A Button with an added Text string property, themed in Default mode outside a designer and
 * identified as Ribbon22LinkButton. Clicking works as it does for any Button.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Кнопка ссылка.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LinkButton : Button, IStiWpfV2Control
    {
        #region Properties

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        /// <summary>
        /// Text is separate from the inherited Content, and the class never copies Text into
        /// Content, so Text appears only where a template or style displays it.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22LinkButton));
        #endregion

        #region Constructors

        public Ribbon22LinkButton()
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
            return StiWpfV2ControlID.Ribbon22LinkButton;
        }
        #endregion
    }
}
