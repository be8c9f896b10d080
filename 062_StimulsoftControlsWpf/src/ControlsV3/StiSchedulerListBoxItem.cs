/*
 * A ListBoxItem that carries display data as five dependency properties: two strings (Header and
 * Text), a brush, an icon of any type, and a boolean flag. Beyond passing itself to the theme
 * helper on construction, it has no behavior of its own, so a template or style turns these values
 * into visuals. Each dependency property is declared in the region below its CLR wrapper, and none
 * of them is registered with metadata.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiSchedulerListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSchedulerListBoxItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue, and WPF bindings and styles set
        /// the dependency properties without calling them, so logic added inside a wrapper would
        /// not run in those cases.
        /// </summary>
        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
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

        public Brush EnabledFill
        {
            get
            {
                return (Brush)GetValue(EnabledFillProperty);
            }
            set
            {
                SetValue(EnabledFillProperty, value);
            }
        }

        /// <summary>
        /// Typed as object, so it can hold an image, an element or any other content.
        /// </summary>
        public object Icon
        {
            get
            {
                return (object)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// Reads false until set, because its registration gives no PropertyMetadata.
        /// </summary>
        public bool IsCurrentSheduler
        {
            get
            {
                return (bool)GetValue(IsCurrentShedulerProperty);
            }
            set
            {
                SetValue(IsCurrentShedulerProperty, value);
            }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Without PropertyMetadata, Header, Text, EnabledFill and Icon read null until set, and no
        /// change callback or coercion runs when any of these five properties change.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
           DependencyProperty.Register("Header", typeof(string), typeof(StiSchedulerListBoxItem));

        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text", typeof(string), typeof(StiSchedulerListBoxItem));

        public static readonly DependencyProperty EnabledFillProperty =
           DependencyProperty.Register("EnabledFill", typeof(Brush), typeof(StiSchedulerListBoxItem));

        public static readonly DependencyProperty IconProperty =
           DependencyProperty.Register("Icon", typeof(object), typeof(StiSchedulerListBoxItem));

        public static readonly DependencyProperty IsCurrentShedulerProperty =
           DependencyProperty.Register("IsCurrentSheduler", typeof(bool), typeof(StiSchedulerListBoxItem));
        #endregion

        #region Constructor

        public StiSchedulerListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
