#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// What the exports read from the rendered pages: the components in the order they are painted,
    /// their places in hundredths of an inch and the texts they show.
    /// </summary>
    internal static class StiExportHelper
    {
        #region Methods
        /// <summary>
        /// Returns the components of the container and of its containers, each container before
        /// the components it holds (the order of painting).
        /// </summary>
        public static List<StiComponent> GetComponents(StiContainer container)
        {
            var list = new List<StiComponent>();
            AddComponents(container, list);
            return list;
        }

        private static void AddComponents(StiContainer container, List<StiComponent> list)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (!comp.Enabled) continue;

                list.Add(comp);
                if (comp is StiContainer cont)
                    AddComponents(cont, list);
            }
        }

        /// <summary>
        /// Returns the rectangle of the component relative to the area inside the margins of its
        /// page, in hundredths of an inch.
        /// </summary>
        public static RectangleD GetRect(StiComponent comp)
        {
            return comp.GetPaintRectangle(false, true);
        }

        /// <summary>
        /// Returns the margins of the page in hundredths of an inch.
        /// </summary>
        public static StiMargins GetMargins(StiPage page)
        {
            var unit = page.Unit;
            return new StiMargins(unit.ConvertToHInches(page.Margins.Left), unit.ConvertToHInches(page.Margins.Right),
                unit.ConvertToHInches(page.Margins.Top), unit.ConvertToHInches(page.Margins.Bottom));
        }

        /// <summary>
        /// Returns the size of the area inside the margins of the page in hundredths of an inch.
        /// </summary>
        public static SizeD GetContentSize(StiPage page)
        {
            var unit = page.Unit;
            return new SizeD(unit.ConvertToHInches(page.Width), unit.ConvertToHInches(page.Height));
        }

        /// <summary>
        /// Returns the text that the component shows as plain text: the value of a text without its
        /// HTML tags, the text of a rich text without its RTF, the mark of a check box; null for a
        /// component that shows no text.
        /// </summary>
        public static string GetText(StiComponent comp)
        {
            switch (comp)
            {
                case StiRichText richText:
                    var rtf = richText.GetTextValue();
                    if (string.IsNullOrEmpty(rtf)) return string.Empty;
                    if (!rtf.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal)) return rtf;
                    return StiTextRenderer.GetPlainTextFromHtmlTags(RtfPipe.Rtf.ToHtml(rtf)).Trim('\r', '\n');

                case StiText text:
                    var value = text.GetTextValue() ?? string.Empty;
                    return text.AllowHtmlTags ? StiTextRenderer.GetPlainTextFromHtmlTags(value) : value;

                case StiSimpleText simpleText:
                    return simpleText.GetTextValue() ?? string.Empty;

                case StiMarkdown markdown:
                    return markdown.GetMarkdownText();

                case StiCheckBox checkBox:
                    if (checkBox.IsChecked()) return StiOptions.Export.Text.CheckBoxTextForTrue;
                    if (checkBox.IsUnchecked()) return StiOptions.Export.Text.CheckBoxTextForFalse;
                    return string.Empty;
            }
            return null;
        }

        /// <summary>
        /// Returns the border of the component, null when it has none.
        /// </summary>
        public static StiBorder GetBorder(StiComponent comp)
        {
            return comp is IStiBorder border ? border.Border : null;
        }

        /// <summary>
        /// Returns the color that the brush of the component fills with; transparent when it has no
        /// brush.
        /// </summary>
        public static Color GetBackColor(StiComponent comp)
        {
            if (comp is IStiBrush brush && brush.Brush != null)
                return StiBrush.ToColor(brush.Brush);

            if (comp is IStiBackColor backColor)
                return backColor.BackColor;

            return Color.Transparent;
        }
        #endregion
    }
}
