/*
 * Renders a web-content dashboard element into a report panel during export. Render first lets
 * RenderEmptyDataMessage handle the element, and adds nothing more when it does. For SVG export in
 * design mode it builds a placeholder from three components stacked on the destination panel: a
 * header, a separator line and the content text. In every other case it adds one DorlaRelContent
 * component that carries the element's URL and embed code. The three Paint helpers all take their
 * colour from StiDashboardStyleHelper.GetForeColor and give their components names made from the
 * element name plus a suffix.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class DorlaRelContentElementExportTool : StiElementExportTool
    {
        #region Methods.Render
        public override void Render(IStiElement element, StiPanel destination, Base.Drawing.RectangleD rect, StiDashboardExportSettings settings)
        {
            // A true result means the empty-data message has already been placed on the panel, so
            // rendering stops here.
            if (RenderEmptyDataMessage(element, destination, rect, settings)) return;

            var webContentElement = element as DorlaRelContentElement;

            if (settings is StiSvgDashboardExportSettings && ((StiSvgDashboardExportSettings)settings).DesignMode == true)
            {
                // URL takes precedence: only when URL is null or empty does the placeholder label
                // read "EmbedCode" and show the embed code, which may itself be empty.
                var text = !string.IsNullOrEmpty(webContentElement.URL) ? "URL" : "EmbedCode";
                var contentText = !string.IsNullOrEmpty(webContentElement.URL) ? webContentElement.URL : webContentElement.EmbedCode;

                // Worked layout for rect X=0, Top=0, Width=200: the header fills 0..30 at full
                // width, the separator sits at X=20, Y=30 with width 160 and height 1, and the
                // content sits at Y=31 with height 30 at full width.
                int headerHeight = 30;
                int separatorHeight = 1;
                int margins = 20;

                PaintHeader(destination, webContentElement, new Base.Drawing.RectangleD(rect.X, rect.Top, rect.Width, headerHeight), text);
                PaintSeparator(destination, webContentElement, new Base.Drawing.RectangleD(rect.X + margins, rect.Top + headerHeight, rect.Width - margins * 2, separatorHeight));
                PaintWebContent(destination, webContentElement, new Base.Drawing.RectangleD(rect.X, rect.Top + headerHeight + separatorHeight, rect.Width, headerHeight), contentText, true);
            }
            else
            {
                // The component is named after the element with "_Content" appended and is bound
                // to the destination's page before it is added.
                var content = new DorlaRelContent(rect)
                {
                    Name = element.Name + "_Content",
                    EmbedCode = webContentElement.EmbedCode,
                    URL = webContentElement.URL,
                    Page = destination.Page
                };

                destination.Components.Add(content);
            }
        }

        /// <summary>
        /// Adds a transparent-background text component holding headerText in bold 8pt Arial. The
        /// 20-unit left margin lines the label up with the inset separator.
        /// </summary>
        private void PaintHeader(StiPanel destination, DorlaRelContentElement element, RectangleD rect, string headerText)
        {
            var darkerColor = StiDashboardStyleHelper.GetForeColor(element);

            var components = destination.Components;
            var textItem = new StiText(rect)
            {
                Name = element.Name + "_WebContentHeader",
                Brush = new StiSolidBrush(Color.Transparent),
                Text = headerText,
                Font = new Font("Arial", 8, System.Drawing.FontStyle.Bold),
                TextBrush = new StiSolidBrush(darkerColor),
                Margins = new StiMargins(20, 0, 0, 0),
                HorAlignment = StiTextHorAlignment.Left,
                VertAlignment = StiVertAlignment.Center
            };

            components.Add(textItem);
        }

        /// <summary>
        /// Adds a horizontal line in the element's fore colour across the given rect. Render passes
        /// a rect that is inset by the margin on both sides.
        /// </summary>
        private void PaintSeparator(StiPanel destination, DorlaRelContentElement element, RectangleD rect)
        {
            var darkerColor = StiDashboardStyleHelper.GetForeColor(element);

            var separator = new StiHorizontalLinePrimitive(rect)
            {
                Name = element.Name + "_WebContentSep",
                Color = darkerColor
            };

            destination.Components.Add(separator);
        }

        /// <summary>
        /// When designMode is true, the text gets the same 20-unit left indent as the header, is
        /// centred vertically and has HTML tags turned off, so the URL or embed code appears as
        /// literal text. When it is false, the text has no indent, is aligned to the top and may
        /// contain HTML tags.
        /// </summary>
        private void PaintWebContent(StiPanel destination, DorlaRelContentElement element, RectangleD rect, string contentText, bool designMode = false)
        {
            var darkerColor = StiDashboardStyleHelper.GetForeColor(element);

            var components = destination.Components;
            var textItem = new StiText(rect)
            {
                Name = element.Name + "_WebContentContent",
                Brush = new StiSolidBrush(Color.Transparent),
                Text = contentText,
                Font = new Font("Arial", 8, System.Drawing.FontStyle.Bold),
                TextBrush = new StiSolidBrush(darkerColor),
                Margins = new StiMargins(designMode ? 20 : 0, 0, 0, 0),
                HorAlignment = StiTextHorAlignment.Left,
                VertAlignment = designMode ? StiVertAlignment.Center : StiVertAlignment.Top,
                AllowHtmlTags = !designMode
            };

            components.Add(textItem);
        }
        #endregion
    }
}
