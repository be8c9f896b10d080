/*
 * Carries the previous and newly selected dates of a routed date-selection event; both are
 * nullable, so either can be no date.
 */
using System;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    #region DateSelectedChangedRoutedEventArgs
    public class DateSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public DateSelectedChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public DateTime? NewDate { get; set; }


        public DateTime? OldDate { get; set; }
    }
    #endregion
}
