/*
 * Starts the WinForms report designer application. It first tries to initialize an accounts
 * assembly found beside the executable, then loads Options.xml. Each command-line argument then
 * goes through a chain of handlers that either set mode flags or load a file into one shared
 * StiReport. The static wizardType and flag fields carry what the handlers found to the dispatch
 * at the end of Main, which opens the report designer (ribbon or classic, possibly in styles mode
 * or with a wizard) or the report viewer. Any exception that reaches Main after the accounts step
 * is shown through StiExceptionProvider, and then Main returns.
 */
namespace Designer.WinForms
{
    #region Using

    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Stimulsoft.Base;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Controls;

    #endregion

    public static class StiStart
    {
        #region Fields

        /// <summary>
        /// Full type name of the wizard service the designer runs after loading; it stays null for
        /// "-runwizard=blank" or when no wizard argument is given, and the designer then opens
        /// without a wizard.
        /// </summary>
        private static string wizardType;
        /// <summary>
        /// Mode flags set by the argument handlers and read once by the dispatch in Main; when
        /// several are set, Main's if/else order decides which one wins.
        /// </summary>
        private static bool isRunWizard;
        private static bool isReportViewer;
        private static bool isStyleDesigner;
        private static bool isSDKey;
        private static bool isRUNKey;

        #endregion

        #region Main

        /// <summary>
        /// WinForms dialogs and the designer need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Reflection keeps the accounts assembly optional: if the file, type or method is
            // absent, or the call throws, the empty catch lets startup continue.
            try
            {
                string pathWpf = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Stimulsoft.Accounts.Wpf.dll");
                if (File.Exists(pathWpf))
                {
                    Type type = Assembly.LoadFile(pathWpf).GetType("Stimulsoft.Accounts.Wpf.StiAccountData");
                    if (type != null)
                    {
                        MethodInfo method = type.GetMethod("InitWinForms", BindingFlags.Public | BindingFlags.Static);
                        if (method != null)
                            method.Invoke(null, null);
                    }
                }
            }
            catch { }

            // Both calls must come before any form is created, including the password dialogs the
            // .mrx and .mdx handlers may show during argument processing.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Every argument handler works on this one report, so data sources, styles and loaded
            // files from several arguments all end up on the same object.
            StiReport report = new StiReport();
            try
            {
                LoadDesignerOptions();

                if (args != null && args.Length > 0)
                {
                    foreach (string arg in args)
                    {
                        // The && chain short-circuits: each handler returns true once it has
                        // consumed the argument, so later handlers are skipped. Key handlers run
                        // first, and file handlers run only if File.Exists passes. Example:
                        // "-runwizard=Chart" is consumed by ProcessRunWizard, and an existing
                        // "a.MRT" falls through to ProcessFileMrt. An argument naming a missing
                        // file is silently ignored.
                        if (!string.IsNullOrWhiteSpace(arg) && !ProcessRunWizard(arg)
                            && !ProcessFriendlyDataKey(report, arg) && !ProcessSDKey(arg) && !ProcessRUNKey(arg)
                            && !ProcessRunCustomWizard(arg, report) && File.Exists(arg)
                            && !ProcessFileMrt(arg, report) && !ProcessFileMrz(arg, report) && !ProcessFileMrx(arg, report)
                            && !ProcessFileMdc(arg, report) && !ProcessFileMdz(arg, report) && !ProcessFileMdx(arg, report))
                        {
                            // Reached only for an existing file that no other handler claimed; its
                            // result is not used, so a file with an unknown extension is ignored.
                            ProcessFileSts(arg, report);
                        }
                    }
                }

                // Dispatch priority: a wizard request beats -sd, which beats a .sts file, then
                // -run, then a loaded document; with none of these set, the plain designer opens.
                if (isRunWizard)
                {
                    RunReportDesigner(report);
                }
                else if (isSDKey)
                {
                    RunStyleDesigner(report);
                }
                else if (isStyleDesigner)
                {
                    RunStyleDesignerInReportDesigner(report);
                }
                else if (isRUNKey)
                {
                    RunReportViewer(report);
                }
                else if (isReportViewer)
                {
                    RunReportViewer(report);
                }
                else
                {
                    RunReportDesigner(report);
                }
            }
            catch (Exception e)
            {
                // The second argument is passed as false; after the error is shown, Main returns
                // and the process ends.
                StiExceptionProvider.Show(e, false);
            }
        }

        #endregion

        #region Methods.Args

        /// <summary>
        /// Consumes any argument starting with "-customwizard", whatever follows. If ReportFile
        /// names an existing file, that file is deleted, ReportFile is cleared and the report is
        /// flagged modified, so the designer later treats the report as never saved. Failures while
        /// doing this are swallowed.
        /// </summary>
        private static bool ProcessRunCustomWizard(string arg, StiReport report)
        {
            if (!arg.ToLowerInvariant().StartsWith("-customwizard"))
                return false;

            if (report != null && !string.IsNullOrEmpty(report.ReportFile) && File.Exists(report.ReportFile))
            {
                try
                {
                    report.IsModified = true;
                    File.Delete(report.ReportFile);
                    report.ReportFile = string.Empty;
                }
                catch
                {
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts "-runwizard=&lt;kind&gt;", where kind is matched case-insensitively. Without '='
        /// or with an unknown kind it returns false, so the argument continues down the chain.
        /// Example: "-RunWizard=Label" gives substring "Label", lowered to "label", which selects
        /// the label wizard service.
        /// </summary>
        private static bool ProcessRunWizard(string arg)
        {
            if (!arg.ToLowerInvariant().StartsWith("-runwizard"))
                return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            switch (arg.Substring(pos + 1).ToLowerInvariant())
            {
                case "blank":
                    isRunWizard = true;
                    return true;

                case "standard":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiStandardWizardService";
                    isRunWizard = true;
                    return true;

                case "masterdetail":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiMasterDetailWizardService";
                    isRunWizard = true;
                    return true;

                case "label":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiLabelWizardService";
                    isRunWizard = true;
                    return true;

                case "crosstab":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiCrossTabWizardService";
                    isRunWizard = true;
                    return true;

                case "chart":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiChartWizardService";
                    isRunWizard = true;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The "-data=" prefix already contains '=', so pos is always found and path is everything
        /// after it. A missing directory returns false and lets the argument fall through.
        /// Otherwise each data source read from the folder is registered on the report, and any
        /// exception is swallowed while the argument still counts as consumed.
        /// </summary>
        private static bool ProcessFriendlyDataKey(StiReport report, string arg)
        {
            if (!arg.StartsWithInvariantIgnoreCase("-data="))
                return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            var path = arg.Substring(pos + 1);
            try
            {
                if (!Directory.Exists(path))
                    return false;

                var dsList = StiFriendlyData.GetFromFolder(path);
                if (dsList != null) dsList.ForEach(report.RegData);
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Only the exact key "-sd" in any case matches; it requests the style designer.
        /// </summary>
        private static bool ProcessSDKey(string arg)
        {
            if (arg.ToLowerInvariant() != "-sd")
                return false;

            isSDKey = true;
            return true;
        }

        /// <summary>
        /// Only the exact key "-run" in any case matches; it makes the viewer render the report
        /// before showing it.
        /// </summary>
        private static bool ProcessRUNKey(string arg)
        {
            if (arg.ToLowerInvariant() != "-run")
                return false;

            isRUNKey = true;
            return true;
        }

        /// <summary>
        /// The .mrt, .mrz and .mrx handlers load report templates and leave the mode flags alone,
        /// so the designer opens unless another argument chose a different mode.
        /// </summary>
        private static bool ProcessFileMrt(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrt"))
                return false;

            report.Load(arg);
            return true;
        }

        private static bool ProcessFileMrz(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrz"))
                return false;

            report.LoadPackedReport(arg);
            return true;
        }

        /// <summary>
        /// If the password dialog is cancelled, nothing is loaded, yet the argument is still
        /// consumed.
        /// </summary>
        private static bool ProcessFileMrx(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrx"))
                return false;

            using (var formPassword = new StiLoadPasswordForm())
            {
                formPassword.FileName = arg;
                if (formPassword.ShowDialog() == DialogResult.OK)
                {
                    report.LoadEncryptedReport(arg, formPassword.Password);
                }
            }

            return true;
        }

        /// <summary>
        /// The .mdc, .mdz and .mdx handlers load documents and set isReportViewer, which sends the
        /// report to the viewer instead of the designer.
        /// </summary>
        private static bool ProcessFileMdc(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdc"))
                return false;

            report.LoadDocument(arg);
            isReportViewer = true;
            return true;
        }

        private static bool ProcessFileMdz(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdz"))
                return false;

            report.LoadPackedDocument(arg);
            isReportViewer = true;
            return true;
        }

        private static bool ProcessFileMdx(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdx"))
                return false;

            using (var formPassword = new StiLoadPasswordForm())
            {
                formPassword.FileName = arg;
                if (formPassword.ShowDialog() == DialogResult.OK)
                {
                    report.LoadEncryptedDocument(arg, formPassword.Password);
                }
            }

            // The viewer flag is set even when the password dialog was cancelled and nothing was
            // loaded.
            isReportViewer = true;
            return true;
        }

        /// <summary>
        /// Loads the styles into the report and points ReportFile at the same path with an .mrt
        /// extension, so "C:\s\a.sts" becomes "C:\s\a.mrt". RunReportDesigner then treats the
        /// report as already saved, and Save writes to that .mrt path.
        /// </summary>
        private static bool ProcessFileSts(string arg, StiReport report)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".sts"))
                return false;

            report.Styles.Load(arg);
            report.ReportFile = Path.ChangeExtension(arg, "mrt");
            isStyleDesigner = true;
            return true;
        }

        #endregion

        #region Methods.Load, Save

        /// <summary>
        /// The relative path is resolved against the current working directory, not the
        /// executable's folder, so the options apply only when the program is started from a folder
        /// that holds Options.xml.
        /// </summary>
        private static void LoadDesignerOptions()
        {
            if (File.Exists("Options.xml"))
            {
                StiOptions.Load("Options.xml");
            }
        }

        #endregion

        #region Methods.Run

        /// <summary>
        /// If the viewer control type cannot be found, the method returns without showing anything,
        /// and the process ends because no message loop is started.
        /// </summary>
        private static void RunReportViewer(StiReport report)
        {
            bool hasViewer = false;
            try
            {
                hasViewer = StiTypeFinder.GetType("Stimulsoft.Report.Viewer.StiViewerControl, Stimulsoft.Report.Win, Version=2017.2.4.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a") != null;
            }
            catch
            {
            }

            if (!hasViewer)
                return;

            // Only "-run" triggers rendering; documents loaded by the .mdc, .mdz and .mdx handlers
            // are shown as loaded.
            if (isRUNKey)
            {
                report.Render();
            }

            StiOptions.Viewer.Windows.ShowInTaskbar = true;

            report.Show(true);
        }

        /// <summary>
        /// Sets the designer options, registers the import callbacks and the wizard, then blocks in
        /// Application.Run until the designer window closes.
        /// </summary>
        private static void RunReportDesigner(StiReport report)
        {
            Stimulsoft.Report.Design.StiDesigner.RunInDesignMode = true;
            StiOptions.Designer.ShowDesignerInTaskbar = true;
            StiOptions.Designer.Ribbon.ShowMainMenuHelp = true;

            InitImports();

            StiOptions.Designer.RunSpecificWizardAfterLoad = wizardType;

            // IsRibbonGuiEnabled selects between the ribbon designer and the classic designer;
            // both take the shared report.
            var designer = StiOptions.Windows.IsRibbonGuiEnabled()
                ? new Stimulsoft.Report.Design.StiRibbonDesigner(report)
                : new Stimulsoft.Report.Design.StiDesigner(report);
            // A report loaded from a file keeps it (ReportFile), and Save writes it there, as after the open dialog.
            if (!string.IsNullOrEmpty(report.ReportFile)) designer.ReportNeverSaved = false;

            Application.Run(designer);
        }

        /// <summary>
        /// The styles-mode option must be set before RunReportDesigner constructs the designer.
        /// </summary>
        private static void RunStyleDesignerInReportDesigner(StiReport report)
        {
            StiOptions.Designer.ShowDesignerInStylesMode = true;
            RunReportDesigner(report);
        }

        private static void RunStyleDesigner(StiReport report)
        {
            // The style designer edits the styles in the designer's property grid (it takes the designer
            // from the report), so it opens over the report designer in styles mode.
            RunStyleDesignerInReportDesigner(report);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the designer's main-menu import callbacks. Each one wraps an import helper so
        /// that a failed import shows the exception and returns null instead of propagating into
        /// the designer.
        /// </summary>
        private static void InitImports()
        {
            StiOptions.Designer.MainMenu.ImportActiveReports = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiActiveReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportComponentOneReports = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiComponentOneReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportFastReports = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiFastReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportReportSharpShooter = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiReportSharpShooterHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportRtf = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiRtfHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportTelerikReports = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiTelerikReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            // Visual FoxPro import takes two byte arrays, the data file and the memo file, passed
            // unchanged to the helper.
            StiOptions.Designer.MainMenu.ImportVisualFoxPro = (dataBytes, memoBytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiVisualFoxProHelper.Import(dataBytes, memoBytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices = (bytes) =>
            {
                try
                {
                    return Stimulsoft.Report.Import.StiReportingServicesHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e, false);
                }
                return null;
            };
        }
        #endregion
    }
}
