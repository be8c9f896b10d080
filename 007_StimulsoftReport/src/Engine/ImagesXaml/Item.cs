using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml
{
    /// <summary>
    /// The bookmarks tree's icon of a bookmark: its drawing is in no part, so a blank 16x16 placeholder.
    /// </summary>
    public class Item : Canvas
    {
        public Item()
        {
            Width = 16;
            Height = 16;
        }
    }
}
