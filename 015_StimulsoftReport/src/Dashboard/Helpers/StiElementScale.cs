using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The scale of the drawing of an element's parts (fonts, glyphs, paddings): the zoom of its page, as its bounds
    /// are drawn at that zoom.
    /// </summary>
    public static class StiElementScale
    {
        #region Methods
        public static double Factor(IStiElement element)
        {
            var zoom = (element as StiComponent)?.Page?.Zoom ?? 1d;
            return zoom > 0 ? zoom : 1d;
        }
        #endregion
    }
}
