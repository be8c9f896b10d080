/*
 * Shows error or information popups next to a WPF element and tracks the open ones in a static
 * list shared by every call and guarded by Lock. ShowError and ShowError2 each close the popups in
 * the list before opening a new one, so an earlier message goes away when another is shown. Each
 * popup's Closed handler takes it out of the list again, and CloseAllMessages closes whatever is
 * still listed. ShowError places the popup from the anchor's scaled screen rectangle. ShowError2
 * lets WPF place it relative to the target element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public static class ErrorProviderHelper
    {
        #region Methods.Static
        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text)
        {
            // Uses these defaults: right alignment, marker shown, no extra offsets, error style,
            // 330 maximum width and centred text.
            ShowError(control, secondControl, text, StiErrorAlignment.Right, true, 0, 0, MessageControlType.Error, 330, TextAlignment.Center);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker)
        {
            ShowError(control, secondControl, text, alignment, showMarker, 0, 0, MessageControlType.Error, 330, TextAlignment.Center);
        }

        /// <summary>
        /// Builds a screen rectangle for the anchor, picks the control style from messageType,
        /// closes the earlier popups, places the new one by alignment, registers it and opens it.
        /// Callers must be on the UI thread, since it creates and positions WPF elements.
        /// </summary>
        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text,
            StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset, MessageControlType messageType, double maxWidth, TextAlignment textAlignment)
        {
            // Only the screen origin is multiplied by this factor. Width and height stay in
            // ActualWidth units. With k = 1.5, a screen point of (100, 200) becomes (150, 300).
            double k = StiScaleUI.System;
            Rect rect;
            Point point;
            var source = PresentationSource.FromVisual(control);
            // PointToScreen throws for an element with no presentation source, so secondControl is
            // used as the anchor instead. In that case secondControl must be non-null and shown on
            // screen.
            if (source == null)
            {
                point = secondControl.PointToScreen(new Point(0, 0));
                point.X = point.X * k;
                point.Y = point.Y * k;

                rect = new Rect(point, new Size(secondControl.ActualWidth, secondControl.ActualHeight));
            }
            else
            {
                point = control.PointToScreen(new Point(0, 0));
                point.X = point.X * k;
                point.Y = point.Y * k;

                rect = new Rect(point, new Size(control.ActualWidth, control.ActualHeight));
            }
           
            // MessageControlType.Error gives the base control. Every other message type gets the
            // white information variant.
            var frm = messageType == MessageControlType.Error ?
                new ErrorMessageControl() : new ErrorMessageWhiteControl();

            frm.MaxWidth = maxWidth;
            frm.TextAlignment = textAlignment;
            frm.Text = text;
            frm.ErrorAlignment = alignment;

            Popup popupWindow;
            lock (Lock)
            {
                if (list != null && list.Count > 0)
                {
                    for (int index = 0, count = list.Count; index < count; index++)
                    {
                        list[index].IsOpen = false;
                    }
                }
            }

            // The popup has no PlacementTarget, so its offsets come straight from the screen
            // rectangle. Vertically it is centred on the anchor less 14. For a top of 300 and a
            // height of 25, that gives 300 + 12 - 14 = 298.
            popupWindow = new Popup
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Slide,
                VerticalOffset = (rect.Top) + (int)(rect.Height / 2) - 14,
                Child = frm
            };
            // Closes when the user clicks outside the popup. This raises Closed, and the handler
            // then removes the popup from the list.
            popupWindow.StaysOpen = false;
            popupWindow.Closed += PopupWindow_Closed;

            if (!showMarker)
            {
                frm.ShowMarker = Visibility.Collapsed;
            }

            if (alignment == StiErrorAlignment.Left)
            {
                frm.ErrorAlignment = StiErrorAlignment.Left;
                // Horizontal placement for the left side is done by frm.AutoSize. It receives the
                // anchor's left edge plus 13 plus the caller's offset.
                frm.AutoSize(popupWindow, rect.Left + 13 + horizontalOffset, 0);
            }
            else if (alignment == StiErrorAlignment.Bottom)
            {
                // A zero offset is treated as "not given" and becomes -3, so exactly zero cannot
                // be requested. With rect.Bottom = 325, the popup top is at 322.
                if (verticalOffset == 0) verticalOffset = -3;

                frm.ErrorAlignment = StiErrorAlignment.Bottom;

                frm.AutoSize(popupWindow, (rect.Left), rect.Width);
                popupWindow.VerticalOffset = (rect.Bottom) + verticalOffset;
            }
            else
            {
                // Any alignment other than Left or Bottom lands here. The popup starts 13 units
                // inside the anchor's right edge and keeps the vertically centred offset set
                // above.
                popupWindow.HorizontalOffset = (rect.Right) - 13 + horizontalOffset;

                frm.ErrorAlignment = StiErrorAlignment.Right;
            }

            // The list is created on first use. The popup is registered only after it is fully
            // configured, just before it opens.
            lock (Lock)
            {
                if (list == null)
                {
                    list = new List<Popup>();
                }
                list.Add(popupWindow);
            }
                       
            popupWindow.IsOpen = true;
        }

        /// <summary>
        /// Placement is left to WPF through PlacementTarget, so no screen maths or scale factor is
        /// applied. It always uses the error style with a 360 maximum width. Only
        /// PlacementMode.Right gives right placement. Every other mode, for example Left, falls
        /// back to bottom placement.
        /// </summary>
        public static void ShowError2(FrameworkElement control, string text, PlacementMode mode = PlacementMode.Right)
        {
            var frm = new ErrorMessageControl() { Text = text, MaxWidth = 360 };
            
            Popup popupWindow;
            lock (Lock)
            {
                if (list != null && list.Count > 0)
                {
                    for (int index = 0, count = list.Count; index < count; index++)
                    {
                        list[index].IsOpen = false;
                    }
                }
            }

            popupWindow = new Popup
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Slide,

                PlacementTarget = control,
                Child = frm,

                StaysOpen = false
            };

            if (mode == PlacementMode.Right)
            {
                frm.ErrorAlignment = StiErrorAlignment.Right;

                popupWindow.Placement = PlacementMode.Right;

                popupWindow.HorizontalOffset = -4;
                popupWindow.VerticalOffset = -6;
            }
            else
            {
                frm.ErrorAlignment = StiErrorAlignment.Bottom;

                popupWindow.Placement = PlacementMode.Bottom;

                popupWindow.HorizontalOffset = 0;
                popupWindow.VerticalOffset = +2;
            }

            popupWindow.Closed += PopupWindow_Closed;

            lock (Lock)
            {
                if (list == null)
                {
                    list = new List<Popup>();
                }
                list.Add(popupWindow);
            }
            popupWindow.IsOpen = true;
        }

        /// <summary>
        /// Closing a popup raises Closed, and its handler removes that popup from list. Iterating
        /// over a snapshot array keeps the loop unaffected by those removals. The handler can take
        /// Lock again on the same thread because Monitor locks are reentrant.
        /// </summary>
        public static void CloseAllMessages()
        {
            lock (Lock)
            {
                if (list == null || list.Count == 0)
                    return;

                Popup[] popups = list.ToArray();

                foreach(Popup popup in popups)
                {
                    popup.IsOpen = false;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes first, so the static helper keeps no event link to a closed popup. The
        /// Contains check makes a second Closed for the same popup harmless.
        /// </summary>
        private static void PopupWindow_Closed(object sender, EventArgs e)
        {
            Popup popup = (Popup)sender;
            popup.Closed -= PopupWindow_Closed;
            lock (Lock)
            {
                if (list != null && list.Contains(popup) == true)
                {
                    list.Remove(popup);
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Lazily created and shared across all calls. All reads and writes go through Lock.
        /// </summary>
        private static List<Popup> list;
        private static object Lock = new object();
        #endregion
    }
}
