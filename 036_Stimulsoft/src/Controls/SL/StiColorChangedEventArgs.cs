using System;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The colour that a colour button was set to.</summary>
    public class StiColorChangedEventArgs : EventArgs
    {
        public Color Color { get; }

        public StiColorChangedEventArgs(Color color)
        {
            this.Color = color;
        }
    }
}
