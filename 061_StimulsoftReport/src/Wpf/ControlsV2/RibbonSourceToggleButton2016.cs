/*
 * Derives a themed RadioButton with an Icon and a Text whose trimming and wrapping are exposed as
 * dependency properties for the template. It wraps text by default and does not trim it.
 * Subclasses can override GetV2ID to report their own control ID.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonSourceToggleButton2016 : RadioButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Image), typeof(RibbonSourceToggleButton2016));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RibbonSourceToggleButton2016));
        /// <summary>
        /// The default is no trimming, so long text is not cut with an ellipsis unless a caller
        /// asks for it.
        /// </summary>
        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(RibbonSourceToggleButton2016), new PropertyMetadata(TextTrimming.None));
        /// <summary>
        /// The default is wrapping, so a long Text breaks onto further lines instead of widening
        /// the button.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(RibbonSourceToggleButton2016), new PropertyMetadata(TextWrapping.Wrap));
        #endregion

        #region Methods
        public RibbonSourceToggleButton2016()
        {
            // Design-time instances return before the theme is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        /// <summary>
        /// This method is virtual, unlike in the sibling controls, so a derived class can return
        /// its own ID.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonSourceToggleButton2016;
        }
        #endregion

        #region Properties
        public Image Icon
        {
            get
            {
                return (Image)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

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

        public TextTrimming TextTrimming
        {
            get
            {
                return (TextTrimming)GetValue(TextTrimmingProperty);
            }
            set
            {
                SetValue(TextTrimmingProperty, value);
            }
        }

        public TextWrapping TextWrapping
        {
            get
            {
                return (TextWrapping)GetValue(TextWrappingProperty);
            }
            set
            {
                SetValue(TextWrappingProperty, value);
            }
        }
        #endregion
    }
}
