using System.Drawing.Design;

namespace Stimulsoft.Report.Web
{
    #region StiReportDesignEventHandler
    /// <summary>
    /// Represents the design event.
    /// </summary>
    public delegate void StiReportDesignEventHandler(object sender, StiReportDesignEventArgs e);
    #endregion

    #region StiReportDialogResultEventHandler
    /// <summary>
    /// Represents the event which is called when user press the OK button in report dialog.
    /// </summary>
    public delegate void StiReportDialogResultEventHandler(object sender, StiReportDialogResultEventArgs e);
    #endregion
}
