/*
 * Turns rendered report pages into HTML fragments for the mobile viewer, along with each page's
 * margins, pixel size and background colour. GetPages exports one page, or all pages when
 * pageNumber is -1, through a single shared HTML export service. Because that service does not
 * clear itself after each export, the CSS styles table and chart script built from every exported
 * page are read once at the end. Only then is the service cleared.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using System.Drawing.Imaging;
using System.Web.UI;
using Stimulsoft.Base;

namespace Stimulsoft.Report.MvcMobile
{
    static class StiPreviewHelper
    {
		#region Methods
		/// <summary>
		/// Returns one Hashtable per page, with keys content, margins, sizes and background,
		/// followed by the styles string and then the chart script. Callers must treat the last two
		/// entries differently from the page entries.
		/// </summary>
		public static ArrayList GetPages(StiReport report, int pageNumber, double zoom)
        {
			var service = new StiHtmlExportService { RenderAsDocument = false, Styles = new ArrayList(), ClearOnFinish = false, RenderStyles = false };

            // These three strings are passed by ref. Each RenderPageParameters call overwrites all
            // three before they are copied into the current page's table, so nothing carries over
            // between pages.
            string pageMargins = string.Empty;
            string pageSizes = string.Empty;
            string pageBackgrounds = string.Empty;
            var preview = new ArrayList();
            
			// A pageNumber of -1 selects every rendered page. Any other value is used directly as
			// a zero-based index.
			if (pageNumber != -1)
            {
                var page = new Hashtable();
                RenderPageParameters(report, pageNumber, zoom, ref pageMargins, ref pageSizes, ref pageBackgrounds);
                page["content"] = RenderReportPage(service, report, pageNumber, zoom);
                page["margins"] = pageMargins;
                page["sizes"] = pageSizes;
                page["background"] = pageBackgrounds;
				preview.Add(page);
            }
            else
            {
                for (int index = 0; index < report.RenderedPages.Count; index++)
                {
                    var page = new Hashtable();
					RenderPageParameters(report, index, zoom, ref pageMargins, ref pageSizes, ref pageBackgrounds);
					page["content"] = RenderReportPage(service, report, index, zoom);
					page["margins"] = pageMargins;
					page["sizes"] = pageSizes;
					page["background"] = pageBackgrounds;
					preview.Add(page);
                }
            }

            // The styles gathered by the earlier exports are written into a separate in-memory
            // writer, so they come back as one string and are not repeated in every page's
            // content.
            var stringWriter = new StringWriter();
			var htmlWriter = new StiHtmlTextWriter(stringWriter);
            service.HtmlWriter = htmlWriter;
            if (service.TableRender != null)
            {
                service.TableRender.RenderStylesTable(true, false, false);
            }
			htmlWriter.Flush();
			stringWriter.Flush();
			var styles = stringWriter.GetStringBuilder().ToString();
			stringWriter.Close();
			
			preview.Add(styles);

			var chartScript = service.GetChartScript();
			preview.Add(chartScript);

			// The service is cleared only after the styles and chart script have been read,
			// because both depend on state kept from the page exports.
			service.Clear();

			return preview;
        }

		/// <summary>
		/// Exports a single page to an in-memory stream using table mode, low quality, PNG images
		/// and animated vector charts, then decodes it as UTF-8.
		/// </summary>
		private static string RenderReportPage(StiHtmlExportService service, StiReport report, int  pageIndex, double zoom)
		{
			var settings = new StiHtmlExportSettings();
			settings.PageRange = new StiPagesRange(pageIndex);
			settings.Zoom = zoom;
			settings.ImageFormat = ImageFormat.Png;
			settings.ExportMode = StiHtmlExportMode.Table;
			settings.ExportQuality = StiHtmlExportQuality.Low;
			settings.ExportBookmarksMode = StiHtmlExportBookmarksMode.ReportOnly;
			settings.RemoveEmptySpaceAtBottom = false;
			settings.ChartType = StiHtmlChartType.AnimatedVector;
			var stream = new MemoryStream();
			service.ExportHtml(report, stream, settings);

			// Drops the first character of the decoded text before returning it.
			var result = Encoding.UTF8.GetString(stream.ToArray()).Substring(1);
			stream.Close();

			return result;
		}

        /// <summary>
        /// Each length is converted through report.Unit, multiplied by zoom and rounded. For
        /// example, a converted width of 850 at zoom 0.5 gives 425.
        /// </summary>
        private static void RenderPageParameters(StiReport report, int pageNumber, double zoom, ref string pageMargins, ref string pageSizes, ref string pageBackgrounds)
		{
			var page = report.RenderedPages[pageNumber];
			pageMargins = string.Format("{0}px {1}px {2}px {3}px", 
				Math.Round(report.Unit.ConvertToHInches(page.Margins.Top) * zoom), 
				Math.Round(report.Unit.ConvertToHInches(page.Margins.Right) * zoom), 
				Math.Round(report.Unit.ConvertToHInches(page.Margins.Bottom) * zoom), 
				Math.Round(report.Unit.ConvertToHInches(page.Margins.Left) * zoom));

			// The size is written as "width;height" with no unit suffix, for example "425;550".
			pageSizes = string.Format("{0};{1}", Math.Round(report.Unit.ConvertToHInches(page.PageWidth) * zoom), Math.Round(report.Unit.ConvertToHInches(page.PageHeight) * zoom));
			var color = Stimulsoft.Base.Drawing.StiBrush.ToColor(page.Brush);
			// Only the RGB channels are kept, so alpha is lost. For example, R=255, G=0, B=128
			// gives "#ff0080".
			pageBackgrounds = "#" + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
		}
		#endregion
	}
}
