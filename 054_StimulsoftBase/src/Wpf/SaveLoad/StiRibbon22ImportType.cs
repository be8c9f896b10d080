/*
 * Import source kinds offered by the ribbon; ActiveReports is listed first, so it is 0, the value
 * of an unset field.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public enum StiRibbon22ImportType
    {
        ActiveReports,
        ComponentOneReports,
        CrystalReports,
        DevExpressXtraReports,
        ListAndLabelReports,
        FastReports,
        MicrosoftReportingServices,
        ReportSharpShooter,
        RichTextRTF,
        TelerikReporting,
        VisualFoxPro,
    }
}
