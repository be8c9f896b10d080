/*
 * Turns rendered report pages into HTML fragments and layout data for a preview. GetPages exports
 * one page, or every rendered page when given -1, through one shared HTML export service. It pairs
 * each fragment with pixel margins, pixel size and a background colour from RenderPageParameters.
 * The service keeps styles between exports and does not write them per page, so the gathered
 * styles are written once at the end. The returned list holds one Hashtable per page, followed by
 * that style string as its last element.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Collections;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;

namespace Stimulsoft.Report.MobileDesign
{
	internal static class StiPreviewHelper
	{
		public static ArrayList GetPages(StiReport report, int pageNumber, double zoom)
		{
			var service = new StiHtmlExportService();
			// Styles collect in the shared list and are not cleared after each export, so the
			// closing style pass covers every exported page.
			service.RenderAsDocument = false;
			service.Styles = new ArrayList();
			service.ClearOnFinish = false;
			service.RenderStyles = false;

			var pageMargins = string.Empty;
			var pageSizes = string.Empty;
			var pageBackgrounds = string.Empty;

			ArrayList pages = new ArrayList();

			// pageNumber is a zero-based index into RenderedPages, and -1 selects all pages.
			if (pageNumber != -1)
			{
				var objHelper = new Hashtable();
				// The ref strings are overwritten on each call, so each Hashtable holds only this
				// page's values.
				RenderPageParameters(report, pageNumber, zoom, ref pageMargins, ref pageSizes, ref pageBackgrounds);

                objHelper["content"] = RenderReportPage(service, report, pageNumber, zoom);
				objHelper["margins"] = pageMargins;
				objHelper["sizes"] = pageSizes;
                objHelper["background"] = pageBackgrounds;

				pages.Add(objHelper);
			}
			else
			{
				for (int i = 0; i < report.RenderedPages.Count; i++)
				{
					var objHelper = new Hashtable();
					RenderPageParameters(report, i, zoom, ref pageMargins, ref pageSizes, ref pageBackgrounds);

					objHelper["content"] = RenderReportPage(service, report, i, zoom);
					objHelper["margins"] = pageMargins;
					objHelper["sizes"] = pageSizes;
                    objHelper["background"] = pageBackgrounds;

					pages.Add(objHelper);
				}
			}

			// The writer is attached only after all page exports, so the style table goes into
			// this fresh buffer and not into any page's content.
			var stringWriter = new StringWriter();
			var htmlTextWriter = new StiHtmlTextWriter(stringWriter);
			service.HtmlWriter = htmlTextWriter;
			if (service.TableRender != null)
			{
                service.TableRender.RenderStylesTable(true, false, false);
			}

			htmlTextWriter.Flush();
			stringWriter.Flush();

			var styles = stringWriter.GetStringBuilder().ToString();

			stringWriter.Close();

			// The styles are added after the page tables, so callers find them as the final item
			// and the list has one more item than there are pages.
			pages.Add(styles);

			return pages;
		}

        private static string RenderReportPage(StiHtmlExportService service, StiReport report, int pageIndex, double zoom)
        {
            var settings = new StiHtmlExportSettings();
            // Only this page is exported, at the same zoom used for the separately computed
            // margins and sizes.
            settings.PageRange = new StiPagesRange(pageIndex);
            settings.Zoom = zoom;
            settings.ImageFormat = ImageFormat.Png;
            settings.ExportMode = StiHtmlExportMode.Table;
            settings.ExportQuality = StiHtmlExportQuality.High;
            settings.ExportBookmarksMode = StiHtmlExportBookmarksMode.ReportOnly;
            settings.RemoveEmptySpaceAtBottom = false;

            var stream = new MemoryStream();
            service.ExportHtml(report, stream, settings);

            // The first decoded character is dropped, and an empty export would make Substring
            // throw ArgumentOutOfRangeException.
            var pageContent = Encoding.UTF8.GetString(stream.ToArray()).Substring(1);
            stream.Close();

            return pageContent;
        }

        private static void RenderPageParameters(StiReport report, int pageNumber, double zoom, ref string pageMargins, ref string pageSizes, ref string pageBackgrounds)
		{
            StiPage page = report.RenderedPages[pageNumber];
            // The values follow CSS shorthand order: top, right, bottom, left. Each is converted
            // with ConvertToHInches, multiplied by zoom and rounded, so a converted margin of 50
            // at zoom 1.5 gives 75px.
            pageMargins = string.Format("{0}px {1}px {2}px {3}px", 
                Math.Round(report.Unit.ConvertToHInches(page.Margins.Top) * zoom), 
                Math.Round(report.Unit.ConvertToHInches(page.Margins.Right) * zoom),
                Math.Round(report.Unit.ConvertToHInches(page.Margins.Bottom) * zoom), 
                Math.Round(report.Unit.ConvertToHInches(page.Margins.Left) * zoom));

            // Width and height are joined with a semicolon, so 850 and 1100 give "850;1100".
            pageSizes = string.Format("{0};{1}", Math.Round(report.Unit.ConvertToHInches(page.PageWidth) * zoom), Math.Round(report.Unit.ConvertToHInches(page.PageHeight) * zoom));

            Color currentPageColor = StiBrush.ToColor(page.Brush);
            // Each channel becomes two lowercase hex digits and alpha is ignored, so R=255, G=0,
            // B=16 yields "#ff0010".
            pageBackgrounds = "#" + currentPageColor.R.ToString("x2") + currentPageColor.G.ToString("x2") + currentPageColor.B.ToString("x2");
        }
    }
}
