namespace Stimulsoft.Base.Wizards
{
    public enum StiDesignerWizardReportType
    {
        /// <summary>
        /// Report is zero, so an unset wizard report type reads as Report.
        /// </summary>
        Report,
        Dashboard,
        Screen,
        Form,
        Application,
        // the kinds the wizard pages and the report store name beside the above
        Standard,
        LightReport,
        ReportDesign,
        ReportDocument,
        UI,
        BlankReport
    }
}
