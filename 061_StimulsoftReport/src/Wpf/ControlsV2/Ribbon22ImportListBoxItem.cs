/*
 * A ListBoxItem carrying Icon and Text dependency properties, both defaulting to null, for its
 * template to display. Outside a designer it loads its theme in Default mode, and GetV2ID reports
 * Ribbon22ImportListBoxItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Колонка в Import-Data.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ImportListBoxItem : ListBoxItem, IStiWpfV2Control
    {
        #region Properties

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
        /// Icon is typed object, so an image, an element or any other value may be assigned; how it
        /// is drawn is decided by the template, not by this class.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22ImportListBoxItem));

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
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22ImportListBoxItem));
        #endregion

        #region Constructors

        public Ribbon22ImportListBoxItem()
        {
            // No theme is loaded at design time.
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
            return StiWpfV2ControlID.Ribbon22ImportListBoxItem;
        }
        #endregion
    }
}
