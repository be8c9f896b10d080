/*
 * A sealed list item that exposes Icon and Text dependency properties, reports its control ID
 * through GetV3ID, and passes each new instance to the shared theme loader.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ImportListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Icon is typed as object, so it can hold any value. With no metadata given, both Icon and
        /// Text default to null.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(Ribbon22ImportListBoxItem));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22ImportListBoxItem));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ImportListBoxItem;
        }
        #endregion

        #region Properties
        public object Icon
        {
            get { return this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }
        #endregion

        #region Constructors
        public Ribbon22ImportListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
