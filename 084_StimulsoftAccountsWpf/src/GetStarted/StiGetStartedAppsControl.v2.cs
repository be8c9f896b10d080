/*
 * Builds the panel of app tiles: GetApps chooses which apps to offer, BuildAppsIn turns each into
 * a StiGetStartedAppControlV2, and Localize sets the headings and forwards to every child that
 * implements IStiLocalize. A desktop-app environment gets only the Designer tile; otherwise the
 * Demo tile is added, plus the Designer.JS tile when the developer-designer option is on. The
 * static path helpers decide where each executable is expected and where its installer is saved,
 * which the tiles use to choose between Run and Install.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    [DesignTimeVisible(false)]
    public partial class StiGetStartedAppsControl : System.Windows.Controls.UserControl
    {
        #region Methods
        public StiGetStartedAppsControl()
        {
            this.InitializeComponent();
            // Each tile localizes itself in its own constructor, so this order affects only the
            // two headings here.
            this.Localize();
            this.BuildAppsIn();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // Texts are picked by the IsRu flag directly rather than read from the localization
            // tables.
            this.textBlockAppTitle.Text = StiLocaleHelper.IsRu ? "Приложения" : "Apps";
            this.textBlockAppDescriptionTitle.Text = StiLocaleHelper.IsRu ? "Попробуйте наши другие приложения для работы с данными." : "Try our other applications to process and analyze your data.";

            foreach (var child in this.panelApps.Children)
            {
                // Only children implementing IStiLocalize are updated; the loop assumes nothing
                // else about them.
                if (child is IStiLocalize localize)
                {
                    localize.Localize();
                }
            }
        }

        private void BuildAppsIn()
        {
            // Clearing first means rebuilding never leaves duplicate tiles.
            this.panelApps.Children.Clear();
            foreach (var app in this.GetApps())
            {
                var control = new StiGetStartedAppControlV2(app);
                this.panelApps.Children.Add(control);
            }
        }

        private List<StiGetStartedApp> GetApps()
        {
            var appVersion = StiGetStartedProduct.GetVersion();
            var apps = new List<StiGetStartedApp>();

            // The two branches are exclusive: one tile in desktop mode, one or two otherwise.
            if (StiStimulsoftApps.IsDesktopApp)
            {
                apps.Add(new StiGetStartedApp
                {
                    Name = "Stimulsoft Designer",
                    Icon = StiAccountImages.GetStarted.Designer(),
                    Description1 = StiLocaleHelper.IsRu ? "Создавайте отчеты и внедряйте аналитику " : "Connect your data and edit layout for ",
                    Description2 = StiLocaleHelper.IsRu ? "в ваши приложения" : "reports and analytics",
                    UrlExe = $"https://installers.example/install/Stimulsoft-Designer-{appVersion}.exe",
                    PathApp = GetAppPath($"Stimulsoft Designer {appVersion}", "Designer"),
                    PathAppInstall = GetInstallExePath($"Stimulsoft-Designer-{appVersion}", appVersion)
                });
            }
            else
            {
                apps.Add(new StiGetStartedApp
                {
                    Name = "Stimulsoft Demo",
                    Icon = StiAccountImages.GetStartedSmall.Demo(),
                    Description1 = StiLocaleHelper.IsRu ? "Изучите нашу библиотеку примеров " : "Explore our library of report and ",
                    Description2 = StiLocaleHelper.IsRu ? "отчетов и аналитики" : "dashboard samples",
                    UrlExe = $"https://installers.example/install/Stimulsoft-Demo-{appVersion}.exe",
                    PathApp = GetAppPath($"Stimulsoft Demo {appVersion}", "Demo"),
                    PathAppInstall = GetInstallExePath($"Stimulsoft-Demo-{appVersion}", appVersion)
                });

                // The third tile depends on a designer option read when the panel is built.
                if (Report.StiOptions.Designer.IsDeveloperDesigner)
                {
                    apps.Add(new StiGetStartedApp
                    {
                        Name = "Stimulsoft Designer.JS",
                        Icon = StiAccountImages.GetStartedSmall.DesignerJS(),
                        Description1 = StiLocaleHelper.IsRu ? "Создавайте и используйте отчеты и аналитику " : "Create and publish reports and dashboards for ",
                        Description2 = StiLocaleHelper.IsRu ? "в ваших JS приложениях" : "your JS applications",
                        UrlExe = $"https://installers.example/install/Stimulsoft-Designer-{appVersion}-JS.exe",
                        PathApp = GetAppPath($"Stimulsoft Designer {appVersion}-JS", "Designer"),
                        PathAppInstall = GetInstallExePath($"Stimulsoft-Designer-{appVersion}-JS", appVersion)
                    });
                }
            }

            return apps;
        }

        public static string GetAppPath(string appName, string appExeName)
        {
            // The check is case-insensitive on the exe name: "Demo" resolves under the user's
            // ApplicationData folder, any other name under ProgramFiles, e.g. "Designer" gives
            // ProgramFiles\<appName>\Designer.exe.
            if (appExeName.ToLowerInvariant().EndsWithInvariant("demo"))
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                appName ?? string.Empty,
                $"{appExeName}.exe");
            }

            return System.IO.Path.Combine(
                   Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                   appName ?? string.Empty,
                   $"{appExeName}.exe");
        }

        public string GetInstallExePath(string appName, string version)
        {
            var downLoadsPath = StiKnownFoldersHelper.GetDownloadsPath();
            // Installers are grouped per version, e.g.
            // Downloads\Stimulsoft\Install\<version>\<appName>.exe, so one version's directory
            // holds its installers and their shared total-bytes file.
            var exeDownloadsPath = System.IO.Path.Combine(downLoadsPath, "Stimulsoft", "Install", version);

            var path = System.IO.Path.Combine(exeDownloadsPath, $"{appName}.exe");

            return path;
        }
        #endregion
    }
}
