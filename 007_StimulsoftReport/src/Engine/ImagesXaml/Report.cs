using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer.SL.Engine.ImagesXaml
{
    /// <summary>
    /// The bookmarks tree's icon of the report (the bookmarks' root): its drawing is in no part, so a blank 16x16 placeholder.
    /// </summary>
    public class Report : Canvas
    {
        public Report()
        {
            Width = 16;
            Height = 16;
        }
    }
}
