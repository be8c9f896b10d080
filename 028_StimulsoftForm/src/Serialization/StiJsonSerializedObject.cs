/*
 * Stores a form object's properties in a Newtonsoft JObject and reads them back, with one JSON
 * property per named value. Constructing from an IStiSerializable starts with an empty object and
 * hands itself to SaveToSerializedObject, which calls back the Write methods. Each nested form
 * object gets its own instance, whose JObject is then attached as a child, so a whole form becomes
 * one tree. Reading goes the other way: each Read method looks up its name through AsToken,
 * AsObject or AsArray, which throw JsonException on a missing or wrongly shaped node. Nested nodes
 * are wrapped again and passed to StiFormObject's Load methods. The report methods place a form
 * inside a report's Pages node or pull it back out.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Exceptions;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Form.Serialization
{
    public sealed class StiJsonSerializedObject : StiSerializedObjectBase
    {
        #region Constants

        private const string ReportPagesNodeName = "Pages";
        private const string ReportPageIdentNodeName = "Ident";
        private const string ReportPageIdentNodeValue = "StiFormContainer";
        private const string ReportPageContentNodeName = "Content";
        private const string FontFamilyNodeName = "Family";
        private const string FontSizeNodeName = "Size";
        private const string FontStyleNodeName = "Style";

        #endregion

        #region Fields

        /// <summary>
        /// The one tree that the Write methods add to and the Read methods look in. The internal
        /// constructor and ReadAsSerializedObject wrap a node of another tree by reference, so
        /// writes through such a wrapper change that tree as well.
        /// </summary>
        private readonly JObject jsonObject;

        #endregion

        #region Properties

        public JObject JObject => this.jsonObject;

        /// <summary>
        /// Names come back in the order they were written or parsed. A reader can check this list
        /// for a value that an IfNotDefault writer may have left out before calling a Read method
        /// that would throw on it.
        /// </summary>
        public override IEnumerable<string> PropertyNames => this.jsonObject
            .Properties()
            .Select(jProperty => jProperty.Name);

        #endregion

        #region Methods

        /// <summary>
        /// Unlike AsToken, this returns the whole name-value pair, which
        /// StiJsonReportObjectHelper.DeserializeDateTime takes. A missing name throws
        /// JsonException, and the message carries the entire object's text.
        /// </summary>
        private JProperty AsProperty(string propertyName)
        {
            JProperty jsonProperty = this.jsonObject.Property(propertyName);

            if (jsonProperty != null)
                return jsonProperty;

            throw new JsonException(
                $"Cannot deserialize property \"{propertyName}\": " +
                $"property not found in JSON object:{Environment.NewLine}{this.jsonObject}");
        }

        /// <summary>
        /// Shared lookup behind the scalar Read methods and AsArray/AsObject. A missing name is an
        /// error rather than a default, so any property a reader asks for must have been written.
        /// </summary>
        private JToken AsToken(string propertyName)
        {
            if (this.jsonObject.TryGetValue(propertyName, out JToken jsonToken))
                return jsonToken;

            throw new JsonException(
                $"Cannot deserialize property \"{propertyName}\": " +
                $"property not found in JSON object:{Environment.NewLine}{this.jsonObject}");
        }

        private JArray AsArray(string propertyName)
        {
            JToken jsonToken = this.AsToken(propertyName);

            // A node that is present but has the wrong shape, such as a string where a list is
            // expected, throws with the node's type and text in the message.
            if (jsonToken is not JArray jsonArray)
                throw new JsonException(
                    $"Cannot deserialize property \"{propertyName}\": expected JSON array, " +
                    $"but got \"{jsonToken.Type}\".{jsonToken}");

            return jsonArray;
        }

        private JObject AsObject(string propertyName)
        {
            JToken jsonToken = this.AsToken(propertyName);

            if (jsonToken is not JObject jsonObject)
                throw new JsonException(
                    $"Cannot deserialize property \"{propertyName}\": expected JSON object, " +
                    $"but got \"{jsonToken.Type}\".{jsonToken}");

            return jsonObject;
        }

        /// <summary>
        /// The type id is an ordinary string property, so it goes through the same Add and cannot
        /// be written twice under one name. DeleteTypeId removes it again, and removing an absent
        /// name just returns false.
        /// </summary>
        public override void WriteTypeId(string typeIdPropertyName, string typeId)
        {
            this.WriteString(typeIdPropertyName, typeId);
        }

        public override void DeleteTypeId(string typeIdPropertyName)
        {
            this.jsonObject.Remove(typeIdPropertyName);
        }

        public override string ReadTypeId(string typeIdPropertyName)
            => this.ReadAsString(typeIdPropertyName);

        public override void WriteBool(string propertyName, bool value)
        {
            // JObject.Add throws ArgumentException when the name already exists. Each property
            // name may therefore be written at most once per object, by any of the Write methods.
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        public override bool ReadAsBool(string propertyName)
            => this.AsToken(propertyName).Value<bool>();

        public override void WriteInt(string propertyName, int value)
        {
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        public override int ReadAsInt(string propertyName)
            => this.AsToken(propertyName).Value<int>();

        public override void WriteFloat(string propertyName, float value)
        {
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        /// <summary>
        /// After parsing from text, fractional numbers are decimal tokens (see the string
        /// constructor), and Value&lt;float&gt; converts them back. For example, 1.5 written as a
        /// float is parsed as decimal 1.5 and returned as float 1.5.
        /// </summary>
        public override float ReadAsFloat(string propertyName)
            => this.AsToken(propertyName).Value<float>();

        public override void WriteDecimal(string propertyName, decimal value)
        {
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        public override decimal ReadAsDecimal(string propertyName)
            => this.AsToken(propertyName).Value<decimal>();

        public override void WriteListOfNullableDecimals(
            string propertyName, IEnumerable<decimal?> value)
        {
            var jsonArray = new JArray();

            // Null entries become JSON nulls, so a list like {1.5, null} is written as [1.5, null]
            // and every item keeps its position.
            foreach(var decValue in value)
            {
                jsonArray.Add(new JValue(decValue));
            }

            this.jsonObject.Add(propertyName, jsonArray);
        }

        public override void WritePadding(string propertyName, StiPadding value)
        {
            // The four sides are named members rather than an array, and ReadAsPadding looks each
            // one up by the same name. Padding 1, 2, 3, 4 becomes
            // {"Left":1,"Top":2,"Right":3,"Bottom":4}.
            var jsonPadding = new JObject
            {
                { "Left", new JValue(value.Left) },
                { "Top", new JValue(value.Top) },
                { "Right", new JValue(value.Right) },
                { "Bottom", new JValue(value.Bottom) }
            };

            this.jsonObject.Add(propertyName, jsonPadding);
        }

        /// <summary>
        /// An expression is written as the object of its nodes (the expression converter's).
        /// </summary>
        public override void WriteExpression(string propertyName, Stimulsoft.Form.Expressions.StiExpression value)
        {
            this.jsonObject.Add(propertyName, new StiJsonExpressionConverter().Visit(value));
        }

        public override Stimulsoft.Form.Expressions.StiExpression ReadAsExpression(string propertyName)
        {
            // A fresh converter is made per call. ReverseVisit rebuilds the expression from the
            // node that Visit produced in WriteExpression, and that node must be a JSON object.
            return new StiJsonExpressionConverter().ReverseVisit(this.AsObject(propertyName));
        }

        public override StiPadding ReadAsPadding(string propertyName)
        {
            var padding = this.AsObject(propertyName);

            var left = padding["Left"].Value<decimal>();
            var top = padding["Top"].Value<decimal>();
            var right = padding["Right"].Value<decimal>();
            var bottom = padding["Bottom"].Value<decimal>();

            return new StiPadding(left, top, right, bottom);
        }

        public override void WritePaperKind(string propertyName, StiPagePaperKind value)
        {
            // For a standard kind only the enum name is stored, e.g. {"Kind":"A4"}. A custom kind
            // also stores Width and Height, since its size cannot be recovered from the name.
            var obj = new JObject
            {
                { "Kind", new JValue(value.Kind.ToString()) }
            };

            var isCustomPaperKind = value.Kind == System.Drawing.Printing.PaperKind.Custom;

            if (isCustomPaperKind)
            {
                obj.Add("Width", new JValue(value.Width));
                obj.Add("Height", new JValue(value.Height));
            }

            this.jsonObject.Add(propertyName, obj);
        }

        public override StiPagePaperKind ReadAsPaperKind(string propertyName)
        {
            var paperKind = this.AsObject(propertyName);

            var kind = paperKind["Kind"].Value<string>();
            var kindParsed = StiEnum.Parse<System.Drawing.Printing.PaperKind>(kind);
            var isCustomPaperKind = kindParsed == System.Drawing.Printing.PaperKind.Custom;

            // A standard kind is rebuilt from its name alone, and any Width or Height present is
            // ignored. Only Custom reads the stored size.
            if (isCustomPaperKind == false)
            {
                var standardPaperKind = StiPagePaperKind.FromStandardPaperKind(kindParsed);
                return standardPaperKind;
            }

            var width = paperKind["Width"].Value<decimal>();
            var height = paperKind["Height"].Value<decimal>();

            var customPaperKind = StiPagePaperKind.FromSize(width, height);

            return customPaperKind;
        }

        public override void WriteString(string propertyName, string value)
        {
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        public override string ReadAsString(string propertyName)
            => this.AsToken(propertyName).Value<string>();

        public override void WriteListOfStrings(string propertyName, IEnumerable<string> value)
        {
            var jsonArray = new JArray();

            foreach (string stringValue in value)
                jsonArray.Add(new JValue(stringValue));

            this.jsonObject.Add(propertyName, jsonArray);
        }

        public override IEnumerable<string> ReadAsListOfStrings(string propertyName)
            => this.AsArray(propertyName).Select(jToken => jToken.Value<string>());

        public override void WriteByteArray(string propertyName, byte[] value)
        {
            // A null array is stored as JSON null and any other array as Base64 text, so the bytes
            // {1, 2, 3} become "AQID". ReadAsByteArray maps both forms back.
            this.jsonObject.Add(propertyName, value == null ? JValue.CreateNull() : 
                new JValue(Convert.ToBase64String(value)));
        }

        public override byte[] ReadAsByteArray(string propertyName)
        {
            JToken jToken = this.AsToken(propertyName);

            return jToken.Type != JTokenType.Null ? 
                Convert.FromBase64String(jToken.Value<string>()) :
                null;
        }

        public override void WriteDateTimeNullable(string propertyName, DateTime? value)
        {
            this.jsonObject.Add(propertyName, new JValue(value));
        }

        public override DateTime? ReadAsDateTimeNullable(string propertyName)
            => this.AsToken(propertyName).Value<DateTime?>();

        public override void WriteFont(string propertyName, Font value)
        {
            // Size is stored in points. The style is stored as its enum text with spaces removed,
            // so Bold|Italic is written as "Bold,Italic", the text that ReadAsFont hands to
            // StiEnum.Parse.
            var font = new JObject
            {
                { FontFamilyNodeName, new JValue(value.FontFamily.Name) },
                { FontSizeNodeName, new JValue(value.SizeInPoints) },
                { FontStyleNodeName, value.Style.ToString().Replace(" ", "") }
            };

            this.jsonObject.Add(propertyName, font);
        }

        public override Font ReadAsFont(string propertyName)
        {
            var font = this.AsObject(propertyName);

            var fontFamilyName = font[FontFamilyNodeName].Value<string>();
            var fontSize = font[FontSizeNodeName].Value<float>();
            var fontStyle = StiEnum.Parse<FontStyle>(font[FontStyleNodeName].Value<string>());
            // The family is resolved by name through StiFontCollection rather than constructed
            // directly. The font is created in points to match the size written by WriteFont, so a
            // font made in pixels comes back in points.
            var fontFamily = StiFontCollection.GetFontFamily(fontFamilyName, FontStyle.Regular, false);

            return new Font(fontFamily, fontSize, fontStyle, GraphicsUnit.Point);
        }

        public override void WriteFormObject<T>(string propertyName, T value)
        {
            // The child fills its own new JObject through the same constructor path, and only then
            // is that object attached under propertyName.
            var serializedObject = new StiJsonSerializedObject(value);
            this.jsonObject.Add(propertyName, serializedObject.JObject);
        }

        public override TSpecific ReadAsSpecificFormObject<TSpecific>(string propertyName)
        {
            var serializedObject = this.ReadAsSerializedObject(propertyName);
            // The child node is wrapped by reference, and StiFormObject.LoadAsSpecific builds an
            // object of the requested type from it.
            return StiFormObject.LoadAsSpecific<TSpecific>(serializedObject);
        }

        public override void WriteListOfStiFormObjects(
            string propertyName, IEnumerable<StiFormObject> value)
        {
            var jsonArray = new JArray();

            foreach (var item in value)
            {
                var serializedItem = new StiJsonSerializedObject(item);
                jsonArray.Add(serializedItem.JObject);
            }

            this.jsonObject.Add(propertyName, jsonArray);
        }

        /// <summary>
        /// Array elements that are not JSON objects, such as nulls, are skipped by OfType rather
        /// than failing. Loading is deferred, so each enumeration builds new form objects from the
        /// nodes.
        /// </summary>
        public override IEnumerable<TBase> ReadAsListOfBaseFormObjects<TBase>(string propertyName)
            => this.AsArray(propertyName)
                .OfType<JObject>()
                .Select(jObject => new StiJsonSerializedObject(jObject))
                .Select(StiFormObject.LoadAsBase<TBase>);

        public override IEnumerable<TSpecific> ReadAsListOfSpecificFormObjects<TSpecific>(
            string propertyName)
            => this.AsArray(propertyName)
                .OfType<JObject>()
                .Select(jObject => new StiJsonSerializedObject(jObject))
                .Select(StiFormObject.LoadAsSpecific<TSpecific>);

        public override IStiSerializedObject ReadAsSerializedObject(string propertyName)
        {
            var jsonObject = this.AsObject(propertyName);
            var serializedObject = new StiJsonSerializedObject(jsonObject);

            return serializedObject;
        }

        public override void WriteReportDateTime(string propertyName, DateTime value)
        {
            this.jsonObject.AddPropertyDateTime(propertyName, value);
        }

        public override DateTime ReadAsReportDateTime(string propertyName)
        {
            var property = this.AsProperty(propertyName);

            return StiJsonReportObjectHelper.DeserializeDateTime(property);
        }

        public override void WriteStiFormIntoReport(StiForm form)
        {
            var jsonSerializedForm = new StiJsonSerializedObject(form);
            var formJsonObject = jsonSerializedForm.JObject;

            // Produces {"Pages":{"0":{"Ident":"StiFormContainer","Content":{...}}}}, a report with
            // a single page whose content is the whole form object. It throws if this object
            // already has a Pages property.
            this.jsonObject.Add(new JProperty(ReportPagesNodeName, new JObject(
                new JProperty("0", new JObject(
                    new JProperty(ReportPageIdentNodeName, ReportPageIdentNodeValue),
                    new JProperty(ReportPageContentNodeName, formJsonObject))))));
        }

        public override IStiSerializedObject ReadSerializedStiFormFromReport()
        {
            JObject jsonObject = this.jsonObject;

            // A structurally broken report throws JsonException. A well-formed report that simply
            // lacks a form throws StiFormNotFoundInReportException, which lets a caller tell the
            // two cases apart.
            if (jsonObject[ReportPagesNodeName] is not JObject pagesObject)
                throw new JsonException("Invalid Report JSON: \"Pages\" object not found.");

            if (pagesObject.Count != 1)
                throw new StiFormNotFoundInReportException(
                    "Report with Form should have exactly one page.");

            // The page key is not checked, so a single page under any name is accepted as long as
            // its Ident is the expected string. A missing or non-string Ident fails the pattern
            // and counts as no form.
            if (pagesObject.PropertyValues().First() is not JObject pageObject ||
                pageObject.Property(ReportPageIdentNodeName)?.Value is not JValue { Type: JTokenType.String } pageIdent ||
                pageIdent.Value<string>() != ReportPageIdentNodeValue)
                throw new StiFormNotFoundInReportException("Form Container not found in Report.");

            // A missing Content means there is no form, but Content of the wrong JSON type means a
            // malformed form, which is why the two checks below throw different exceptions.
            var pageContent = pageObject.Property(ReportPageContentNodeName)?.Value;

            if (pageContent == null)
                throw new StiFormNotFoundInReportException("Form content not found in Report.");

            if (pageContent is not JObject formJsonObject)
                throw new JsonException("Invalid Form format: Form JSON object not found.");

            var formSerializedObject = new StiJsonSerializedObject(formJsonObject);

            return formSerializedObject;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing node as it is. It is used for nested children, so their reads and
        /// writes act directly on the parent tree.
        /// </summary>
        internal StiJsonSerializedObject(JObject jsonObject)
        {
            this.jsonObject = jsonObject;
        }

        public StiJsonSerializedObject(string jsonString)
        {
            // Throws a JsonReaderException if the text is not a JSON object. Numbers with a
            // fraction are read as decimals, the type they were written from (a double cannot hold
            // the largest sizes, decimal.MaxValue).
            using (var reader = new JsonTextReader(new System.IO.StringReader(jsonString)) { FloatParseHandling = FloatParseHandling.Decimal })
                this.jsonObject = JObject.Load(reader);
        }

        public StiJsonSerializedObject(IStiSerializable serializableObject)
        {
            // Starts from an empty object, so the Write calls that SaveToSerializedObject makes
            // back on this instance, before the constructor returns, only fail if they repeat a
            // name.
            this.jsonObject = new JObject();

            serializableObject.SaveToSerializedObject(this);
        }

        #endregion
    }
}
