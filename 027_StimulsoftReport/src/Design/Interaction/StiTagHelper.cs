/*
 * Holds the fixed set of tags that the interaction designer offers. GetTagDefinitions returns each
 * tag's menu markup, insertion text and flags. GetCategory, GetDescription and GetImage map a tag
 * name to a group label, a help text and an icon. All three lookups lowercase the name first, so
 * mixed-case names from the list such as "docLang" or "DBF" hit their lowercase cases. An unknown
 * name yields an empty string or null. The lookups cover "mode", which has no definition in the
 * list, and GetCategory alone covers "datatype".
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design.Interaction
{
    /// <summary>
    /// One menu entry. MenuText carries &lt;b&gt; and &lt;font&gt; markup for display, while
    /// InsertText is plain text. Name, once lowercased, matches the case labels of the StiTagHelper
    /// lookups.
    /// </summary>
    internal class StiTagDefinition
    {
        public string Name { get; set; }
        public string MenuText { get; set; }
        public string InsertText { get; set; }
        /// <summary>
        /// Stored as given. The list pairs it with InsertText: 0 for plain names, 1 for type="" or
        /// DBF:"", 2 for int: : and 4 for Column:"" "".
        /// </summary>
        public int CaretOffsetFromEnd { get; set; }
        public bool BeginGroup { get; set; }
        /// <summary>
        /// Set only for the five accessibility entries: type, t, alt, lang and docLang.
        /// </summary>
        public bool IsWCAG { get; set; }

        /// <summary>
        /// Uses the name as both menu text and insert text, with offset 0, no group start and no
        /// WCAG flag. For example, "ExcelText" is shown and inserted as ExcelText.
        /// </summary>
        public StiTagDefinition(string name) : this(name, name, name, 0, false, false)
        {
        }

        /// <summary>
        /// Same as the one-argument form, but lets a plain entry start a group, as RtfParagraph and
        /// #PageNumber# do.
        /// </summary>
        public StiTagDefinition(string name, bool beginGroup) : this(name, name, name, 0, beginGroup, false)
        {
        }

        public StiTagDefinition(string name, string menuText, string insertText, int caretOffsetFromEnd, bool beginGroup, bool isWCAG)
        {
            Name = name;
            MenuText = menuText;
            InsertText = insertText;
            CaretOffsetFromEnd = caretOffsetFromEnd;
            BeginGroup = beginGroup;
            IsWCAG = isWCAG;
        }
    }

    internal class StiTagHelper
    {
        /// <summary>
        /// Groups tags under a label for display. Most labels come from localization, but "PDF",
        /// "Excel / Word / RTF" and the "PDF UA" prefix are fixed text.
        /// </summary>
        internal static string GetCategory(string tagName)
        {
            switch (tagName.ToLower())
            {
                case "type":
                case "mode":
                case "lang":
                case "t":
                case "alt":
                case "doclang":
                    // Appends the localized accessibility-icons enum name in parentheses after the
                    // fixed "PDF UA" prefix.
                    return "PDF UA" + " (" + Base.Localization.Loc.GetEnum("StiFontIconGroupAccessibilityIcons") + ")";

                case "pdfunsignedsignaturefield":
                case "pdfdigitalsignature":
                    return "PDF";

                case "duplicatecontentonbreak":
                    return Base.Localization.Loc.Get("PropertyCategory", "EngineCategory");

                case "excelfreezepanes":
                case "exceltext":
                case "rtfparagraph":
                case "rtfnewpage":
                // The three hash-wrapped page tags fall under this shared label, although GetImage
                // gives them the Word icon.
                case "#pagenumber#":
                case "#totalpagecount#":
                case "#pageref#":
                    return "Excel / Word / RTF";

                case "column":
                case "dbf":
                case "csv":
                case "xml":
                case "default":
                case "int":
                case "long":
                case "float":
                case "double":
                case "string":
                case "date":
                case "datatype":
                    return Base.Localization.Loc.Get("Export", "DataExport");
            }
            // Names outside every case, including an empty string, get no category.
            return string.Empty;
        }

        /// <summary>
        /// Returns fixed English help text for each known tag and an empty string otherwise.
        /// </summary>
        internal static string GetDescription(string tagName)
        {
            switch (tagName.ToLower())
            {
                case "type":
                    return "Specifies the type of accessibility tag (e.g., part, artifact).";

                case "mode":
                    return "Defines tag mode: open - opening tag, close - closing tag, alone - standalone tag.";

                case "t":
                    return "Sets the title text for accessibility.";

                case "alt":
                    return "Provides alternative text description.";

                case "lang":
                    return "Specifies the element language (e.g., en, ru)";

                case "doclang":
                    return "Specifies the document language (e.g., en, ru)";

                case "pdfunsignedsignaturefield":
                    return "Reserved space for subsequent digital signature in PDF.";

                case "pdfdigitalsignature":
                    return "Place for current digital signature.";

                case "duplicatecontentonbreak":
                    return "During Text Break operation, content remains in both parts.";

                case "excelfreezepanes":
                    return "Freezes panes in Excel.";

                case "exceltext":
                    return "Forces text format in Excel cell.";

                case "rtfparagraph":
                    return "Insert component content at document break.";

                case "rtfnewpage":
                    return "Insert page break before component.";

                case "#pagenumber#":
                    return "Tag property content with Word's Page-Number is written to component Text property.";

                case "#totalpagecount#":
                    return "Tag property content with Word's Total-Page-Count is written to component Text property.";

                case "#pageref#":
                    return "Tag property content with Word's Page-Ref and bookmark name is written to component Text property.";

                // All six type names share one text. The order
                // DataType:FieldLength:DecimalPartLength matches their insert text "int: :", which
                // has two colons.
                case "int":
                case "long":
                case "float":
                case "double":
                case "string":
                case "date":
                    return "Sets column type, size and number of decimal places: DataType:FieldLength:DecimalPartLength";

                case "column":
                    return "Indicates that additional field is added to exported data.\n" +
                           "The \"FieldName\" element indicated the name of a new field.\n" +
                           "The \"DataString\" element indicates the content of a new field and \n" +
                           "can be an expression.\n\n" +
                           "For example:\r\n\r\n" +
                           "Column: \"SortField\" \"{Products.Categories.CategoryName}\"";

                // The four export targets share one template that differs only in its final
                // example line.
                case "dbf":
                    return GetFieldTypeDescription("DBF");

                case "csv":
                    return GetFieldTypeDescription("CSV");

                case "xml":
                    return GetFieldTypeDescription("XML");

                case "default":
                    return GetFieldTypeDescription("default");
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the shared export field-name help text and appends an example line for the given
        /// type.
        /// </summary>
        private static string GetFieldTypeDescription(string type)
        {
            string desc =
                "Indicates for which export the field name is set.\n" +
                "The \"FieldName\" element indicates the field name in the file.\n" +
                "The own name can be specified to each type of export.\n" +
                "If the name for each export is not specified then the name for the \u201cdefault\u201d type is taken. For example: \n\n";

            // "DBF" ends the text with DBF : "Field name", with a space before the colon.
            // "default" ends it with default: "Default field name".
            desc += type != "default" ? type + " : \"Field name\"" : "default: \"Default field name\"";

            return desc;
        }

        /// <summary>
        /// Returns a Normal-size icon for a tag, or null for any unmatched name, "datatype"
        /// included.
        /// </summary>
        internal static Image GetImage(string tagName)
        {
            switch (tagName.ToLower())
            {
                // The accessibility tags and both PDF signature tags share the PDF icon.
                case "type":
                case "mode":
                case "lang":
                case "t":
                case "alt":
                case "doclang":
                case "pdfunsignedsignaturefield":
                case "pdfdigitalsignature":
                    return StiReportImages.Dictionary.ResourcePdf(StiImageSize.Normal, true);

                case "duplicatecontentonbreak":
                    return StiReportDesignImages.Actions.Duplicate(StiImageSize.Normal, true);

                case "excelfreezepanes":
                case "exceltext":
                    return StiReportImages.Dictionary.ResourceExcel(StiImageSize.Normal, true);

                case "rtfparagraph":
                case "rtfnewpage":
                    return StiReportImages.Dictionary.ResourceRtf(StiImageSize.Normal, true);

                case "#pagenumber#":
                case "#totalpagecount#":
                case "#pageref#":
                    return StiReportImages.Dictionary.ResourceWord(StiImageSize.Normal, true);

                // Column, default and the six type names share the generic data icon; DBF, CSV and
                // XML each get their own.
                case "column":
                case "default":
                case "int":
                case "long":
                case "float":
                case "double":
                case "string":
                case "date":
                    return StiReportImages.Dictionary.ResourceData(StiImageSize.Normal, true);

                case "dbf":
                    return StiReportImages.Dictionary.ResourceDbf(StiImageSize.Normal, true);

                case "csv":
                    return StiReportImages.Dictionary.ResourceCsv(StiImageSize.Normal, true);

                case "xml":
                    return StiReportImages.Dictionary.ResourceXml(StiImageSize.Normal, true);
            }
            return null;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        internal static List<StiTagDefinition> GetTagDefinitions()
        {
            // The entries are listed in a fixed sequence: accessibility, PDF, engine, Excel, RTF,
            // Word page tags, export column, field names, then data types. BeginGroup is true only
            // for RtfParagraph, #PageNumber#, DBF and int. The #PageRef# menu text shows a
            // bookmark_name slot, while its insert text is "#PageRef #" with offset 1.
            return new List<StiTagDefinition>
            {
                new StiTagDefinition("type", "<b>type</b> <font color=\"Gray\">=\"part|sect|div|figure|p|h1|table|l\"</font>", "type=\"\"", 1, false, true),
                new StiTagDefinition("t", "<b>t</b> <font color=\"Gray\">=\"title_text\"</font>", "t=\"\"", 1, false, true),
                new StiTagDefinition("alt", "<b>alt</b> <font color=\"Gray\">=\"alternate_text\"</font>", "alt=\"\"", 1, false, true),
                new StiTagDefinition("lang", "<b>lang</b> <font color=\"Gray\">=\"en\"</font>", "lang=\"en\"", 1, false, true),
                new StiTagDefinition("docLang", "<b>docLang</b> <font color=\"Gray\">=\"en\"</font>", "docLang=\"en\"", 1, false, true),
                new StiTagDefinition("PdfUnsignedSignatureField"),
                new StiTagDefinition("PdfDigitalSignature"),

                new StiTagDefinition("DuplicateContentOnBreak"),

                new StiTagDefinition("ExcelFreezePanes"),
                new StiTagDefinition("ExcelText"),

                new StiTagDefinition("RtfParagraph", true),
                new StiTagDefinition("RtfNewPage"),

                new StiTagDefinition("#PageNumber#", true),
                new StiTagDefinition("#TotalPageCount#"),
                new StiTagDefinition("#PageRef#", "<b>#PageRef</b> <font color=\"Gray\">bookmark_name</font>#", "#PageRef #", 1, false, false),

                new StiTagDefinition("Column", "<b>Column</b> <font color=\"Gray\">:\"FieldName\" \"DataString\"</font>", "Column:\"\" \"\"", 4, false, false),

                new StiTagDefinition("DBF", "<b>DBF</b> <font color=\"Gray\">:\"FieldName\"</font>", "DBF:\"\"", 1, true, false),
                new StiTagDefinition("CSV", "<b>CSV</b> <font color=\"Gray\">:\"FieldName\"</font>", "CSV:\"\"", 1, false, false),
                new StiTagDefinition("XML", "<b>XML</b> <font color=\"Gray\">:\"FieldName\"</font>", "XML:\"\"", 1, false, false),
                new StiTagDefinition("default", "<b>default</b> <font color=\"Gray\">:\"FieldName\"</font>", "default:\"\"", 1, false, false),

                new StiTagDefinition("int", "<b>Int</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "int: :", 2, true, false),
                new StiTagDefinition("long", "<b>Long</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "long: :", 2, false, false),
                new StiTagDefinition("float", "<b>Float</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "float: :", 2, false, false),
                new StiTagDefinition("double", "<b>Double</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "double: :", 2, false, false),
                new StiTagDefinition("string", "<b>String</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "string: :", 2, false, false),
                new StiTagDefinition("date", "<b>Date</b> <font color=\"Gray\">[:FieldLength[:DecimalPartLength]]</font>", "date: :", 2, false, false)
            };
        }
    }
}
