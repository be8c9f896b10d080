/*
 * Shows one message popup at a time next to a control. Every ShowError overload fills in defaults
 * and forwards to the longest one. That method finds the target's screen rectangle, builds an
 * error or white message control, closes the popups already tracked and places a new Popup by
 * alignment. It then records the popup in the shared list and opens it. ShowError2 follows the
 * same close, track and open steps but places the popup with Placement Right. Each popup's Closed
 * handler takes it off the list, so the list and the open popups stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Accounts.Wpf;
using System.Windows.Interop;
using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public static class ErrorProviderHelper
    {
        #region Fields

        /// <summary>
        /// Guards every read and write of list.
        /// </summary>
        static object Lock = new object();

        /// <summary>
        /// Created lazily on the first add, so the other methods treat null as empty.
        /// </summary>
        static List<Popup> list;

        #endregion

        #region Public Methods

        /// <summary>
        /// The defaults along the overload chain are Right alignment, marker shown, both offsets 0,
        /// Error type, MaxWidth 330 and centered text.
        /// </summary>
        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text)
        {
            ShowError(control, secondControl, text, StiErrorAlignment.Right, true, 0, 0);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, double horizontalOffset)
        {
            ShowError(control, secondControl, text, StiErrorAlignment.Right, true, horizontalOffset, 0);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker)
        {
            ShowError(control, secondControl, text, alignment, showMarker, 0, 0);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker, double horizontalOffset)
        {
            ShowError(control, secondControl, text, alignment, showMarker, horizontalOffset, 0);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset)
        {
            ShowError(control, secondControl, text, alignment, showMarker, horizontalOffset, verticalOffset, MessageControlType.Error);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset, MessageControlType messageType)
        {
            ShowError(control, secondControl, text, alignment, showMarker, horizontalOffset, verticalOffset, messageType, 330, TextAlignment.Center);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text, StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset, MessageControlType messageType, double maxWidth, TextAlignment textAlignment)
        {
            // Both corner coordinates are multiplied by StiScale.System, but the rectangle's size
            // stays in the control's ActualWidth and ActualHeight.
            double scale = StiScale.System;
            System.Windows.Point screenControl;
            Rect targetRect;
            var source = PresentationSource.FromVisual(control);
            // If control has no PresentationSource, the position and size come from secondControl
            // instead.
            if (source == null)
            {
                screenControl = secondControl.PointToScreen(new System.Windows.Point(0, 0));
                screenControl.X *= scale;
                screenControl.Y *= scale;

                targetRect = new Rect(screenControl, new Size(secondControl.ActualWidth, secondControl.ActualHeight));
            }
            else
            {
                screenControl = control.PointToScreen(new System.Windows.Point(0, 0));
                screenControl.X *= scale;
                screenControl.Y *= scale;

                targetRect = new Rect(screenControl, new Size(control.ActualWidth, control.ActualHeight));
            }

            // MessageControlType.Error gives the plain control; any other value gives the white
            // subclass.
            var messageControl = messageType == MessageControlType.Error
                ? new ErrorMessageControl()
                : new ErrorMessageWhiteControl();

            messageControl.MaxWidth = maxWidth;
            messageControl.TextAlignment = textAlignment;
            messageControl.Text = text;
            messageControl.ErrorAlignment = alignment;

            // Only closes the tracked popups; taking them off the list is left to
            // popupWindowClosed.
            lock (Lock)
            {
                if (list != null && list.Count > 0)
                {
                    for (int index = 0; index < list.Count; index++)
                    {
                        list[index].IsOpen = false;
                    }
                }
            }

            // Centres the popup vertically on the target, less 14. For example, Top 100 and Height
            // 25 give 100 + (int)12.5 - 14 = 98. The Bottom branch overwrites this value.
            var window = new Popup()
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Slide,
                VerticalOffset = targetRect.Top + (int)(targetRect.Height / 2) - 14,
                Child = messageControl,
            };
            // With StaysOpen false, a click outside the popup closes it.
            window.StaysOpen = false;
            window.Closed += popupWindowClosed;

            if (!showMarker) messageControl.ShowMarker = Visibility.Collapsed;

            // For example, a target with Left 50 and Width 200 gives a Left anchor of 63 and a
            // Right HorizontalOffset of 237, each plus horizontalOffset. Only Left and Bottom call
            // AutoSize.
            if (alignment == StiErrorAlignment.Left)
            {
                messageControl.ErrorAlignment = StiErrorAlignment.Left;
                messageControl.AutoSize(window, targetRect.Left + 13 + horizontalOffset, 0);
            }
            else if (alignment == StiErrorAlignment.Bottom)
            {
                // A verticalOffset of 0 becomes -3, so Top 100 and Height 25 place the popup at
                // 122. A caller cannot ask for exactly 0 here.
                if (verticalOffset == 0) verticalOffset = -3;
                messageControl.ErrorAlignment = StiErrorAlignment.Bottom;
                messageControl.AutoSize(window, targetRect.Left, targetRect.Width);
                window.VerticalOffset = targetRect.Bottom + verticalOffset;
            }
            else
            {
                window.HorizontalOffset = targetRect.Right - 13 + horizontalOffset;
                messageControl.ErrorAlignment = StiErrorAlignment.Right;
            }

            lock (Lock)
            {
                if (list == null)
                    list = new List<Popup>();

                list.Add(window);
            }

            // Opened last, after the popup is already in the list, so its Closed handler can find
            // and remove it.
            window.IsOpen = true;
        }

        /// <summary>
        /// Leaves StaysOpen at its default and relies on WPF's PlacementTarget positioning, so it
        /// needs no screen math or scaling.
        /// </summary>
        public static void ShowError2(FrameworkElement control, string text)
        {
            var errorControl = new ErrorMessageControl()
            {
                Text = text,
            };

            lock (Lock)
            {
                if (list != null && list.Count > 0)
                {
                    for (int index = 0; index < list.Count; index++)
                    {
                        list[index].IsOpen = false;
                    }
                }
            }

            var window = new Popup()
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Slide,
                PlacementTarget = control,
                Placement = PlacementMode.Right,
                HorizontalOffset = -4,
                VerticalOffset = -6,
                Child = errorControl
            };
            window.Closed += popupWindowClosed;

            lock (Lock)
            {
                if (list == null)
                    list = new List<Popup>();

                list.Add(window);
            }

            window.IsOpen = true;
        }

        public static void CloseAllMessages()
        {
            lock (Lock)
            {
                if (list == null || list.Count == 0)
                    return;

                // The loop runs over a copy, so a Closed handler that removes items during it
                // cannot break the enumeration.
                var lists = list.ToArray();
                foreach (var window in lists)
                {
                    window.IsOpen = false;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Detaches itself before leaving, so a closed popup keeps no reference to this handler and
        /// drops out of list.
        /// </summary>
        private static void popupWindowClosed(object sender, EventArgs e)
        {
            var popup = (Popup)sender;
            popup.Closed -= popupWindowClosed;

            lock (Lock)
            {
                if (list != null && list.Contains(popup))
                    list.Remove(popup);
            }
        }

        #endregion
    }
}
