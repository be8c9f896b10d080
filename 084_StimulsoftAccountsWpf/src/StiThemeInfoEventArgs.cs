using Stimulsoft.Base.Wpf;
using System;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// The background and foreground of the program's theme: the values chosen in the profile's themes page, or those
    /// that the program answers when the page asks for its current theme.
    /// </summary>
    public class StiThemeInfoEventArgs : EventArgs
    {
        public StiThemeInfoEventArgs(StiSkinBackground background, StiSkinForeground foreground)
        {
            this.Background = background;
            this.Foreground = foreground;
        }

        public StiSkinBackground Background { get; set; }

        public StiSkinForeground Foreground { get; set; }
    }
}
