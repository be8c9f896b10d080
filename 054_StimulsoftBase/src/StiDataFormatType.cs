namespace Stimulsoft.Base;

/// <summary>
/// Data format choice; Xml is zero and therefore the default.
/// </summary>
public enum StiDataFormatType
{
    Xml,
    Json,
    Csv
}
