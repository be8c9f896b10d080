/*
 * A combo-box control that adds a Header and a DropDownContent property. When DropDownContent is
 * set to an object implementing IDropDownPopup, the change callback gives that popup a reference
 * back to this button. It always reports the PropertyGridV2DropDownButton id and the Win11 theme
 * mode.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Кнопка для выпадающего списка.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridV2DropDownButton : StiComboBox
    {
        #region Override

        /// <inheritdoc/>
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2DropDownButton;
        }

        /// <inheritdoc/>
        public override StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                // The theme mode is fixed and has no setter, so every instance reports Win11.
                return StiWpfV2ThemeMode.Win11;
            }
        }

        #endregion

        /// <summary>
        /// Заголовок кнопки.
        /// </summary>
        public object Header
        {
            get
            {
                return GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is null and no callback runs when the value
        /// changes.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(PropertyGridV2DropDownButton));

        /// <summary>
        /// Содержимое выпадающего списка.
        /// </summary>
        public object DropDownContent
        {
            get
            {
                return GetValue(DropDownContentProperty);
            }
            set
            {
                SetValue(DropDownContentProperty, value);
            }
        }
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(PropertyGridV2DropDownButton), new PropertyMetadata(new PropertyChangedCallback(OnDropDownContentProperty)));
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as PropertyGridV2DropDownButton;
            // Values that are not IDropDownPopup, such as null, strings or plain elements, are
            // still accepted as content but get no back-reference; only a popup implementing the
            // interface is linked to this button.
            var popup = e.NewValue as IDropDownPopup;
            if (popup != null)
            {
                popup.DropDownButton = button;
            }
        }
    }
}
