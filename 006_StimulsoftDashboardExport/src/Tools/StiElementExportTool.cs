using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Export.Helpers;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// The base of the tools that export one element: the element's own components (RenderContent) over
    /// its back color and border. An element whose tool adds no components of its own, or that names no
    /// tool (this one serves it), is drawn by its GDI painter (Stimulsoft.Dashboard.Drawing, found by name)
    /// into an image.
    /// </summary>
    public class StiElementExportTool : StiExportTool
    {
        #region Methods
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var background = new StiText(rect)
            {
                Name = element.Name + "_Background",
                Page = destination.Page
            };
            StiBackColorExportHelper.Render(element, background);
            StiBorderExportHelper.Render(element, background, settings);
            destination.Components.Add(background);

            RenderContent(element, destination, rect, settings);
        }

        /// <summary>
        /// Adds the components that show the content of the element; by default the picture that its
        /// painter draws, nothing where no painter is found.
        /// </summary>
        protected virtual void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var bytes = PaintToImage(element, rect);
            if (bytes == null) return;

            var image = new StiImage(rect)
            {
                Name = element.Name + "_Content",
                Stretch = true,
                Page = destination.Page
            };
            image.PutImage(bytes);
            destination.Components.Add(image);
        }

        /// <summary>
        /// Where the element queries data and its data has no rows, adds the text that says so in place of
        /// the content and returns true.
        /// </summary>
        protected bool RenderEmptyDataMessage(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            if (!element.IsQuerable) return false;

            var dataTable = GetDataTable(element);
            if (dataTable != null && dataTable.Rows.Count > 0) return false;

            destination.Components.Add(new StiText(rect)
            {
                Name = element.Name + "_NoResult",
                Text = Loc.Get("Dashboard", "NoResult"),
                HorAlignment = StiTextHorAlignment.Center,
                VertAlignment = StiVertAlignment.Center,
                Page = destination.Page
            });
            return true;
        }

        /// <summary>
        /// The value in the text format of the control element, where it has one.
        /// </summary>
        protected string Format(IStiControlElement element, object value)
        {
            var format = (element as IStiTextFormat)?.TextFormat;
            return format != null ? format.Format(value) : value?.ToString();
        }

        /// <summary>
        /// The data of the element (its meters over the report's data, with the filters of its dashboard).
        /// </summary>
        protected StiDataTable GetDataTable(IStiElement element)
        {
            return StiElementDataCache.GetOrCreate(element);
        }

        /// <summary>
        /// Draws the element into the rect of the graphics; by default its GDI painter draws it.
        /// </summary>
        protected virtual void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            var component = (StiComponent)element;
            StiPainter.GetPainter(component.GetType(), StiGuiMode.Gdi).Paint(component, new StiPaintEventArgs(g, rect));
        }

        private byte[] PaintToImage(IStiElement element, RectangleD rect)
        {
            var component = element as StiComponent;
            var painter = component == null ? null : StiPainter.GetPainter(component.GetType(), StiGuiMode.Gdi);
            if (painter == null || rect.Width < 1 || rect.Height < 1) return null;

            using (var bitmap = new Bitmap((int)rect.Width, (int)rect.Height))
            using (var g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                PaintContent(g, new RectangleD(0, 0, rect.Width, rect.Height), element);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
        #endregion
    }
}
