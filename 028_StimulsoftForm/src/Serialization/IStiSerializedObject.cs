using Stimulsoft.Form.Items;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Serialization
{
    /// <summary>
    /// One node of a serialized form (a JSON object or an XML element): the typed reads and writes
    /// of its named properties. StiSerializedObjectBase implements it.
    /// </summary>
    public interface IStiSerializedObject
    {
        #region Properties
        IEnumerable<string> PropertyNames { get; }
        #endregion

        #region Methods
        void WriteTypeId(string typeIdPropertyName, string typeId);

        void DeleteTypeId(string typeIdPropertyName);

        string ReadTypeId(string typeIdPropertyName);

        void WriteBool(string propertyName, bool value);

        bool ReadAsBool(string propertyName);

        void WriteInt(string propertyName, int value);

        int ReadAsInt(string propertyName);

        void WriteFloat(string propertyName, float value);

        float ReadAsFloat(string propertyName);

        void WriteDecimal(string propertyName, decimal value);

        decimal ReadAsDecimal(string propertyName);

        void WriteListOfNullableDecimals(string propertyName, IEnumerable<decimal?> value);

        void WritePadding(string propertyName, StiPadding value);

        StiPadding ReadAsPadding(string propertyName);

        void WritePaperKind(string propertyName, StiPagePaperKind value);

        StiPagePaperKind ReadAsPaperKind(string propertyName);

        void WriteString(string propertyName, string value);

        string ReadAsString(string propertyName);

        void WriteListOfStrings(string propertyName, IEnumerable<string> value);

        IEnumerable<string> ReadAsListOfStrings(string propertyName);

        void WriteByteArray(string propertyName, byte[] value);

        byte[] ReadAsByteArray(string propertyName);

        void WriteDateTimeNullable(string propertyName, DateTime? value);

        DateTime? ReadAsDateTimeNullable(string propertyName);

        void WriteFont(string propertyName, Font value);

        Font ReadAsFont(string propertyName);

        void WriteFormObject<T>(string propertyName, T value) where T : StiFormObject;

        TSpecific ReadAsSpecificFormObject<TSpecific>(string propertyName) where TSpecific : StiFormObject;

        void WriteListOfStiFormObjects(string propertyName, IEnumerable<StiFormObject> value);

        IEnumerable<TBase> ReadAsListOfBaseFormObjects<TBase>(string propertyName) where TBase : StiFormObject;

        IEnumerable<TSpecific> ReadAsListOfSpecificFormObjects<TSpecific>(string propertyName) where TSpecific : StiFormObject;

        IStiSerializedObject ReadAsSerializedObject(string propertyName);

        void WriteReportDateTime(string propertyName, DateTime value);

        DateTime ReadAsReportDateTime(string propertyName);

        void WriteStiFormIntoReport(StiForm form);

        IStiSerializedObject ReadSerializedStiFormFromReport();

        void WriteBoolIfNotDefault(string propertyName, bool value, bool defaultValue);

        void WriteIntIfNotDefault(string propertyName, int value, int defaultValue);

        void WriteFloatIfNotDefault(string propertyName, float value, float defaultValue);

        void WriteDecimalIfNotDefault(string propertyName, decimal value, decimal defaultValue);

        void WriteStringIfNotDefault(string propertyName, string value, string defaultValue);

        void WriteListOfStringsIfNotDefault(string propertyName, IEnumerable<string> value, IEnumerable<string> defaultValue);

        void WriteByteArrayIfNotDefault(string propertyName, byte[] value, byte[] defaultValue = null);

        void WriteDateTimeNullableIfNotDefault(string propertyName, DateTime? value, DateTime? defaultValue);

        void WriteEnum<TEnum>(string propertyName, TEnum value) where TEnum : struct, Enum;

        void WriteEnumIfNotDefault<TEnum>(string propertyName, TEnum value, TEnum defaultValue) where TEnum : struct, Enum;

        TEnum ReadAsEnum<TEnum>(string propertyName) where TEnum : struct, Enum;

        void WriteColor(string propertyName, Color value);

        void WriteColorIfNotDefault(string propertyName, Color value, Color defaultValue);

        Color ReadAsColor(string propertyName);

        void WriteFontIfNotDefault(string propertyName, Font value, Font defaultValue);

        void WriteFormObjectIfNotDefault<T>(string propertyName, T value, T defaultValue) where T : StiFormObject, IEquatable<T>;

        void WriteFormObjectIfNotDefault(string propertyName, StiPadding value, StiPadding defaultValue);

        void WriteFormObjectIfNotDefault(string propertyName, StiPagePaperKind value, StiPagePaperKind defaultValue);

        void WriteExpression(string propertyName, Stimulsoft.Form.Expressions.StiExpression value);

        Stimulsoft.Form.Expressions.StiExpression ReadAsExpression(string propertyName);
        #endregion
    }
}
