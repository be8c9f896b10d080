/*
 * Declares the enums and the line-info interface that configure JSON reading, writing and
 * serializing. They cover formatting, date and float handling, escaping, reference loops, missing
 * members, object creation, metadata, null and default values, member opt-in, constructors and
 * required properties. Members carry no explicit values, so each number is its position from zero,
 * and stored or compared numbers depend on declaration order.
 */
#region Usings
using Stimulsoft.Base.Json.Converters;
using System;
using System.ComponentModel;
#endregion

namespace Stimulsoft.Base.Json
{
    #region JsonContainerType
    internal enum JsonContainerType
    {
        None,
        Object,
        Array,
        Constructor
    }
    #endregion

    #region Formatting
    public enum Formatting
    {
        None,
        Indented
    }
    #endregion

    #region JsonFormat
    public enum DateFormatHandling
    {
        IsoDateFormat,
        MicrosoftDateFormat
    }

    /// <summary>
    /// Local is 0, so an unset DateTimeZoneHandling is Local, not RoundtripKind.
    /// </summary>
    public enum DateTimeZoneHandling
    {
        Local,
        Utc,
        Unspecified,
        RoundtripKind
    }

    public enum DateParseHandling
    {
        None,
        DateTime,
        DateTimeOffset
    }

    public enum FloatParseHandling
    {
        Double,
        Decimal
    }

    public enum FloatFormatHandling
    {
        String,
        Symbol,
        DefaultValue
    }

    public enum StringEscapeHandling
    {
        Default,
        EscapeNonAscii,
        EscapeHtml
    }
    #endregion

    #region ReferenceLoopHandling
    public enum ReferenceLoopHandling
    {
        Error,
        Ignore,
        Serialize
    }
    #endregion

    #region MissingMemberHandling
    public enum MissingMemberHandling
    {
        Ignore,
        Error
    }
    #endregion

    #region ObjectCreationHandling
    public enum ObjectCreationHandling
    {
        Auto,
        Reuse,
        Replace
    }
    #endregion

    #region MetadataPropertyHandling
    public enum MetadataPropertyHandling
    {
        Default,
        ReadAhead,
        Ignore
    }
    #endregion

    #region NullValueHandling
    public enum NullValueHandling
    {
        Include,
        Ignore
    }
    #endregion

    #region DefaultValueHandling
    /// <summary>
    /// Flags with implicit values 0 to 3: IgnoreAndPopulate (3) equals Ignore | Populate (1 | 2).
    /// Include is 0, so a test for it must use equality rather than a bit check.
    /// </summary>
    [Flags]
    public enum DefaultValueHandling
    {
        Include,
        Ignore,
        Populate,
        IgnoreAndPopulate
    }
    #endregion

    #region MemberSerialization
    public enum MemberSerialization
    {
        OptOut,
        OptIn,
        Fields
    }
    #endregion

    #region ConstructorHandling
    public enum ConstructorHandling
    {
        Default,
        AllowNonPublicDefaultConstructor
    }
    #endregion

    #region JsonProperty
    /// <summary>
    /// Default is 0, so a Required left unset is Default.
    /// </summary>
    public enum Required
    {
        Default,
        AllowNull,
        Always
    }
    #endregion

    #region IJsonLineInfo
    public interface IJsonLineInfo
    {
        bool HasLineInfo();
        int LineNumber { get; }
        int LinePosition { get; }
    }
    #endregion

    #region PreserveReferencesHandling
    /// <summary>
    /// Same layout: All (3) equals Objects | Arrays (1 | 2), and None is 0.
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling
    {
        None,
        Objects,
        Arrays,
        All
    }
    #endregion

    #region ReadType
    internal enum ReadType
    {
        Read,
        ReadAsInt32,
        ReadAsBytes,
        ReadAsString,
        ReadAsDecimal,
        ReadAsDateTime,
        ReadAsDateTimeOffset
    }
    #endregion
}
