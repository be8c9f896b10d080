/*
 * RadioButton with Icon and Text dependency properties, so buttons sharing a group are checked one
 * at a time. It reports its V2 control ID and, outside design mode, calls LoadControlTheme with
 * the Default mode when constructed.
 */
#region Usings
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonMapToggleButton : RadioButton, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Typed as an Image element rather than an ImageSource. No default is registered, so it
        /// starts null, as does Text.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(Image), typeof(RibbonMapToggleButton));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RibbonMapToggleButton));
        #endregion
        #region Properties
        public Image Icon
        {
            get { return (Image)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMapToggleButton;
        }
        #endregion

        #region Constructors
        public RibbonMapToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
