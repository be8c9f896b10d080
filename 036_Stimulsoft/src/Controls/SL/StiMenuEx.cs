using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A menu button of the SL ribbon: a click opens its drop-down content (a StiTopMenuItemEx) in a popup under
    /// the button; ClosePopup closes it.
    /// </summary>
    public class StiMenuEx : ContentControl
    {
        #region Fields
        private readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
        #endregion

        #region Events
        public event EventHandler PopupOpened;
        #endregion

        #region Properties
        protected Popup Popup => popup;

        public object DropDownContent
        {
            get { return popup.Child; }
            set { popup.Child = value as UIElement; }
        }
        #endregion

        #region Methods
        public void ClosePopup()
        {
            popup.IsOpen = false;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsEnabled || popup.Child == null) return;

            popup.PlacementTarget = this;
            popup.IsOpen = true;
            PopupOpened?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
