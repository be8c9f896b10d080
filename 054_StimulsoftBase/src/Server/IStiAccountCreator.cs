using System;

namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// Makes the windows and controls of the accounts assembly, which this assembly cannot reference.
    /// </summary>
    public interface IStiAccountCreator
    {
        #region Methods
        IStiAccountControl GetAccountControl(IntPtr intPtr);

        IStiLoginMenuControl GetLoginMenuContol();

        IStiAISearchControl GetAISearchControl();

        IStiCloudSaveWindow GetCloudSaveWindow(IStiReport report, string password, string fileName);

        IStiCloudShareWindow GetCloudShareWindow(IStiReport report, string reportItemKey);

        IStiAuthorizationWindow GetAuthorizationWindow();

        IStiUpdateWindow GetUpdateWindow();

        IStiPublishWindow GetPublishWindow(IStiReport report);

        IStiDialogCenterWindow GetStartedWindow();

        IStiDialogCenterWindow GetTrialDaysLeftWindow();

        IStiChooseSkillLevelWindow GetChooseSkillLevelWindow(StiDesignerSpecification designerSpecification);

        IStiNuGetWindow GetNuGetWindow(StiDataConnector connector);

        IStiCloudOpenWindow GetCloudOpenWindow();

        IStiCustomMapEditorWindow GetCustomMapEditorWindow(string fileData);

        IStiDialogCenterWindow GetNotificationCollectionWindow(StiAccountNotificationCollectionEventArgs accountMessageCollection);

        IStiDialogWindow GetMessageWindow(StiAccountMessageEventArgs accountMessage);

        IStiNuGetDownloader GetNuGetDownloader();

        IStiReportCommandsService GetReportCommandsService();

        IStiOpenGoogleDriveUserControl GetOpenGoogleDriveUserControl(Wpf.SaveLoad.IStiRibbonMenuControl control);

        IStiSaveGoogleDriveUserControl GetSaveGoogleDriveUserControl(Wpf.SaveLoad.IStiRibbonMenuControl control);
        #endregion
    }
}
