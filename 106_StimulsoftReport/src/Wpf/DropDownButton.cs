/*
 * Provides a toggle button with a Header and a separate DropDownContent. When DropDownContent is
 * set to an IDropDownPopup, the change callback gives that content a reference to the owning
 * button. Key presses inside the template's popup are passed to PopupKeyDown subscribers and
 * marked handled. When there are no subscribers, the keys are left to route normally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IDropDownPopup = Stimulsoft.Report.Wpf.ControlsV2.IDropDownPopup;

namespace Stimulsoft.Report.Wpf
{
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(DropDownButton));
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object),
            typeof(DropDownButton), new PropertyMetadata(OnDropDownContentProperty));

        [Localizability(LocalizationCategory.Label)]
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Content")]
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        [Localizability(LocalizationCategory.Label)]
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Content")]
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as DropDownButton;
            var popup = e.NewValue as IDropDownPopup;
            // Content that is not an IDropDownPopup, including null, is ignored. Any earlier popup
            // keeps its own button reference.
            if (popup != null) popup.DropDownButton = button;
        }

        private Popup popup;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The popup key handler is attached to the template's Popup named "Popup"; keys are
            // passed on to whoever subscribes to PopupKeyDown at the time they are pressed.
            popup = this.GetTemplateChild("Popup") as Popup;
            if (popup != null)
                popup.KeyDown += new KeyEventHandler(popup_KeyDown);
        }

        private void popup_KeyDown(object sender, KeyEventArgs e)
        {
            // The event is marked handled only when a subscriber exists. Otherwise the popup's
            // usual key behaviour stays in effect.
            if (popupKeyDown == null) return;
            e.Handled = true;
            InvokePopupKeyDown(e);
        }
        private KeyEventHandler popupKeyDown;
        public event KeyEventHandler PopupKeyDown
        {
            // Delegate.Combine and Delegate.Remove keep a multicast list. Removing a handler that
            // was never added leaves the list unchanged.
            add { popupKeyDown = (KeyEventHandler)Delegate.Combine(popupKeyDown, value); }
            remove { popupKeyDown = (KeyEventHandler)Delegate.Remove(popupKeyDown, value); }
        }

        private void InvokePopupKeyDown(KeyEventArgs e)
        {
            if (popupKeyDown != null)
                popupKeyDown(this, e);
        }
    }
}
