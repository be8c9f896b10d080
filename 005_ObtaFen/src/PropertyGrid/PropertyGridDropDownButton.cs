/*
 * ComboBox variant with two untyped dependency properties, Header and DropDownContent. When
 * DropDownContent receives a value that implements IDropDownPopup, the change callback gives that
 * popup a reference back to this control. Nothing else is added to the ComboBox behavior.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridDropDownButton : ComboBox
    {
        #region Properties
        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PropertyGridDropDownButton));

        [Localizability(LocalizationCategory.Label)]
        [Bindable(true), Category("Content")]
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
        /// The metadata carries only the change callback; the default value stays null.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(
                "DropDownContent",
                typeof(object),
                typeof(PropertyGridDropDownButton),
                new PropertyMetadata(OnDropDownContentProperty));

        [Localizability(LocalizationCategory.Label)]
        [Bindable(true), Category("Content")]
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

        /// <summary>
        /// WPF calls this only when the value actually changes. Only the new value is handled: null
        /// or content that does not implement IDropDownPopup is left alone.
        /// </summary>
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            PropertyGridDropDownButton control = sender as PropertyGridDropDownButton;
            IDropDownPopup popup = e.NewValue as IDropDownPopup;
            if (popup != null)
                popup.DropDownButton = control;
        }
        #endregion
    }
}
