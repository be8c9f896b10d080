/*
 * Routed event arguments that carry the previous and the new DateTime of a date change. The
 * constructor only passes the routed event on to its base class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public class DateSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public DateSelectedChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public DateTime NewDate { get; set; }
        public DateTime OldDate { get; set; }
    }
}
