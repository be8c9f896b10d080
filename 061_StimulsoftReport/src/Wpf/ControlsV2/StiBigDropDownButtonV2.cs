/*
 * A toggle button tied to a templated popup part named Popup, which it places with a custom
 * callback. The popup's right edge sits 5 scaled units left of the button's right edge, and its
 * top overlaps the button's bottom by 5 scaled units. Checking opens the popup, while unchecking
 * or ClosePopup closes it, and a popup that closes by itself unchecks the button. The popup's
 * Opened event is raised again as the bubbling routed event Opened, and its key presses go to
 * PopupKeyDown subscribers. Nothing takes effect before OnApplyTemplate sets the popup field.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiBigDropDownButtonV2 : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(StiBigDropDownButtonV2));

        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(StiBigDropDownButtonV2), new PropertyMetadata(OnDropDownContentProperty));

        /// <summary>
        /// Bubble routing lets an ancestor element handle the opening of any contained button's
        /// popup with a single handler.
        /// </summary>
        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent(
            nameof(Opened), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiBigDropDownButtonV2));

        private Popup popup;
        /// <summary>
        /// Backing field, so a value set before the template is applied is still used by
        /// OnApplyTemplate.
        /// </summary>
        private double additionalHorizontalOffset;
        #endregion

        #region Properties
        public double AdditionalHorizontalOffset
        {
            get { return additionalHorizontalOffset; }
            // Setting the value after the template is applied moves the popup at once; this path
            // leaves the LeftLine border as it is.
            set
            {
                additionalHorizontalOffset = value;
                if (popup != null)
                    popup.HorizontalOffset = additionalHorizontalOffset;
            }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }
        #endregion

        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiBigDropDownButtonV2;
        }

        /// <summary>
        /// If the popup was open, closing it raises Popup_Closed, which unchecks the button; does
        /// nothing before the template is applied.
        /// </summary>
        public void ClosePopup()
        {
            if (popup != null)
                popup.IsOpen = false;
        }

        /// <summary>
        /// Sets this button as the DropDownButton of new content that implements IDropDownPopup;
        /// the old content keeps its link.
        /// </summary>
        private static void OnDropDownContentProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var popupButton = sender as StiBigDropDownButtonV2;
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
                // Custom placement hands positioning to PopupWindow_CustomPopupPlacementCallback,
                // replacing whatever Placement the template set.
                popup.Placement = PlacementMode.Custom;
                popup.CustomPopupPlacementCallback = PopupWindow_CustomPopupPlacementCallback;

                popup.Opened += Popup_Opened;
                popup.Closed += Popup_Closed;
                if (additionalHorizontalOffset != 0)
                {
                    popup.HorizontalOffset = additionalHorizontalOffset;
                    var leftLine = GetTemplateChild("LeftLine") as Border;
                    if (leftLine != null)
                        leftLine.Visibility = Visibility.Collapsed;
                }

                PreviewKeyDown += Popup_PreviewKeyDown;
                // Key forwarding is wired on every template application; keys are passed on to
                // whoever subscribes to PopupKeyDown at the time they are pressed.
                popup.KeyDown += Popup_KeyDown;
            }
        }

        /// <summary>
        /// Returns one point relative to the button's top-left corner. For example, at
        /// StiScale.Factor 1, with a popup 200 wide under a button 40 by 30: x = -5 - (200 - 40) =
        /// -165 and y = 30 - 5 = 25. The popup's right edge then sits at 35, 5 units left of the
        /// button's right edge.
        /// </summary>
        private CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            double x = -5 * StiScale.Factor;
            x = x - (popupSize.Width - targetSize.Width);
            return new CustomPopupPlacement[] { 
                new CustomPopupPlacement(new Point(x, targetSize.Height - 5 * StiScale.Factor), PopupPrimaryAxis.Horizontal) };
        }
        #endregion

        #region Methods.Override - Events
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
        #endregion

        #region Events
        public event RoutedEventHandler Opened
        {
            add { AddHandler(OpenedEvent, value); }
            remove { RemoveHandler(OpenedEvent, value); }
        }
        private void InvokeOpenedPopup(RoutedEventArgs args)
        {
            RaiseEvent(args);
        }

        public event KeyEventHandler PopupKeyDown;
        private void InvokePopupKeyDown(KeyEventArgs e)
        {
            PopupKeyDown?.Invoke(this, e);
        }
        #endregion

        #region EventHandlers
        private void Popup_Opened(object sender, EventArgs e)
        {
            // A new RoutedEventArgs naming OpenedEvent is created for each opening and raised from
            // this button.
            InvokeOpenedPopup(new RoutedEventArgs(OpenedEvent));
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            // Keeps IsChecked in step when the popup closes by itself, for example on a click
            // outside it.
            IsChecked = false;
        }

        private void Popup_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys stay unhandled while nobody listens, so the popup's normal key handling goes
            // on.
            if (PopupKeyDown == null) return;
            e.Handled = true;
            InvokePopupKeyDown(e);
        }

        private void Popup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region Constructors
        public StiBigDropDownButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
