/*
 * Carries the Brush of a changed background as the read-only payload of an event.
 */
using System;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Events
{
    public class StiWpfBackgroundChangedEventArgs : EventArgs
    {
        public Brush Background { get; }

        public StiWpfBackgroundChangedEventArgs(Brush background)
        {
            this.Background = background;
        }
    }
}
