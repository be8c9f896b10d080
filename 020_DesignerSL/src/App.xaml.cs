/*
 * Sets up the application. At startup it reads the optional webUri, ReportGuid and Theme init
 * parameters and builds the MainPage with them. It then makes that page the root visual and starts
 * loading the server configuration. Unhandled exceptions are marked handled and shown through
 * StiExceptionProvider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Blocks;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SLDesign;

namespace Designer.SL
{
    public sealed partial class App : Application
    {
        public App()
        {
            this.Startup += this.ApplicationStartup;
            this.UnhandledException += ApplicationUnhandledException;

            this.InitializeComponent();
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            string webUri = null;
            string reportGuid = null;

            // A missing key leaves the matching value null, and with no parameters at all none of
            // them is set.
            if (e.InitParams.Count > 0)
            {
                if (e.InitParams.ContainsKey("webUri"))
                    webUri = e.InitParams["webUri"];
                if (e.InitParams.ContainsKey("ReportGuid"))
                    reportGuid = e.InitParams["ReportGuid"];
                if (e.InitParams.ContainsKey("Theme"))
                    MainPage.SetThemeName((StiSilverlightThemes)Enum.Parse(typeof(StiSilverlightThemes), e.InitParams["Theme"], true));
            }

            var mainPage = new MainPage {ReportGuid = reportGuid};
            mainPage.designer.WebUri = webUri;
            this.RootVisual = mainPage;
            // LoadConfiguration only starts an asynchronous request, so startup returns before any
            // configuration or report arrives.
            mainPage.LoadConfiguration();
        }

        private static void ApplicationUnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the Silverlight application running after the
            // error dialog is shown.
            e.Handled = true;
            StiExceptionProvider.Show(e.ExceptionObject, null);
        }
    }
}
