/*
 * Stores a form object's properties as child elements of one XElement, whose own name is the
 * object's type id. Saving creates that root element from StiTypeIdResolver and lets the object
 * write itself through the Write methods. Loading wraps a parsed or nested element and reads
 * properties back by child name; it throws XmlException when an element is missing or its text
 * will not parse. Nested form objects become nested elements, so reading one yields another
 * StiXmlSerializedObject. The class also extracts the form stored inside a report's XML, where the
 * form is held as a JSON string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SD=System.Drawing;
using System.Globalization;
using System;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Exceptions;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Serialization;

public sealed class StiXmlSerializedObject : StiSerializedObjectBase
{
    private const string FontFamilyNodeName = "Family";
    private const string FontSizeNodeName = "Size";
    private const string FontStyleNodeName = "Style";
    private const string ValueNodeName = "value";
    private const string ReportPagesNodeName = "Pages";
    private const string ReportPageContentNodeName = "Content";

    /// <summary>
    /// A fixed en-US culture with user overrides turned off, so report dates are written and read
    /// in the same pattern whatever the machine's regional settings are.
    /// </summary>
    private static readonly CultureInfo ReportDateTimeSerializationCulture = new CultureInfo("en-US", false);

    private readonly XElement xElement;

    public XElement XElement => xElement;

    /// <summary>
    /// Yields the local name of each child element in document order, so a property written twice
    /// appears twice.
    /// </summary>
    public override IEnumerable<string> PropertyNames => xElement.Elements().Select((xElement) => { return xElement.Name.LocalName; });

    internal StiXmlSerializedObject(XElement xElement)
    {
        this.xElement = xElement;
    }

    public StiXmlSerializedObject(string xmlString)
    {
        xElement = XElement.Parse(xmlString);
    }

    /// <summary>
    /// The root element is named before SaveToSerializedObject runs, because the Write methods add
    /// children to it and WriteTypeId relies on the name already being there.
    /// </summary>
    public StiXmlSerializedObject(IStiSerializable serializableObject)
    {
        var senderTypeId = StiTypeIdResolver.GetIdFromType(serializableObject.GetType());
        xElement = new XElement(senderTypeId);

        serializableObject.SaveToSerializedObject(this);
    }

    /// <summary>
    /// Takes the first child with this name. A missing child fails with the whole element's XML in
    /// the message, so the message shows the surrounding node.
    /// </summary>
    private XElement Element(string propertyName)
    {
        return xElement.Element(propertyName) ??
            throw new XmlException($"Cannot deserialize property \"{propertyName}\": element not found in XML object:{Environment.NewLine}{xElement}");
    }

    private static decimal ReadChildNumber(XElement xElement, string childName, string parentDescription)
    {
        string childValue = xElement.Element(childName)?.Value;

        // A missing child and an empty or whitespace-only child are treated alike, so <Left/>
        // fails here rather than during parsing.
        if (string.IsNullOrWhiteSpace(childValue))
        {
            throw new XmlException($"Cannot read {parentDescription} from XML: {childName} cannot be read from {xElement}");
        }

        // Parsing uses the invariant culture, matching how the value was written, so it reads
        // the same whatever machine loads it.
        if (!decimal.TryParse(childValue, NumberStyles.Number, CultureInfo.InvariantCulture, out var childNumber))
        {
            throw new XmlException($"Cannot read {parentDescription} from XML: {childName} cannot be parsed from {childValue}");
        }

        return childNumber;
    }

    private static XmlException ParseError<TTarget>(string propertyName, string propertyValueString)
    {
        return new XmlException($"Cannot read property \"{propertyName}\" of type \"{typeof(TTarget).Name}\" from XML value string:{Environment.NewLine}{propertyValueString}");
    }

    public override void WriteTypeId(string typeIdPropertyName, string typeId)
    {
        // no need to do anything: type id is already known in constructor
    }

    public override void DeleteTypeId(string typeIdPropertyName)
    {
        // no need to do anything: type id does not exist
    }

    public override string ReadTypeId(string typeIdPropertyName)
    {
        // The root element's name is the type id, so the property name argument is not needed.
        return xElement.Name.LocalName;
    }

    public override void WriteBool(string propertyName, bool value)
    {
        // XElement formats bool, float and decimal content with XmlConvert, which writes
        // true/false and culture-invariant numbers such as 12.5. The matching Read methods parse
        // these back.
        xElement.Add(new XElement(propertyName, value));
    }

    public override bool ReadAsBool(string propertyName)
    {
        var valueString = Element(propertyName).Value;

        // bool.TryParse ignores case and surrounding whitespace, so both True and true read as
        // true.
        if (bool.TryParse(valueString, out var result))
        {
            return result;
        }
        throw ParseError<bool>(propertyName, valueString);
    }

    public override void WriteInt(string propertyName, int value)
    {
        xElement.Add(new XElement(propertyName, value));
    }

    public override int ReadAsInt(string propertyName)
    {
        var valueString = Element(propertyName).Value;

        if (int.TryParse(valueString, out var result))
        {
            return result;
        }
        throw ParseError<int>(propertyName, valueString);
    }

    public override void WriteFloat(string propertyName, float value)
    {
        xElement.Add(new XElement(propertyName, value));
    }

    public override float ReadAsFloat(string propertyName)
    {
        var valueString = Element(propertyName).Value;

        // The invariant culture matches what XmlConvert wrote. Under a culture that uses a comma
        // as the decimal separator, 12.5 would otherwise not read back as 12.5.
        if (float.TryParse(valueString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var result))
        {
            return result;
        }
        throw ParseError<float>(propertyName, valueString);
    }

    public override void WriteDecimal(string propertyName, decimal value)
    {
        xElement.Add(new XElement(propertyName, value));
    }

    public override decimal ReadAsDecimal(string propertyName)
    {
        var valueString = Element(propertyName).Value;

        if (decimal.TryParse(valueString, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
        {
            return result;
        }
        throw ParseError<decimal>(propertyName, valueString);
    }

    public override void WriteListOfNullableDecimals(string propertyName, IEnumerable<decimal?> value)
    {
        XElement valuesXElement = new(propertyName);

        foreach (var localValue in value)
        {
            // A null entry gives an empty <value/> element, so the list keeps its length and each
            // null keeps its position.
            valuesXElement.Add(new XElement(ValueNodeName, localValue));
        }

        xElement.Add(valuesXElement);
    }

    /// <summary>
    /// An expression is written as the element of its nodes (the expression converter's) inside the property's element.
    /// </summary>
    public override void WriteExpression(string propertyName, Stimulsoft.Form.Expressions.StiExpression value)
    {
        xElement.Add(new XElement(propertyName, new StiXmlExpressionConverter().Visit(value)));
    }

    public override Stimulsoft.Form.Expressions.StiExpression ReadAsExpression(string propertyName)
    {
        // The property element must hold the converter's output as its first child element; an
        // empty property element makes First throw.
        return new StiXmlExpressionConverter().ReverseVisit(Element(propertyName).Elements().First());
    }

    public override void WritePadding(string propertyName, StiPadding value)
    {
        XElement paddingXElement = new(propertyName,
            new XElement("Left", value.Left),
            new XElement("Top", value.Top),
            new XElement("Right", value.Right),
            new XElement("Bottom", value.Bottom)
        );

        xElement.Add(paddingXElement);
    }

    public override StiPadding ReadAsPadding(string propertyName)
    {
        XElement propertyXElement = Element(propertyName);

        // Each side must be present and numeric, and the error message names Padding and the
        // failing child.
        var paddingLeft = ReadChildNumber(propertyXElement, "Left", "Padding");
        var paddingTop = ReadChildNumber(propertyXElement, "Top", "Padding");
        var paddingRight = ReadChildNumber(propertyXElement, "Right", "Padding");
        var paddingBottom = ReadChildNumber(propertyXElement, "Bottom", "Padding");

        return new(paddingLeft, paddingTop, paddingRight, paddingBottom);
    }

    public override void WritePaperKind(string propertyName, StiPagePaperKind value)
    {
        XElement paperKindXElement = new(propertyName,
            new XElement("Kind", value.Kind.ToString())
        );

        // Width and Height are written only for a custom paper kind. Standard kinds are rebuilt
        // from the kind alone, which is why ReadAsPaperKind checks Kind first.
        if (value.Kind == SD.Printing.PaperKind.Custom)
        {
            paperKindXElement.Add(
                new XElement("Width", value.Width),
                new XElement("Height", value.Height)
            );
        }

        xElement.Add(paperKindXElement);
    }

    public override StiPagePaperKind ReadAsPaperKind(string propertyName)
    {
        XElement propertyXElement = Element(propertyName);

        var paperKindString = propertyXElement.Element("Kind")?.Value;
        // Kind is stored as the enum member's name, as produced by ToString when writing.
        var paperKind = StiEnum.Parse<SD.Printing.PaperKind>(paperKindString);

        if (paperKind != SD.Printing.PaperKind.Custom)
        {
            return StiPagePaperKind.FromStandardPaperKind(paperKind);
        }

        // Only reached for Custom, where both dimensions are required.
        var paperWidth = ReadChildNumber(propertyXElement, "Width", "PaperKind");
        var paperHeight = ReadChildNumber(propertyXElement, "Height", "PaperKind");

        return StiPagePaperKind.FromSize(paperWidth, paperHeight);
    }

    public override void WriteString(string propertyName, string value)
    {
        xElement.Add(new XElement(propertyName, value));
    }

    public override string ReadAsString(string propertyName)
    {
        return Element(propertyName).Value;
    }

    public override void WriteListOfStrings(string propertyName, IEnumerable<string> value)
    {
        XElement stringValuesXElement = new(propertyName);

        foreach (var localValue in value)
        {
            stringValuesXElement.Add(new XElement(ValueNodeName, localValue));
        }

        xElement.Add(stringValuesXElement);
    }

    public override IEnumerable<string> ReadAsListOfStrings(string propertyName)
    {
        return Element(propertyName).Elements().Select((xElement) => { return xElement.Value; });
    }

    public override void WriteByteArray(string propertyName, byte[] value)
    {
        // A null array produces an empty element, and ReadAsByteArray turns that empty text back
        // into null. Null therefore survives a round trip, but an empty array also reads back as
        // null.
        xElement.Add(new XElement(propertyName, value == null ? null : Convert.ToBase64String(value)));
    }

    public override byte[] ReadAsByteArray(string propertyName)
    {
        var base64String = Element(propertyName).Value;

        if (string.IsNullOrEmpty(base64String))
            return null;

        return Convert.FromBase64String(ReadAsString(propertyName));
    }

    public override void WriteDateTimeNullable(string propertyName, DateTime? value)
    {
        // XmlConvert writes a non-null date in round-trip ISO 8601 form. Null writes an empty
        // element, which the reader returns as null.
        xElement.Add(new XElement(propertyName, value));
    }

    public override DateTime? ReadAsDateTimeNullable(string propertyName)
    {
        var dateTimeString = Element(propertyName).Value;

        if (string.IsNullOrEmpty(dateTimeString))
            return null;

        if (DateTime.TryParse(dateTimeString, out var dateTime))
        {
            return dateTime;
        }
        else
        {
            throw ParseError<DateTime>(propertyName, dateTimeString);
        }
    }

    public override void WriteFont(string propertyName, SD.Font value)
    {
        // Style names such as "Bold, Italic" are stored as "Bold,Italic", and Enum.TryParse
        // accepts comma-separated flag names when reading.
        XElement fontXElement = new(propertyName,
            new XElement(FontFamilyNodeName, value.FontFamily.Name),
            new XElement(FontSizeNodeName, value.SizeInPoints),
            new XElement(FontStyleNodeName, value.Style.ToString().Replace(" ", ""))
        );

        xElement.Add(fontXElement);
    }

    public override SD.Font ReadAsFont(string propertyName)
    {
        XElement fontXElement = Element(propertyName);

        var fontFamilyName = fontXElement.Element(FontFamilyNodeName)?.Value;
        var fontSizeString = fontXElement.Element(FontSizeNodeName)?.Value;
        var fontStyleString = fontXElement.Element(FontStyleNodeName)?.Value;

        if (string.IsNullOrWhiteSpace(fontFamilyName))
        {
            throw new XmlException($"Cannot read Font from XML: FontFamily cannot be read from {fontXElement}");
        }

        if (string.IsNullOrWhiteSpace(fontSizeString))
        {
            throw new XmlException($"Cannot read Font from XML: FontSize cannot be read from {fontXElement}");
        }

        if (string.IsNullOrWhiteSpace(fontStyleString))
        {
            throw new XmlException($"Cannot read Font from XML: FontStyle cannot be read from {fontXElement}");
        }

        // Size is stored in points and restored with GraphicsUnit.Point. A font created in another
        // unit comes back with the same point size, but in points.
        if (!float.TryParse(fontSizeString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var fontSize))
            throw new XmlException("Cannot read Font from XML: FontSize cannot be parsed from " + fontSizeString);

        if (!Enum.TryParse(fontStyleString, out SD.FontStyle fontStyle))
            throw new XmlException("Cannot read Font from XML: FontStyle cannot be parsed from " + fontStyleString);

        // The family is looked up by name through StiFontCollection rather than constructed
        // directly; the requested style is applied when the Font is built.
        var fontFamily = Stimulsoft.Base.StiFontCollection.GetFontFamily(fontFamilyName, SD.FontStyle.Regular, false);
        return new SD.Font(fontFamily, fontSize, fontStyle, SD.GraphicsUnit.Point);
    }

    public override void WriteFormObject<T>(string propertyName, T value)
    {
        var serializedValue = new StiXmlSerializedObject(value);
        // Only the children of the nested object's root are copied, under an element named after
        // the property, so no type id is stored for the nested object. ReadAsSpecificFormObject
        // supplies the type through TSpecific instead.
        xElement.Add(new XElement(propertyName, serializedValue.XElement.Elements()));
    }

    public override TSpecific ReadAsSpecificFormObject<TSpecific>(string propertyName)
    {
        var serializedValue = ReadAsSerializedObject(propertyName);
        return StiFormObject.LoadAsSpecific<TSpecific>(serializedValue);
    }

    public override void WriteListOfStiFormObjects(string propertyName, IEnumerable<StiFormObject> value)
    {
        XElement listXElement = new(propertyName);

        foreach (var localValue in value)
        {
            var serializableValue = new StiXmlSerializedObject(localValue);

            // Unlike WriteFormObject, each item keeps its own root element named by its type id. A
            // list may therefore mix types, and each item's element name still holds its type id.
            listXElement.Add(serializableValue.XElement);
        }

        xElement.Add(listXElement);
    }

    public override IEnumerable<TBase> ReadAsListOfBaseFormObjects<TBase>(string propertyName)
    {
        // The property element is looked up at once, but Select is deferred. Items are loaded only
        // during enumeration, and every enumeration loads fresh objects.
        return Element(propertyName).Elements().Select((xElement) => { return StiFormObject.LoadAsBase<TBase>(new StiXmlSerializedObject(xElement)); });
    }

    public override IEnumerable<TSpecific> ReadAsListOfSpecificFormObjects<TSpecific>(string propertyName)
    {
        return Element(propertyName).Elements().Select((xElement) => { return StiFormObject.LoadAsSpecific<TSpecific>(new StiXmlSerializedObject(xElement)); });
    }

    public override IStiSerializedObject ReadAsSerializedObject(string propertyName)
    {
        return new StiXmlSerializedObject(Element(propertyName));
    }

    public override void WriteReportDateTime(string propertyName, DateTime value)
    {
        // ToString with a culture uses its general date-time pattern (short date plus long time),
        // and ReadAsReportDateTime parses with the same culture.
        var dateTimeString = value.ToString(ReportDateTimeSerializationCulture);
        WriteString(propertyName, dateTimeString);
    }

    public override DateTime ReadAsReportDateTime(string propertyName)
    {
        var dateTimeString = ReadAsString(propertyName);

        // A blank value reads as the current local time, while text that will not parse reads as
        // today's date at midnight. Neither case throws.
        if (string.IsNullOrWhiteSpace(dateTimeString))
            return DateTime.Now;

        if (!DateTime.TryParse(dateTimeString, ReportDateTimeSerializationCulture, DateTimeStyles.None, out var result))
            return DateTime.Today;

        return result;
    }

    public override void WriteStiFormIntoReport(StiForm form)
    {
        throw new NotImplementedException("Serializing Form into XML Report is not implemented yet.");
    }

    public override IStiSerializedObject ReadSerializedStiFormFromReport()
    {
        var reportXElement = xElement;
        var pagesXElement = reportXElement.Element(ReportPagesNodeName) ??
            throw new XmlException("Invalid Report XML: \"Pages\" not found.");

        // we definitely can expect the Form report to have exactly one page
        var reportHasExpectedPages = pagesXElement.HasElements && pagesXElement.FirstNode == pagesXElement.LastNode;
        // FirstNode equal to LastNode means Pages has exactly one child node of any kind, and
        // HasElements makes that node an element. A text or comment node beside the page also
        // fails the check.
        if (!reportHasExpectedPages)
        {
            throw new StiFormNotFoundInReportException("Report with Form should have exactly one page.");
        }

        var firstPageXElement = pagesXElement.FirstNode as XElement;
        // The single page must be an element whose type attribute names the form container class;
        // anything else means the report holds no form.
        if (firstPageXElement == null || firstPageXElement.Attribute("type")?.Value != "Stimulsoft.Report.Design.Forms.StiFormContainer")
        {
            throw new StiFormNotFoundInReportException("Form Container not found in Report.");
        }

        // The page's Content element carries the form as JSON text, so the result is a
        // StiJsonSerializedObject rather than an XML one.
        var formJsonString = firstPageXElement.Element(ReportPageContentNodeName)?.Value ??
            throw new XmlException("Invalid Form format: Form JSON not found.");

        return new StiJsonSerializedObject(formJsonString);
    }
}
