using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Shows an error message in a popup beside a control (ErrorMessageControl); a new message closes the ones still
    /// open, and a click outside closes it.
    /// </summary>
    public static class ErrorProviderHelper
    {
        #region Fields
        private static readonly object Lock = new object();
        private static readonly List<Popup> popups = new List<Popup>();
        #endregion

        #region Methods
        /// <summary>
        /// Shows the text beside the control (or beside secondControl when the control is not on screen): on its right
        /// (the default), on its left, or below it (Bottom). The offsets move the message.
        /// </summary>
        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text,
            StiErrorAlignment alignment, bool showMarker)
        {
            ShowError(control, secondControl, text, alignment, showMarker, 0, 0);
        }

        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text,
            StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset)
        {
            ShowError(control, secondControl, text, alignment, showMarker, horizontalOffset, verticalOffset, MessageControlType.Error);
        }

        /// <summary>
        /// As above; an Information message shows the information icon in place of the error icon.
        /// </summary>
        public static void ShowError(FrameworkElement control, FrameworkElement secondControl, string text,
            StiErrorAlignment alignment, bool showMarker, double horizontalOffset, double verticalOffset, MessageControlType messageType)
        {
            var target = PresentationSource.FromVisual(control) != null ? control : secondControl;
            if (target == null || PresentationSource.FromVisual(target) == null) return;

            CloseAllMessages();

            var popup = new Popup
            {
                AllowsTransparency = true,
                PopupAnimation = PopupAnimation.Slide,
                PlacementTarget = target,
                StaysOpen = false,
                Child = new ErrorMessageControl { Text = text }
            };
            if (messageType == MessageControlType.Information)
                ((ErrorMessageControl)popup.Child).Icon = StiReportWpfImages.ErrorMessageControl.Information().ToReportWpfBitmapImage();

            switch (alignment)
            {
                case StiErrorAlignment.Left:
                    popup.Placement = PlacementMode.Left;
                    popup.HorizontalOffset = 13 + horizontalOffset;
                    popup.VerticalOffset = verticalOffset;
                    break;

                case StiErrorAlignment.TopLeft:
                    popup.Placement = PlacementMode.Top;
                    popup.HorizontalOffset = horizontalOffset;
                    popup.VerticalOffset = verticalOffset;
                    break;

                case StiErrorAlignment.Bottom:
                    popup.Placement = PlacementMode.Bottom;
                    popup.HorizontalOffset = horizontalOffset;
                    popup.VerticalOffset = verticalOffset == 0 ? -3 : verticalOffset;
                    break;

                default:
                    popup.Placement = PlacementMode.Right;
                    popup.HorizontalOffset = -13 + horizontalOffset;
                    popup.VerticalOffset = verticalOffset;
                    break;
            }

            popup.Closed += PopupClosed;
            lock (Lock) popups.Add(popup);
            popup.IsOpen = true;
        }

        public static void CloseAllMessages()
        {
            Popup[] open;
            lock (Lock) open = popups.ToArray();

            foreach (var popup in open)
                popup.IsOpen = false;
        }

        private static void PopupClosed(object sender, EventArgs e)
        {
            var popup = (Popup)sender;
            popup.Closed -= PopupClosed;
            lock (Lock) popups.Remove(popup);
        }
        #endregion
    }
}
