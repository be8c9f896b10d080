/*
 * A ribbon save menu with WinForms mode, reset, localization and a way to show the cloud; it
 * raises ReportSavedToCloud through its own delegate type.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public delegate void StiReportSavedToCloudEventHandler(object sender, StiReportSavedToCloudEventArgs e);

    public interface IStiRibbonSaveMenuControl
    {
        void InitWinFormsMode();

        void ResetState();

        void Localize();

        void ShowStimulsoftCloud();

        event StiReportSavedToCloudEventHandler ReportSavedToCloud;
    }
}
