/*
 * A radio button that carries an icon and a text as dependency properties, together with trimming
 * and wrapping settings for that text. It loads its theme on construction. Its checking and
 * grouping come entirely from RadioButton, and this class adds no logic of its own. GetV3ID is
 * virtual so subclasses can report a different ID.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class ResourceRadioButton : RadioButton, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public ResourceRadioButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.ResourceRadioButton;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Icon holds an Image element rather than an image source. A WPF element can have only one
        /// visual parent, so a single Image instance cannot be shown in two buttons at once.
        /// </summary>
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
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Image), typeof(ResourceRadioButton));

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
        /// Text has no default metadata, so it starts as null.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ResourceRadioButton));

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
        /// <summary>
        /// The default is TextTrimming.None, so overlong text is not cut with an ellipsis unless a
        /// caller changes this.
        /// </summary>
        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register("TextTrimming", typeof(TextTrimming),
            typeof(ResourceRadioButton), new PropertyMetadata(TextTrimming.None));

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
        /// <summary>
        /// The default is TextWrapping.Wrap, so long text breaks onto further lines by default
        /// instead of being clipped on one line.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping),
            typeof(ResourceRadioButton), new PropertyMetadata(TextWrapping.Wrap));
        #endregion

        #region Methods
        #endregion
    }
}
