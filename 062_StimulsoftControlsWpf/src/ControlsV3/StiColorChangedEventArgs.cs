/*
 * Carries one WPF Color in a read-only field, for events that report a changed color.
 */
using System;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class StiColorChangedEventArgs : EventArgs
    {
        public readonly System.Windows.Media.Color Color;

        public StiColorChangedEventArgs(System.Windows.Media.Color color)
        {
            Color = color;
        }
    }
}
