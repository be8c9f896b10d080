/*
 * Defines the storage contract that a serialized form object format implements, and adds a layer
 * of shared helpers on top of the abstract Write and Read primitives. The IfNotDefault writers
 * compare a value with its default and call the matching primitive only when they differ, so a
 * value equal to its default leaves no property in the output. The reading side must then expect
 * those names to be absent, since the JSON Read methods throw on a missing name. Enums and colors
 * have no primitive of their own: they are stored as strings through WriteString and read back
 * through ReadAsString.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Form.Serialization
{
    public abstract class StiSerializedObjectBase : IStiSerializedObject
    {
        #region Properties

        public abstract IEnumerable<string> PropertyNames { get; }

        #endregion

        #region Methods

        public abstract void WriteTypeId(string typeIdPropertyName, string typeId);

        public abstract void DeleteTypeId(string typeIdPropertyName);

        public abstract string ReadTypeId(string typeIdPropertyName);

        public abstract void WriteBool(string propertyName, bool value);

        public abstract bool ReadAsBool(string propertyName);

        public abstract void WriteInt(string propertyName, int value);

        public abstract int ReadAsInt(string propertyName);

        public abstract void WriteFloat(string propertyName, float value);

        public abstract float ReadAsFloat(string propertyName);

        public abstract void WriteDecimal(string propertyName, decimal value);

        public abstract decimal ReadAsDecimal(string propertyName);
        
        public abstract void WriteListOfNullableDecimals(
            string propertyName, IEnumerable<decimal?> value);

        public abstract void WritePadding(string propertyName, StiPadding value);

        public abstract StiPadding ReadAsPadding(string propertyName);

        public abstract void WritePaperKind(string propertyName, StiPagePaperKind value);

        public abstract StiPagePaperKind ReadAsPaperKind(string propertyName);

        /// <summary>
        /// The padding and paper kind of the older form model, written as the form writes them.
        /// </summary>
        public void WriteFormObjectIfNotDefault(string propertyName, StiPadding value, StiPadding defaultValue)
        {
            if (!value.Equals(defaultValue))
                WritePadding(propertyName, value);
        }

        public void WriteFormObjectIfNotDefault(string propertyName, StiPagePaperKind value, StiPagePaperKind defaultValue)
        {
            if (!value.Equals(defaultValue))
                WritePaperKind(propertyName, value);
        }

        public abstract void WriteExpression(string propertyName, Stimulsoft.Form.Expressions.StiExpression value);

        public abstract Stimulsoft.Form.Expressions.StiExpression ReadAsExpression(string propertyName);

        public abstract void WriteString(string propertyName, string value);

        public abstract string ReadAsString(string propertyName);

        public abstract void WriteListOfStrings(string propertyName, IEnumerable<string> value);

        public abstract IEnumerable<string> ReadAsListOfStrings(string propertyName);

        public abstract void WriteByteArray(string propertyName, byte[] value);

        public abstract byte[] ReadAsByteArray(string propertyName);

        public abstract void WriteDateTimeNullable(string propertyName, DateTime? value);

        public abstract DateTime? ReadAsDateTimeNullable(string propertyName);

        public abstract void WriteFont(string propertyName, Font value);

        public abstract Font ReadAsFont(string propertyName);

        public abstract void WriteFormObject<T>(string propertyName, T value)
            where T : StiFormObject;

        public abstract TSpecific ReadAsSpecificFormObject<TSpecific>(string propertyName)
            where TSpecific : StiFormObject;

        public abstract void WriteListOfStiFormObjects(
            string propertyName, IEnumerable<StiFormObject> value);
        
        public abstract IEnumerable<TBase> ReadAsListOfBaseFormObjects<TBase>(string propertyName)
            where TBase : StiFormObject;

        public abstract IEnumerable<TSpecific> ReadAsListOfSpecificFormObjects<TSpecific>(
            string propertyName)
            where TSpecific : StiFormObject;

        public abstract IStiSerializedObject ReadAsSerializedObject(string propertyName);

        public abstract void WriteReportDateTime(string propertyName, DateTime value);
        
        public abstract DateTime ReadAsReportDateTime(string propertyName);

        public abstract void WriteStiFormIntoReport(StiForm form);

        public abstract IStiSerializedObject ReadSerializedStiFormFromReport();
        
        public void WriteBoolIfNotDefault(string propertyName, bool value, bool defaultValue)
        {
            if (value != defaultValue)
                this.WriteBool(propertyName, value);
        }

        public void WriteIntIfNotDefault(string propertyName, int value, int defaultValue)
        {
            if (value != defaultValue)
                this.WriteInt(propertyName, value);
        }

        public void WriteFloatIfNotDefault(string propertyName, float value, float defaultValue)
        {
            // Floats are compared exactly, and a NaN value is written whatever the default is,
            // because NaN never equals anything.
            if (value != defaultValue)
                this.WriteFloat(propertyName, value);
        }

        public void WriteDecimalIfNotDefault(
            string propertyName, decimal value, decimal defaultValue)
        {
            if (value != defaultValue)
                this.WriteDecimal(propertyName, value);
        }

        public void WriteStringIfNotDefault(string propertyName, string value, string defaultValue)
        {
            // Strings are compared by content, but null and "" count as different, so a null value
            // against an empty default is written.
            if (value != defaultValue)
                this.WriteString(propertyName, value);
        }

        public void WriteListOfStringsIfNotDefault(
            string propertyName, IEnumerable<string> value, IEnumerable<string> defaultValue)
        {
            // The reference check comes first, so the same list instance, or two nulls, counts as
            // the default. When exactly one side is null, the list goes on to be written.
            // Otherwise the items are compared in order, so {"a","b"} against {"b","a"} is
            // written.
            if (value == defaultValue)
                return;

            if (value != null && defaultValue != null && 
                defaultValue.SequenceEqual(value))
                return;

            this.WriteListOfStrings(propertyName, value);
        }

        public void WriteByteArrayIfNotDefault(
            string propertyName, byte[] value, byte[] defaultValue)
        {
            if (value == defaultValue)
                return;

            // Same pattern as the string lists. The length check lets arrays of different sizes
            // skip the element-by-element comparison.
            if (value != null && defaultValue != null &&
                defaultValue.Length == value.Length &&
                defaultValue.SequenceEqual(value))
                return;

            this.WriteByteArray(propertyName, value);
        }

        public void WriteDateTimeNullableIfNotDefault(
            string propertyName, DateTime? value, DateTime? defaultValue)
        {
            // This is a lifted comparison: two nulls are equal, but null against a date is not, so
            // clearing a date that defaults to one passes null on to WriteDateTimeNullable.
            if (value != defaultValue)
                this.WriteDateTimeNullable(propertyName, value);
        }

        public void WriteEnum<TEnum>(string propertyName, TEnum value)
            where TEnum : struct, Enum
        {
            // Uses the enum's ToString, so a defined member is stored by name. A flags combination
            // comes out with ", " between the names, unlike WriteFont, which strips the spaces.
            this.WriteString(propertyName, value.ToString());
        }

        public void WriteEnumIfNotDefault<TEnum>(
            string propertyName, TEnum value, TEnum defaultValue)
            where TEnum : struct, Enum
        {
            if (value.Equals(defaultValue) == false)
                this.WriteEnum(propertyName, value);
        }

        /// <summary>
        /// The text goes to StiEnum.Parse, the same parser that ReadAsFont and ReadAsPaperKind use
        /// for their enum values.
        /// </summary>
        public TEnum ReadAsEnum<TEnum>(string propertyName)
            where TEnum : struct, Enum
            => StiEnum.Parse<TEnum>(this.ReadAsString(propertyName));

        public void WriteColor(string propertyName, Color value)
        {
            // A named color is stored by name, e.g. Color.Red as "Red". Any other color is stored
            // as four comma-separated bytes in alpha, red, green, blue order, e.g. FromArgb(128,
            // 10, 20, 30) as "128,10,20,30".
            string valueAsString = value.IsNamedColor ? value.Name :
                $"{value.A},{value.R},{value.G},{value.B}";

            this.WriteString(propertyName, valueAsString);
        }

        public void WriteColorIfNotDefault(
            string propertyName, Color value, Color defaultValue)
        {
            // Color equality also compares how the color was made. A default of Color.Red and a
            // value of FromArgb(255, 255, 0, 0) differ, so the value is written as "255,255,0,0".
            if (value != defaultValue)
                this.WriteColor(propertyName, value);
        }

        public Color ReadAsColor(string propertyName)
        {
            // Empty segments are dropped, so "255,,0,0" yields three segments rather than four.
            var segments = this.ReadAsString(propertyName)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // A single segment is taken as a color name, matching the named form that WriteColor
            // writes.
            if(segments.Length == 1)
            {
                return Color.FromName(segments[0]);
            }
            else if (segments.Length == 4)
            {
                byte a, r, g, b;

                // A segment that is not a number from 0 to 255 becomes 128, so "255,300,0,0" reads
                // as alpha 255, red 128, green 0, blue 0.
                if (!byte.TryParse(segments[0], out a))
                    a = 128;

                if (!byte.TryParse(segments[1], out r))
                    r = 128;

                if (!byte.TryParse(segments[2], out g))
                    g = 128;

                if (!byte.TryParse(segments[3], out b))
                    b = 128;

                return Color.FromArgb(a, r, g, b);
            }

            // Any other segment count, such as an empty string or "1,2,3", gives DarkKhaki instead
            // of throwing.
            return Color.DarkKhaki;
        }

        public void WriteFontIfNotDefault(
            string propertyName, Font value, Font defaultValue)
        {
            // Font.Equals compares the family, size, style and unit, so a 12-pixel font against a
            // 12-point default counts as different and is written.
            if (value.Equals(defaultValue) == false)
                this.WriteFont(propertyName, value);
        }

        public void WriteFormObjectIfNotDefault<T>(string propertyName, T value, T defaultValue)
            where T : StiFormObject, IEquatable<T>
        {
            // The comparison goes through the type's IEquatable<T>.Equals, so what counts as the
            // default is whatever that type defines. In the JSON format, a written value becomes a
            // nested object.
            if (value.Equals(defaultValue) == false)
                this.WriteFormObject(propertyName, value);
        }

        #endregion
    }
}
