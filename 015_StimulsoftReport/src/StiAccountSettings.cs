/*
 * Declares the account abstraction behind the login, cloud, publishing and update UI. IStiAccount
 * supplies license checks, logout, the current user and factory methods for each control or
 * window, and raises UserInfoChanged through InvokeUserInfoChanged.
 * StiAccountSettings.CurrentAccount holds the single account that callers reach statically, and it
 * stays null until something assigns it. The window interfaces share a ShowDialog pair, one
 * overload taking an IntPtr, and both return a nullable bool.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report.RestClient;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.ServerAccount;
using Stimulsoft.Report.RestClient.Engine;

namespace Stimulsoft.Report
{
    internal interface IStiAccount
    {
        void CheckLicense();

        void Logout();

        IStiLoginControl GetLoginContol();

        IStiCloudFolderManagerControl GetCloudFolderManagerControl();

        IStiShareMenuControl GetShareMenuControl(IStiViewerControl viewer);
        
        IStiSubscriptionsWindow GetSubscriptionsWindow();

        IStiChangePasswordWindow GetChangePasswordWindow();

        IStiUpdateWindow GetUpdateWindow();

        IStiProfileWindow GetProfileWindow();

        IStiPublishWindow GetPublishWindow(StiReport report);

        IStiAuthorizationWindow GetAuthorizationWindow();

        IStiCloudSaveWindow GetCloudSaveWindow(StiReport report);
                
        IStiNuGetWindow GetNuGetWindow(StiDataConnector connector);

        void InvokeUserInfoChanged();
        IStiAccountUser User { get; set; }

        event EventHandler UserInfoChanged;
        
    }

    internal static class StiAccountSettings
    {
        /// <summary>
        /// A process-wide static slot with a public setter, so every caller sees whatever account
        /// was assigned last.
        /// </summary>
        public static IStiAccount CurrentAccount { get; set; }
    }

    public interface IStiAuthorizationWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }

    public interface IStiChangePasswordWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }

    public interface IStiCloudFolderManagerControl
    {
        event EventHandler SelectedReportChanged;

        StiReport SelectedReport { get; set; }

        void Refresh();
    }

    public interface IStiLoginControl
    {
        /// <summary>
        /// Write-only: callers can set the 2016 style flag but cannot read it back.
        /// </summary>
        bool IsUseStyle2016 { set; }

        void Localize();
    }

    public interface IStiNuGetWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);

        bool IsDownloaded { get; }
    }

    public interface IStiProfileWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }

    public interface IStiPublishWindow
    {
        bool IsNeedToCheck { get; set; }

        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }

    public interface IStiSubscriptionsWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }

    public interface IStiUpdateWindow
    {
        bool? ShowDialog();
        bool? ShowDialog(IntPtr intPtr);
    }
}
