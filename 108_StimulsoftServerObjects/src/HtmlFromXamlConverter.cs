using System.Net;
using System.Text;
using System.Xml;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Turns the XAML of a flow document (as a rich text box saves it) into HTML: sections, paragraphs, runs, lists,
    /// tables, line breaks and links become their HTML elements, and the font, colour and alignment of each element
    /// its inline style.
    /// </summary>
    internal static class HtmlFromXamlConverter
    {
        #region Methods
        internal static string ConvertXamlToHtml(string xamlString, bool asFullDocument)
        {
            var document = new XmlDocument();
            document.LoadXml(xamlString);

            var html = new StringBuilder();
            if (asFullDocument) html.Append("<html><body>");
            WriteElement(document.DocumentElement, html);
            if (asFullDocument) html.Append("</body></html>");

            return html.ToString();
        }

        private static void WriteElement(XmlElement element, StringBuilder html)
        {
            var tag = GetTag(element.LocalName);
            if (tag == "br")
            {
                html.Append("<br />");
                return;
            }

            if (tag != null)
            {
                html.Append('<').Append(tag);
                if (tag == "a" && element.HasAttribute("NavigateUri"))
                    html.Append(" href=\"").Append(WebUtility.HtmlEncode(element.GetAttribute("NavigateUri"))).Append('"');

                var style = GetStyle(element);
                if (style.Length > 0)
                    html.Append(" style=\"").Append(WebUtility.HtmlEncode(style)).Append('"');
                html.Append('>');
            }

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement child)
                {
                    if (!child.LocalName.Contains("."))
                        WriteElement(child, html);
                }
                else if (node is XmlText || node is XmlWhitespace || node is XmlSignificantWhitespace)
                    html.Append(WebUtility.HtmlEncode(node.Value));
            }

            if (element.LocalName == "Run" && element.HasAttribute("Text"))
                html.Append(WebUtility.HtmlEncode(element.GetAttribute("Text")));

            if (tag != null)
                html.Append("</").Append(tag).Append('>');
        }

        private static string GetTag(string name)
        {
            switch (name)
            {
                case "FlowDocument":
                case "Section":
                case "BlockUIContainer": return "div";
                case "Paragraph": return "p";
                case "Run":
                case "Span":
                case "InlineUIContainer": return "span";
                case "Bold": return "b";
                case "Italic": return "i";
                case "Underline": return "u";
                case "Hyperlink": return "a";
                case "LineBreak": return "br";
                case "List": return "ul";
                case "ListItem": return "li";
                case "Table": return "table";
                case "TableRowGroup": return "tbody";
                case "TableRow": return "tr";
                case "TableCell": return "td";
                default: return null;
            }
        }

        private static string GetStyle(XmlElement element)
        {
            var style = new StringBuilder();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                var value = attribute.Value;
                switch (attribute.LocalName)
                {
                    case "FontFamily": style.Append("font-family:").Append(value).Append(';'); break;
                    case "FontSize": style.Append("font-size:").Append(value).Append("px;"); break;
                    case "FontWeight": style.Append("font-weight:").Append(value.ToLowerInvariant()).Append(';'); break;
                    case "FontStyle": style.Append("font-style:").Append(value.ToLowerInvariant()).Append(';'); break;
                    case "Foreground": style.Append("color:").Append(GetColor(value)).Append(';'); break;
                    case "Background": style.Append("background-color:").Append(GetColor(value)).Append(';'); break;
                    case "TextAlignment": style.Append("text-align:").Append(value.ToLowerInvariant()).Append(';'); break;
                    case "TextDecorations": if (value.Contains("Underline")) style.Append("text-decoration:underline;"); break;
                    case "Margin": style.Append("margin:").Append(GetThickness(value)).Append(';'); break;
                    case "Padding": style.Append("padding:").Append(GetThickness(value)).Append(';'); break;
                }
            }
            return style.ToString();
        }

        /// <summary>
        /// XAML colours are #AARRGGBB or #RRGGBB (or a name): HTML takes #RRGGBB or the name.
        /// </summary>
        private static string GetColor(string value)
        {
            return value.StartsWith("#") && value.Length == 9 ? "#" + value.Substring(3) : value;
        }

        /// <summary>
        /// XAML thickness is left,top,right,bottom (or one or two values): HTML takes top right bottom left.
        /// </summary>
        private static string GetThickness(string value)
        {
            var parts = value.Split(',');
            if (parts.Length == 4) return $"{parts[1].Trim()}px {parts[2].Trim()}px {parts[3].Trim()}px {parts[0].Trim()}px";
            if (parts.Length == 2) return $"{parts[1].Trim()}px {parts[0].Trim()}px";
            return $"{parts[0].Trim()}px";
        }
        #endregion
    }
}
