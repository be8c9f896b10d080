using System;

namespace Stimulsoft.Report.SaveLoad;

#region StiReportSaveFormatId

/// <summary>
/// Describes the unique report formats.
/// </summary>
public enum StiReportSaveFormatId
{
    /// <summary>
    /// Xml format.
    /// </summary>
    XmlTemplate = 0,
    /// <summary>
    /// Template in json format.
    /// </summary>
    JsonTemplate = 1,
    /// <summary>
    /// Packed template format.
    /// </summary>
    PackedTemplate = 2,
    /// <summary>
    /// Encrypted report format.
    /// </summary>
    EncryptedTemplate = 3,
    /// <summary>
    /// Template with embedded data.
    /// </summary>
    TemplateWithEmbeddedData = 4,
    /// <summary>
    /// Code for dot net (.dll).
    /// </summary>
    DllFiles = 5,
    /// <summary>
    /// Source code for Dot Net (c# and VB.NET).
    /// </summary>
    SourceCode = 6,
    /// <summary>
    /// Source code for Silverlight.
    /// </summary>
    SourceCodeForSilverlight = 7,
    /// <summary>
    /// Source code for inherited reports (c# only).
    /// </summary>
    SourceCodeForInheritedReports = 8,
    /// <summary>
    /// Standalone report support.
    /// </summary>
    StandaloneReport = 9,

    /// <summary>
    /// The names the designer's save dialog uses for the templates it writes.
    /// </summary>
    ReportAsMrt = XmlTemplate,
    ReportAsReportChooser = JsonTemplate,
    ReportAsPackedMrz = PackedTemplate,
    ReportAsEncryptedMrx = EncryptedTemplate,
    ReportAsReportWithData = TemplateWithEmbeddedData,

    /// <summary>
    /// The names the designer's newer save dialog (StiReportSaveDialogV2) uses: the single template file, JSON,
    /// packed, encrypted, and the template with a snapshot of its data (Xml, where the older dialog says
    /// ReportAsReportWithData).
    /// </summary>
    SingleFile = XmlTemplate,
    Json = JsonTemplate,
    Packed = PackedTemplate,
    Encrypted = EncryptedTemplate,
    Xml = TemplateWithEmbeddedData
}
#endregion

#region StiSLActions
/// <summary>
/// Values are distinct bits, so actions combine with |; Save | Load is 3 and Save | Merge is 5.
/// </summary>
[Flags]
public enum StiSLActions
{
    Save = 1,
    Load = 2,
    /// <summary>
    /// Opening (another name of Load).
    /// </summary>
    Open = Load,
    /// <summary>
    /// A new action needs the next power of two, 8, or it would overlap existing combinations.
    /// </summary>
    Merge = 4
}
#endregion
