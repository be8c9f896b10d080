/*
 * Identifies products by a long-backed enum whose values are implicit, counting up from Ultimate
 * at 0.
 */
namespace Stimulsoft.Accounts.Wpf
{
    public enum StiAccountProductIdent : long
    {
        /// <summary>
        /// Values follow declaration order, so Wpf is 2; inserting a member shifts every later
        /// value.
        /// </summary>
        Ultimate, 
        Net,
        Wpf,
        Web,
        Silverlight,
        Js,
        Java,
        Php,
        NetCore,
        Uwp,
        Flex,
        Blazor,
        BIDesigner,
        DbsJs,
        DbsWin,
        DbsWeb,
        DbsBlazor,
        BIDesktop,
        BIServer,
        BICloud,
        CloudReports,
        CloudDashboards,
        Angular,
        DbsAngular,
        DbsPhp,
        FormsWin,
        FormsWeb,
        FormsJs,
        FormsPhp,
        AppsWin,
        AppsWeb,
        AppsJs,
        AppsPhp,
        CloudForms, 
        CloudApps,
        Avalonia,
        Python,
        DbsPython
    }
}
