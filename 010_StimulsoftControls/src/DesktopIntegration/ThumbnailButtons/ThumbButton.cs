using System;
using System.Drawing;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    /// <summary>
    /// A button on the thumbnail of a window in the Windows taskbar.
    /// </summary>
    public sealed class ThumbButton
    {
        internal ThumbButton(int id, Icon icon, string tooltip)
        {
            Id = id;
            Icon = icon;
            Tooltip = tooltip;
        }

        /// <summary>
        /// Occurs when the user clicks the button.
        /// </summary>
        public event EventHandler Clicked;

        public int Id { get; }

        public Icon Icon { get; }

        public string Tooltip { get; }

        internal void OnClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
