/*
 * A toggle button that drives a templated popup part named Popup. Checking the button opens the
 * popup and unchecking closes it, and when the popup closes by itself the button is unchecked
 * again, so the two stay in step. OnApplyTemplate must run first, because until then the popup
 * field is null and the check state has no effect. The popup's Opened event is raised again as
 * PopupOpened, and its key presses go to PopupKeyDown subscribers. When DropDownContent is set to
 * an IDropDownPopup, that content's DropDownButton is set to the sender cast to DropDownButton.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A control that allows a user to switch between three states: checked, unchecked, and indeterminate.
    /// </summary>
    [DesignTimeVisible(false)]
    public class PopupButton : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty HeaderProperty =
            HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PopupButton));

        public static readonly DependencyProperty DropDownContentProperty =
            DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(PopupButton), new PropertyMetadata(OnDropDownContentProperty));

        /// <summary>
        /// Set only in OnApplyTemplate from the template part, and null if the template has none;
        /// GetPopup can therefore return null.
        /// </summary>
        private Popup popup;
        #endregion

        #region Properties
        /// <summary>
        /// Дополнительный горизонтальный отступ для попапа.
        /// </summary>
        public double AdditionalHorizontalOffset { get; set; }

        /// <summary>
        /// Is the title of the drop-down button, when the content is empty.
        /// </summary>
        [Localizability(LocalizationCategory.Label)]
        [Bindable(true)]
        [Category("Content")]
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        ///It shows the content of a pop - up window when a button is clicked.
        /// </summary>
        [Localizability(LocalizationCategory.Label)]
        [Bindable(true)]
        [Category("Content")]
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PopupButton;
        }

        /// <summary>
        /// Runs on every change of DropDownContent. The sender is passed on through an as cast to
        /// DropDownButton. Content that does not implement IDropDownPopup is left untouched, and
        /// the previous content keeps whatever link it had.
        /// </summary>
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var popupButton = sender as DropDownButton;
            var dropDownPopup = e.NewValue as IDropDownPopup;
            if (dropDownPopup != null)
                dropDownPopup.DropDownButton = popupButton;
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            popup = GetTemplateChild("Popup") as Popup;
            if (popup != null)
            {
                popup.Opened += Popup_Opened;
                popup.Closed += Popup_Closed;

                // A nonzero offset both shifts the popup and hides the template's LeftLine border;
                // with 0 the popup keeps the HorizontalOffset from the template. The property is
                // read only here, so a change made after the template is applied takes effect only
                // when the template is applied again.
                if (AdditionalHorizontalOffset != 0)
                {
                    popup.HorizontalOffset = AdditionalHorizontalOffset;
                    var leftLine = GetTemplateChild("LeftLine") as Border;
                    if (leftLine != null)
                        leftLine.Visibility = Visibility.Collapsed;
                }

                // Keys are passed on to whoever subscribes to PopupKeyDown at the time they are
                // pressed.
                popup.KeyDown += Popup_KeyDown;
            }
        }
        #endregion

        #region Events
        public event EventHandler PopupOpened;
        private void InvokePopupOpened()
        {
            PopupOpened?.Invoke(this, EventArgs.Empty);
        }

        public event KeyEventHandler PopupKeyDown;
        private void InvokePopupKeyDown(KeyEventArgs e)
        {
            PopupKeyDown?.Invoke(this, e);
        }
        #endregion

        #region EventHandlers
        private void Popup_KeyDown(object sender, KeyEventArgs e)
        {
            // With no subscriber the key stays unhandled and the popup's normal key handling
            // continues; once someone listens, the key is marked handled before they receive it.
            if (PopupKeyDown == null) return;
            e.Handled = true;
            InvokePopupKeyDown(e);
        }

        private void Popup_Opened(object sender, EventArgs e)
        {
            InvokePopupOpened();
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            // Unchecking keeps the button in step when the popup closes by itself, for example on
            // a click outside; OnUnchecked then sets IsOpen to false, which it already is.
            IsChecked = false;
        }
        #endregion

        #region Constructors
        public PopupButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
            // On Windows 11 the border is set to the scaled thickness from StiScale, as a local
            // value that outranks the theme's style.
            if (StiOSVersion.IsWindows11())
                BorderThickness = new Thickness(StiScale.ScaleThickness);
        }
        #endregion

        /// <summary>
        /// Opening follows the check state; before the template is applied the popup is null, so
        /// checking the button shows nothing.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            if (popup != null)
                popup.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            if (popup != null)
                popup.IsOpen = false;
        }

        /// <summary>
        /// Returns null until OnApplyTemplate has found a Popup part.
        /// </summary>
        public Popup GetPopup()
        {
            return popup;
        }
    }
}
