/*
 * A themed ContentControl with two header dependency properties, a string Header and an object
 * HeaderObject. Both default to null because no metadata is given.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiGroupBox : ContentControl, IStiWpfV3Control
    {
        #region Properties
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(StiGroupBox), null);
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Object-typed alongside the string Header, so a header can carry any value, not only
        /// text; the two are stored independently.
        /// </summary>
        public static readonly DependencyProperty HeaderObjectProperty = DependencyProperty.Register("HeaderObject", typeof(object), typeof(StiGroupBox), null);
        public object HeaderObject
        {
            get { return GetValue(HeaderObjectProperty); }
            set { SetValue(HeaderObjectProperty, value); }
        }
        #endregion

        public StiGroupBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiGroupBox;
        }
    }
}
