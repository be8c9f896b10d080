namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    /// <summary>
    /// The order of members sets their implicit values, so new sources go at the end to keep stored
    /// values valid.
    /// </summary>
    public enum StiRibbon22ImportType
    {
        /// <summary>
        /// Import reports from "ActiveReports".
        /// </summary>
        ActiveReports,
        /// <summary>
        /// Import reports from "ComponentOne Reports".
        /// </summary>
        ComponentOneReports,
        /// <summary>
        /// Import reports from "CrystalReports".
        /// </summary>
        CrystalReports,
        /// <summary>
        /// Import reports from DevExpress.XtraReports
        /// </summary>
        DevExpressXtraReports,
        /// <summary>
        /// Import reports from "List & Label Reports".
        /// </summary>
        ListAndLabelReports,
        /// <summary>
        /// Import reports from "FastReports".
        /// </summary>
        FastReports,
        /// <summary>
        /// Import reports from "Microsoft Reporting Services".
        /// </summary>
        MicrosoftReportingServices,
        /// <summary>
        /// Import reports from "ReportSharpShooter".
        /// </summary>
        ReportSharpShooter,
        /// <summary>
        /// Import reports from "RichTextRTF".
        /// </summary>
        RichTextRTF,
        /// <summary>
        /// Import reports from "Telerik Reporting".
        /// </summary>
        TelerikReporting,
        /// <summary>
        /// Import reports from "VisualFoxPro".
        /// </summary>
        VisualFoxPro
    }
}
