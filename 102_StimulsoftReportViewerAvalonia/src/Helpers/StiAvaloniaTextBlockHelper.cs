using Avalonia.Controls;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Text blocks of the visuals: a text takes underline and strikeout together.
    /// </summary>
    internal static class StiAvaloniaTextBlockHelper
    {
        #region Methods
        /// <summary>
        /// Adds the decorations to those the text block already has.
        /// </summary>
        public static void AddTextDecorations(this TextBlock textBlock, TextDecorationCollection decorations)
        {
            if (decorations == null)
                return;

            var all = new TextDecorationCollection();
            if (textBlock.TextDecorations != null)
                all.AddRange(textBlock.TextDecorations);
            all.AddRange(decorations);

            textBlock.TextDecorations = all;
        }
        #endregion
    }
}
