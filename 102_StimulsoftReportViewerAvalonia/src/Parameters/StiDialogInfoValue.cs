/*
 * Represents one entry of a report variable's dialog value list: a key, its display text, an
 * optional binding and formatting hints. Display text comes from Value when it is set. Otherwise
 * the key is rendered, and DateTime or DateTimeOffset keys are formatted through
 * StiDateTimeFormatHelper for the variable's date/time type under the entry's own culture.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters;
public class StiDialogInfoValue
{
    public object? Key { get; set; }

    public string? Value { get; set; }

    public object? ValueBinding { get; set; }

    public bool IsDateTime { get; set; }

    public CultureInfo? Culture { get; set; }

    public bool AllowUserValues { get; set; }


    /// <summary>
    /// isKeyRequired forces the key to be formatted even when display text exists. Without a
    /// variable that carries DialogInfo, date keys fall back to Key.ToString().
    /// </summary>
    public string? GetString(StiVariable? variable = null, bool isKeyRequired = false)
    {
        if (!string.IsNullOrEmpty(Value) && !isKeyRequired) 
            return Value;
        
        // The thread culture is swapped so that both the pattern-based ToString and the helper's
        // month-first check follow Culture. The finally block restores the original culture even
        // if formatting throws.
        var currentCulture = Thread.CurrentThread.CurrentCulture;
        
        try
        {
            if (Culture != null) 
                Thread.CurrentThread.CurrentCulture = Culture;
            
            if (Key != null)
            {
                if (IsDateTime && Key is DateTime dt)
                {
                    if (variable?.DialogInfo != null)
                    {
                        var dateTimeFormat = StiDateTimeFormatHelper.GetDateTimeFormat(variable.DialogInfo.DateTimeType);
                        if (!string.IsNullOrWhiteSpace(dateTimeFormat))
                            return dt.ToString(dateTimeFormat);
                    }
                }
                if (IsDateTime && Key is DateTimeOffset dto)
                {
                    if (variable?.DialogInfo != null)
                    {
                        var dateTimeFormat = StiDateTimeFormatHelper.GetDateTimeFormat(variable.DialogInfo.DateTimeType);
                        if (!string.IsNullOrWhiteSpace(dateTimeFormat))
                            return dto.ToString(dateTimeFormat);
                    }
                }
                
                // Non-date keys reach this line, and so do date keys with no usable format. They
                // are converted under the swapped culture, so numbers and dates use its
                // separators.
                return Key.ToString();
            }
            
            return string.Empty;
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = currentCulture;
        }
    }

    public override string? ToString()
    {
        // When user values are not allowed, the display text wins and the key is only a fallback,
        // which may be null.
        if (!AllowUserValues)
        {
            if (!string.IsNullOrEmpty(Value)) 
                return Value;
            
            return Key?.ToString();
        }
        
        // GetString is called here with no variable. It therefore returns Value if set, and
        // otherwise the key's ToString under Culture.
        if (IsDateTime)
        {
            return GetString();
        }
        if (Key != null)
        {
            return Key.ToString();
        }

        return string.Empty;
    }

    public StiDialogInfoValue()
    {
    }

    public StiDialogInfoValue(object key, string value)
    {
        Key = key;
        Value = value;
    }

    public StiDialogInfoValue(object key, string value, object? valueBinding, bool allowUserValues)
    {
        Key = key;
        Value = value;
        ValueBinding = valueBinding;
        AllowUserValues = allowUserValues;
    }

    public StiDialogInfoValue(object key, string value, object? valueBinding, CultureInfo? culture)
    {
        Culture = culture;
        Key = key;
        Value = value;
        ValueBinding = valueBinding;
    }
}
