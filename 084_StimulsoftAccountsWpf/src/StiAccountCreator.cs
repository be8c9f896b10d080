/*
 * A factory that gives the account layer concrete WPF windows, controls and services behind its
 * interfaces; each method builds a new instance on every call, and the class keeps no state.
 * Methods that take an IntPtr pass that handle straight to the control or client they create.
 * Methods that take an IStiReport cast it to StiReport with as, so a different implementation
 * arrives as null. A few members give no usable object at all.
 */
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.CloudDrive.Google;
using Stimulsoft.Accounts.Wpf.Exceptions;
using Stimulsoft.Accounts.Wpf.GetStarted;
using Stimulsoft.Accounts.Wpf.Items;
using Stimulsoft.Accounts.Wpf.Items.Components;
using Stimulsoft.Accounts.Wpf.Map;
using Stimulsoft.Accounts.Wpf.Notifications;
using Stimulsoft.Accounts.Wpf.NuGet;
using Stimulsoft.Accounts.Wpf.Profile;
using Stimulsoft.Accounts.Wpf.Publish;
using Stimulsoft.Accounts.Wpf.Search;
using Stimulsoft.Accounts.Wpf.Services;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Accounts.Wpf
{
    public sealed class StiAccountCreator : IStiAccountCreator
    {
        /// <summary>
        /// Always throws NotSupportedException, so callers must not ask this factory for a
        /// dashboard viewer control.
        /// </summary>
        public IStiWpfDashboardViewerControl GetWpfDashboardViewerControl(IStiReport report, int startPage)
        {
            throw new NotSupportedException();
        }

        public IStiAccountControl GetAccountControl(IntPtr intPtr)
        {
            return new StiAccountControl(intPtr);
        }

        public IStiNotificationsControl GetNotificationsControl(IntPtr intPtr)
        {
            return new StiNotificationItemsMenuControl(intPtr);
        }

        public IStiNotificationMenuControl GetNotificationMenuControl(IntPtr intPtr)
        {
            return new StiNotificationsMenuControl(intPtr);
        }

        public IStiLoginMenuControl GetLoginMenuContol()
        {
            return new StiLoginMenuControl();
        }

        public IStiAccountLoginMenuControl GetAccountLoginMenuControl()
        {
            return new StiAccountLoginMenuControl();
        }

        public IStiAISearchControl GetAISearchControl()
        {
            return new StiAISearchControl();
        }

        /// <summary>
        /// Always returns null, so callers must handle a missing share menu.
        /// </summary>
        public IStiShareMenuControl GetShareMenuControl(object viewer)
        {
            return null;
        }

        /// <summary>
        /// The report is cast with as, so a report that is not an StiReport reaches the window as
        /// null; the password and file name pass through unchanged.
        /// </summary>
        public IStiCloudSaveWindow GetCloudSaveWindow(IStiReport report, string password, string fileName)
        {
            return new StiCloudSaveWindow(report as StiReport, password, fileName);
        }

        public IStiCloudShareWindow GetCloudShareWindow(IStiReport report, string reportItemKey)
        {
            return new StiCloudShareWindow(report as StiReport, reportItemKey);
        }

        public IStiAuthorizationWindow GetAuthorizationWindow()
        {
            return new StiAuthorizationWindow();
        }

        /// <summary>
        /// The subscriptions, change-password and profile windows all come back as the general
        /// IStiDialogWindow, so callers tell them apart only by which method they called.
        /// </summary>
        public IStiDialogWindow GetSubscriptionsWindow()
        {
            return new StiSubscriptionsWindow();
        }

        public IStiDialogWindow GetChangePasswordWindow()
        {
            return new StiChangePasswordWindow();
        }

        public IStiUpdateWindow GetUpdateWindow()
        {
            return new StiUpdateWindow();
        }

        public IStiDialogWindow GetProfileWindow()
        {
            return new StiProfileWindow();
        }

        public IStiPublishWindow GetPublishWindow(IStiReport report)
        {
            return new StiPublishWindow(report as StiReport);
        }

        public IStiGetStartedControl GetStartedControl(IntPtr intPtr)
        {
            return new StiGetStartedControl(intPtr);
        }

        public IStiDialogCenterWindow GetStartedWindow()
        {
            return new StiGetStartedWindow();
        }

        public IStiDialogCenterWindow GetTrialDaysLeftWindow()
        {
            return new StiTrialDaysLeftWindow();
        }

        /// <summary>
        /// The skill-level window that the sign-up page shows while the user has chosen none.
        /// </summary>
        public IStiChooseSkillLevelWindow GetChooseSkillLevelWindow(Base.StiDesignerSpecification designerSpecification)
        {
            return new StiChooseSkillLevelWindow(designerSpecification);
        }

        /// <summary>
        /// The data connector goes to the NuGet data packages window, which is the implementation
        /// behind IStiNuGetWindow.
        /// </summary>
        public IStiNuGetWindow GetNuGetWindow(StiDataConnector connector)
        {
            return new StiNuGetDataPackagesWindow(connector);
        }

        public IStiCloudOpenControl GetCloudOpenControl(IntPtr intPtrOwner)
        {
            return new StiCloudOpenControl(intPtrOwner);
        }

        public IStiCloudOpenWindow GetCloudOpenWindow()
        {
            return new StiCloudOpenWindow();
        }

        /// <summary>
        /// The custom map editor interface is filled by the map generator window, which receives
        /// the file data string.
        /// </summary>
        public IStiCustomMapEditorWindow GetCustomMapEditorWindow(string fileData)
        {
            return new StiCustomMapGeneratorWindow(fileData);
        }

        public IStiDialogCenterWindow GetNotificationCollectionWindow(Base.Server.StiAccountNotificationCollectionEventArgs accountMessageCollection)
        {
            return new StiNotificationCollectionWindow(accountMessageCollection);
        }

        public IStiDialogWindow GetMessageWindow(Base.Server.StiAccountMessageEventArgs accountMessage)
        {
            return new StiMessageWindow(accountMessage);
        }

        public IStiNuGetDownloader GetNuGetDownloader()
        {
            return new StiNuGetDownloader();
        }

        public IStiReportCommandsService GetReportCommandsService()
        {
            return new StiReportCommandsService();
        }

        public IStiUnsaveReportWindow GetUnsaveReportWindow()
        {
            return new StiUnsaveReportWindow();
        }

        /// <summary>
        /// The Google Drive open and save controls receive the ribbon menu control they belong to.
        /// </summary>
        public IStiOpenGoogleDriveUserControl GetOpenGoogleDriveUserControl(IStiRibbonMenuControl control)
        {
            return new StiOpenGoogleDriveUserControl(control);
        }

        public IStiSaveGoogleDriveUserControl GetSaveGoogleDriveUserControl(IStiRibbonMenuControl control)
        {
            return new StiSaveGoogleDriveUserControl(control);
        }

        /// <summary>
        /// resourceTypes is cast directly rather than with as, so anything other than a
        /// List&lt;StiResourceType&gt; throws InvalidCastException, while null passes through the
        /// cast.
        /// </summary>
        public IStiUploadGoogleDriveWindow GetUploadGoogleDriveWindow(object resourceTypes)
        {
            return new StiUploadGoogleDriveWindow((List<StiResourceType>)resourceTypes);
        }

        /// <summary>
        /// For any owner handle, the cloud drive client is the Google Drive client.
        /// </summary>
        public IStiCloudDriveClient GetCloudDriveClient(IntPtr intPtr)
        {
            return new StiGoogleDriveClient(intPtr);
        }
    }
}
