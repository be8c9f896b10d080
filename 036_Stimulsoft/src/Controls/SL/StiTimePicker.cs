using System;
using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A time typed as text: CurrentTime reads it (zero while it is no time) and writes it.
    /// </summary>
    public class StiTimePicker : TextBox
    {
        public TimeSpan CurrentTime
        {
            get { return TimeSpan.TryParse(Text, out var time) ? time : TimeSpan.Zero; }
            set { Text = value.ToString(); }
        }
    }
}
