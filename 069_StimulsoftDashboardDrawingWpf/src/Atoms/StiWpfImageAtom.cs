using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// Image tile: the picture that the element's hyperlink names (a resource, variable, data column, file or
    /// web address of the report), drawn at its aspect ratio in the middle of the location.
    /// </summary>
    public class StiWpfImageAtom : StiWpfElementAtom
    {
        #region Properties
        protected StiImageElement ImageElement => Element as StiImageElement;
        #endregion

        #region Methods
        /// <summary>
        /// The image's bytes, or null when the hyperlink gives none.
        /// </summary>
        public object GetImageObject()
        {
            var hyperlink = ImageElement?.ImageHyperlink;
            if (string.IsNullOrWhiteSpace(hyperlink))
                return null;

            return StiHyperlinkProcessor.TryGetBytes((Element as StiComponent)?.Report, hyperlink, true, false);
        }

        public override void Paint(DrawingContext dc)
        {
            var bytes = GetImageObject() as byte[];
            if (bytes == null || bytes.Length == 0)
                return;

            var source = StiWpfImageHelper.GetImageSource(bytes);
            if (source == null || source.Width <= 0 || source.Height <= 0)
                return;

            var rect = Location;
            var scale = System.Math.Min(rect.Width / source.Width, rect.Height / source.Height);
            var width = source.Width * scale;
            var height = source.Height * scale;
            dc.DrawImage(source, new System.Windows.Rect(rect.X + (rect.Width - width) / 2, rect.Y + (rect.Height - height) / 2, width, height));
        }
        #endregion

        public StiWpfImageAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
