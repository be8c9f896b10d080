/*
 * Declares a control that applies a report-check result delivered as bytes, and the kinds of
 * objects that checks cover.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.WCFService;

public interface IStiCheckStatusControl
{
    void ApplyResultAfterReportCheck(byte[] data);
}

/// <summary>
/// Json.NET writes these values by name, for example "DataSource", so renaming a member changes the
/// JSON.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiWCFCheckObjectType
{
    Report,
    Page,
    Component,
    Database,
    DataSource,
    DataRelation,
    DataColumn,
    Variable
}
