/*
 * Carries the previous and new dates of a routed date-selection event; either date may be null.
 */
using System;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class DateSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public DateSelectedChangedRoutedEventArgs(RoutedEvent routedEvent) 
            : base(routedEvent)
        {
        }

        public DateTime? NewDate { get; set; }

        public DateTime? OldDate { get; set; }
    }
}
