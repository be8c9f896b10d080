/*
 * Starts the report designer application and turns its command-line arguments into a launch mode.
 * Main first sets up DPI scaling, visual styles and the accounts assembly, and stops if that
 * assembly cannot be loaded. It then sends each argument through a chain of handlers. Each handler
 * that recognises the argument records what it means in static flags and fields, or loads a file
 * into the one shared report. After the loop, the flags choose one mode: the report designer, the
 * style designer, a wizard, or the viewer. The crash handler reads the designer instance that the
 * designer path stores, and saves its report.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Options;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Import;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Win;
using Stimulsoft.Report.Design.Dashboard;

namespace Designer
{
    /// <summary>
    /// Contains the entry point for Report Designer.
    /// </summary>
    public static class StiStart
    {
        #region Fields
        /// <summary>
        /// Starts as true. A successfully loaded report file or a wizard turns it off, and so does
        /// the argument -startscreen=false; the final value goes to the ribbon designer's
        /// constructor.
        /// </summary>
        private static bool isStartScreen = true;
        private const string CloudReportArg = "-cloudreport";
        private const string StoreReportArg = "-storereport=";
        /// <summary>
        /// Holds the text after -storereport=. It stays null unless that argument is given, and is
        /// passed unchanged to the ribbon designer.
        /// </summary>
        private static string storeReportKey;
        /// <summary>
        /// Holds a wizard service type name that the designer runs after loading. It stays null for
        /// -runwizard=blank or when no wizard is asked for.
        /// </summary>
        private static string wizardType;

        /// <summary>
        /// These launch flags are checked after all arguments are parsed, in this order: wizard,
        /// style designer, -run, viewer.
        /// </summary>
        private static bool isRunWizard;
        private static bool isReportViewer;
        private static bool isStyleDesigner;
        private static bool isRUNKey;
        /// <summary>
        /// Holds the cloud item key given by -cloudreport. When it is not null, the viewer loads
        /// that item before showing anything, and the designer receives it in its constructor.
        /// </summary>
        private static string cloudReport;
        #endregion

        /// <summary>
        /// The one report shared by every handler, by the cloud loader and by the launch methods.
        /// The blank dashboard wizard can replace it while arguments are still being parsed.
        /// </summary>
        private static StiReport report;
        /// <summary>
        /// Assigned only on the designer path, just before its message loop starts. It stays null
        /// in viewer and scheduler runs, so the crash handler has nothing to save there.
        /// </summary>
        private static StiRibbonDesigner ribbonDesigner;

        #region Methods
        [STAThread]
        static void Main(string[] args)
        {
            // Registered before anything else, so that failures during startup and parsing also
            // reach the save-and-report handler.
            AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
            
            // If per-monitor DPI awareness cannot be set, the designer falls back to bitmap
            // scaling and does not fail at startup.
            try
            {
                if (StiOptions.Designer.DesignerScale == StiDesignerScaleMode.Auto)
                    StiDpiAwarenessHelper.SetPerMonitorDpiAware();
            }
            catch
            {
                StiOptions.Designer.DesignerScale = StiDesignerScaleMode.Bitmap;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The accounts assembly has to initialise before any report or account setting is
            // used; if it is missing, the user sees a message and the application ends.
            if (!TryToLoadAccountsAssembly())
            {
                StiMessageBox.Show("Unable to load assembly \"Stimulsoft.Accounts.Wpf\"", 
                    "Stimulsoft Designer", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);

                return;
            }

            // Anti-flickering is used only when the application starts with no arguments at all.
            StiWelcomeScreenHelper.AllowAntiFlickeringMode = args == null || args.Length == 0;

            LoadDataMonitorState();
            StiTaskSchedulerSettings.TryToLoadTaskShedulerAssembly();
            // Created before option loading and argument parsing, because file handlers, data
            // registration and wizards all fill this same instance.
            report = new StiReport();

            try
            {
                // Options are loaded before arguments are parsed, so that flags set by arguments,
                // such as -lkey, replace values read from Options.xml.
                LoadDesignerOptions();

                if (args != null && args.Length > 0)
                {
                    // Checked once against the whole array and before the loop, because the
                    // -schedule form depends on the argument count and position. A match runs only
                    // the scheduler or the log viewer and skips the designer.
                    if (ProcessRunSheduler(args)) return;

                    foreach (var arg in args)
                    {
                        // Blank arguments are skipped because every handler below calls string
                        // methods on the argument.
                        if (string.IsNullOrWhiteSpace(arg))
                            continue;

                        // A help switch opens the help page in a browser and ends the application
                        // at once. Arguments after it are not read.
                        if (ProcessRunHelp(arg)) return;
                        // This handler always returns false, so -rundesktop also goes through
                        // every check below it.
                        if (ProcessRunDesktop(arg)) continue;
                        if (ProcessRunWizard(arg)) continue;
                        if (ProcessStartScreen(arg)) continue;
                        if (ProcessCloudItem(arg)) continue;
                        if (ProcessRunWizard(arg)) continue;
                        if (ProcessFriendlyDataKey(report, arg)) continue;
                        if (ProcessAllowAuthorizeWithLicenseKeyKey(arg)) continue;
                        if (ProcessRUNKey(arg)) continue;
                        if (ProcessRunCustomWizard(arg, report)) continue;
                        if (ProcessStore(arg)) continue;
                        // Test File Types
                        if (File.Exists(arg))
                        {
                            if (ProcessFileMrt(arg, report)) continue;
                            if (ProcessFileMrz(arg, report)) continue;
                            if (ProcessFileMrx(arg, report)) continue;
                            if (ProcessFileMdc(arg, report)) continue;
                            if (ProcessFileMdz(arg, report)) continue;
                            if (ProcessFileMdx(arg, report)) continue;
                            if (ProcessFileSts(arg, report)) continue;
                        }
                    }
                }

                // If several modes are requested, this order decides. For example,
                // "-runwizard=standard b.mdc" opens the designer even though the .mdc handler set
                // the viewer flag. An exact -run opens the viewer even if no document was loaded.
                if (isRunWizard)
                    RunReportDesigner(report);
                else if (isStyleDesigner)
                    RunStyleDesignerInReportDesigner(report);
                else if (isRUNKey)
                    RunReportViewer(report);
                else if (isReportViewer)
                    RunReportViewer(report);
                else
                    RunReportDesigner(report);
            }
            catch (StiDashboardNotSupportedException)
            {
                // Catches a dashboard-not-supported error from any step above, such as loading a
                // dashboard file, and shows the dedicated form instead of the designer.
                StiDashboardNotSupportedForm.Run(null);
            }
        }

        /// <summary>
        /// Tries to save the open designer report before showing the error. The error dialog is
        /// owned by the most recently opened form, or has no owner when no form is open.
        /// </summary>
        private static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TrySaveReport();

            var ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                StiExceptionProvider.Show(ex, false, Application.OpenForms.Cast<Form>().LastOrDefault());
            }
        }

        /// <summary>
        /// Settings have to be loaded before the data monitor flag can be read from the DataMonitor
        /// section.
        /// </summary>
        private static void LoadDataMonitorState()
        {
            StiSettings.Load();
            StiDataMonitor.Enable = StiSettings.GetBool("DataMonitor", "EnableDataMonitor");
        }

        /// <summary>
        /// Looks for the accounts DLL next to the running executable, loads it and calls its static
        /// InitWinForms method through reflection. A missing file or type, or any exception,
        /// returns false. A missing method still returns true, because the call is skipped by the
        /// null-conditional invoke.
        /// </summary>
        private static bool TryToLoadAccountsAssembly()
        {
            try
            {
                var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Stimulsoft.Accounts.Wpf.dll");
                if (!File.Exists(path)) 
                    return false;
                
                var assembly = Assembly.LoadFile(path);
                if (assembly == null) 
                    return false;
                
                var accountsType = assembly.GetType("Stimulsoft.Accounts.Wpf.StiAccountData");
                if (accountsType == null) 
                    return false;
                
                var method = accountsType.GetMethod("InitWinForms", BindingFlags.Public | BindingFlags.Static);
                method?.Invoke(null, null);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The relative path is resolved against the current working directory, not the
        /// executable's folder. If the file is absent, the existing defaults are kept.
        /// </summary>
        private static void LoadDesignerOptions()
        {
            if (File.Exists("Options.xml"))
                StiOptions.Load("Options.xml");
        }

        /// <summary>
        /// Handles -startscreen=true and -startscreen=false in any letter case. Without '=' the
        /// argument is not consumed. With an unknown value such as -startscreen=maybe it is
        /// consumed, and the flag stays as it was.
        /// </summary>
        private static bool ProcessStartScreen(string arg)
        {
            if (arg.ToLowerInvariant().StartsWith("-startscreen"))
            {
                var equalIndex = arg.IndexOf('=');
                if (equalIndex == -1) return false;

                switch (arg.Substring(equalIndex + 1).ToLowerInvariant().Trim())
                {
                    case "true":
                        isStartScreen = true;
                        return true;

                    case "false":
                        isStartScreen = false;
                        return true;

                    default:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Acts only on a file that an earlier argument already recorded in ReportFile, for example
        /// after a .sts argument. It deletes that file from disk, marks the report modified and
        /// clears its path. Any I/O error is ignored, and the argument is consumed either way.
        /// </summary>
        private static bool ProcessRunCustomWizard(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().StartsWith("-customwizard"))
            {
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
            return false;
        }

        /// <summary>
        /// Two forms are accepted: exactly two arguments where the first is -schedule, which runs
        /// the task named by the second, or a first argument ending in .schedulerlog, which opens
        /// the log viewer. For example, "-schedule extra more" does not match, because the count is
        /// three.
        /// </summary>
        private static bool ProcessRunSheduler(string[] args)
        {
            if (args.Length == 2 && args[0].ToLowerInvariant() == "-schedule")
            {
                StiTaskSchedulerSettings.Run(args[1]);
                return true;
            }
            else if (args.Length > 0 && args[0].ToLowerInvariant().EndsWith(".schedulerlog"))
            {
                StiTaskSchedulerSettings.RunLogViewer(args[0]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matching is by prefix, so any argument that begins with -h or /h, such as -hide, also
        /// opens the help page.
        /// </summary>
        private static bool ProcessRunHelp(string arg)
        {
            if (arg.ToLowerInvariant().StartsWith("-?") || arg.ToLowerInvariant().StartsWith("/?") ||
                arg.ToLowerInvariant().StartsWith("-h") || arg.ToLowerInvariant().StartsWith("/h") ||
                arg.ToLowerInvariant().StartsWith("-help") || arg.ToLowerInvariant().StartsWith("/help"))
            {
                StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.Help);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records that the application was started from the desktop. It returns false, so the
        /// caller keeps testing the same argument.
        /// </summary>
        private static bool ProcessRunDesktop(string arg)
        {
            if (arg.ToLowerInvariant().StartsWith("-rundesktop"))
            {
                StiStimulsoftApps.IsDesignerRunFromDesktop = true;
                return false;
            }

            return false;
        }

        /// <summary>
        /// Requires the form -runwizard=value. The value is compared case-insensitively after
        /// trimming, and an unknown value leaves the argument for later handlers.
        /// </summary>
        private static bool ProcessRunWizard(string arg)
        {
            if (!arg.ToLowerInvariant().StartsWith("-runwizard")) return false;

            var equalIndex = arg.IndexOf('=');
            if (equalIndex == -1) return false;

            switch (arg.Substring(equalIndex + 1).ToLowerInvariant().Trim())
            {
                case "blank":
                    // A blank start sets only the wizard flag; wizardType stays null, so the
                    // designer opens without running a wizard.
                    isRunWizard = true;

                    return true;

                case "blankdashboard":
                    wizardType = "Stimulsoft.Report.Design.Wizards.StiBlankDashboardWizardService";
                    isRunWizard = true;
                    // Replaces the shared report field with a new dashboard. Anything an earlier
                    // argument loaded into the previous report is dropped, while later handlers
                    // and the launch step use the dashboard.
                    report = StiReport.CreateNewDashboard();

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
        /// Takes the text after the first '=' as a folder path, registers every data set found
        /// there in the report, and then synchronises the dictionary. For example, -data=C:\Data
        /// registers the data found in C:\Data.
        /// </summary>
        private static bool ProcessFriendlyDataKey(StiReport report, string arg)
        {
            if (arg.StartsWithInvariantIgnoreCase("-data="))
            {
                var equalIndex = arg.IndexOf('=');
                if (equalIndex == -1) return false;

                var path = arg.Substring(equalIndex + 1);

                try
                {
                    // A folder that does not exist makes the handler return false, so the argument
                    // continues down the chain.
                    if (!Directory.Exists(path))
                        return false;

                    StiFriendlyData.GetFromFolder(path)?.ForEach(d => report.RegData(d));
                    StiDictionary.DoAutoSynchronize(report);
                }
                catch
                {
                }

                // Exceptions while reading or registering data are swallowed, and the argument
                // still counts as consumed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches only the exact argument -lkey, in any letter case; it allows authorisation with
        /// a license key.
        /// </summary>
        private static bool ProcessAllowAuthorizeWithLicenseKeyKey(string arg)
        {
            if (arg.ToLowerInvariant() == "-lkey")
            {
                StiOptions.Designer.AllowAuthorizeWithLicenseKey = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches only the exact argument -run, in any letter case. Main then opens the viewer,
        /// and the viewer renders the report before showing it.
        /// </summary>
        private static bool ProcessRUNKey(string arg)
        {
            if (arg.ToLowerInvariant() == "-run")
            {
                isRUNKey = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A .mrt file is loaded straight into the shared report, and the start screen is turned
        /// off.
        /// </summary>
        private static bool ProcessFileMrt(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWith(".mrt"))
            {
                isStartScreen = false;
                report.Load(arg);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the -cloudreport prefix, and one more character if the argument contains '='
        /// anywhere. For example, -cloudreport=K7 gives K7 (12 + 1 characters removed), and
        /// -cloudreportK7 also gives K7.
        /// </summary>
        private static bool ProcessCloudItem(string arg)
        {
            if (arg.ToLowerInvariant().StartsWith(CloudReportArg))
            {
                int charsToRemove = CloudReportArg.Length;
                if (arg.Contains("=")) charsToRemove++;
                cloudReport = arg.Substring(charsToRemove);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The prefix test is case-insensitive, but the key is cut from the original text, so its
        /// own letter case is kept. For example, -StoreReport=Ab1 gives Ab1.
        /// </summary>
        private static bool ProcessStore(string arg)
        {
            if (arg.ToLowerInvariant().StartsWith(StoreReportArg))
            {
                storeReportKey = arg.Substring(StoreReportArg.Length);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A .mrz file is a packed report; it loads into the shared report and turns off the start
        /// screen.
        /// </summary>
        private static bool ProcessFileMrz(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".mrz"))
            {
                isStartScreen = false;
                report.LoadPackedReport(arg);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks for a password before loading an encrypted report. If the dialog is cancelled, the
        /// argument is still consumed, but the report stays empty and the start screen setting is
        /// unchanged.
        /// </summary>
        private static bool ProcessFileMrx(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".mrx"))
            {
                using (var formLoadPassword = new StiLoadPasswordForm(arg))
                {
                    if (formLoadPassword.ShowDialog() == DialogResult.OK)
                    {
                        isStartScreen = false;
                        report.LoadEncryptedReport(arg, formLoadPassword.Password);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// A .mdc file is a rendered document rather than a report template, so it loads as a
        /// document and switches the launch to the viewer.
        /// </summary>
        private static bool ProcessFileMdc(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".mdc"))
            {
                report.LoadDocument(arg);
                isReportViewer = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// A packed document loads the same way as .mdc, and also switches the launch to the
        /// viewer.
        /// </summary>
        private static bool ProcessFileMdz(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".mdz"))
            {
                report.LoadPackedDocument(arg);
                isReportViewer = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks for a password for an encrypted document.
        /// </summary>
        private static bool ProcessFileMdx(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".mdx"))
            {
                using (var formLoadPassword = new StiLoadPasswordForm(arg))
                {
                    if (formLoadPassword.ShowDialog() == DialogResult.OK)
                    {
                        report.LoadEncryptedDocument(arg, formLoadPassword.Password);
                    }
                }
                // The viewer flag is set even when the password dialog is cancelled, so the viewer
                // opens with nothing loaded.
                isReportViewer = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads a style file into the report and sets ReportFile to the same path with an .mrt
        /// extension. For example, C:\s\x.sts becomes C:\s\x.mrt, so that a save goes there and the
        /// designer treats the report as already saved.
        /// </summary>
        private static bool ProcessFileSts(string arg, StiReport report)
        {
            if (arg.ToLowerInvariant().EndsWithInvariantIgnoreCase(".sts"))
            {
                report.Styles.Load(arg);
                report.ReportFile = Path.ChangeExtension(arg, "mrt");
                isStyleDesigner = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes sure the viewer control type can be resolved, loads a requested cloud item,
        /// renders the report for -run, and shows it in a window that appears in the taskbar.
        /// </summary>
        private static void RunReportViewer(StiReport report)
        {
            // Check exist StiViewerControl
            var isExistStiViewerControl = false;
            try
            {
                isExistStiViewerControl =
                    StiTypeFinder.GetType("Stimulsoft.Report.Viewer.StiViewerControl, Stimulsoft.Report.Win, Version=2025.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a") != null;
            }
            catch
            {
            }

            // If the viewer control type cannot be found, the method returns with no message, and
            // the application ends.
            if (!isExistStiViewerControl)
            {
                return;
            }

            // Runs only when a -cloudreport argument was given.
            if (cloudReport != null)
            {
                StiAccountSettings.CurrentAccount?.CheckLicense();
                // Runs a message loop until the cloud report is loaded into the shared report, so
                // Render and Show see it.
                if (System.Threading.SynchronizationContext.Current == null)
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // With the Windows Forms synchronization context installed, the dialogs and report
                // loading after each await run on this UI thread.
                var loadTask = OpenRecentCloudFileAsync(cloudReport);
                // Ends the temporary message loop once the load finishes. The loader catches its
                // own exceptions, so this continuation also runs after a failed load.
                loadTask.ContinueWith(t => Application.ExitThread(), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                Application.Run();
            }

            // A report from an .mrt, or from the cloud, is a template, so -run renders it before
            // it is shown; documents are shown as loaded.
            if (isRUNKey)
            {
                report.Render();
            }

            StiOptions.Viewer.Windows.ShowInTaskbar = true;
            report.Show(true);
        }

        /// <summary>
        /// Sets the designer options, registers the import handlers and hands the shared report,
        /// the cloud and store keys and the start screen choice to the ribbon designer.
        /// Application.Run blocks until that form closes.
        /// </summary>
        private static void RunReportDesigner(StiReport report)
        {
            StiDesigner.RunInDesignMode = true;
            StiOptions.Designer.ShowDesignerInTaskbar = true;
            StiOptions.Designer.Ribbon.ShowMainMenuHelp = true;

            InitImports();

            // Stays null unless a wizard argument named a service type.
            StiOptions.Designer.RunSpecificWizardAfterLoad = wizardType;
            // A wizard replaces the start screen, whatever -startscreen asked for.
            if (isRunWizard) isStartScreen = false;
            ribbonDesigner = new StiRibbonDesigner(report, cloudReport, storeReportKey, isStartScreen);
            // A report loaded from a file keeps it (ReportFile), and Save writes it there, as after the open dialog.
            if (!string.IsNullOrEmpty(report.ReportFile)) ribbonDesigner.ReportNeverSaved = false;
            Application.Run(ribbonDesigner);
        }

        /// <summary>
        /// Sets the styles mode option and then goes through the normal designer startup.
        /// </summary>
        private static void RunStyleDesignerInReportDesigner(StiReport report)
        {
            StiOptions.Designer.ShowDesignerInStylesMode = true;

            RunReportDesigner(report);
        }

        /// <summary>
        /// Registers one delegate for each foreign format that the main menu can import. Each
        /// delegate shows any exception and returns null, so a failed import never reaches the menu
        /// code as an exception.
        /// </summary>
        private static void InitImports()
        {
            StiOptions.Designer.MainMenu.ImportActiveReports = bytes =>
            {
                try
                {
                    return StiActiveReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportComponentOneReports = bytes =>
            {
                try
                {
                    return StiComponentOneReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportFastReports = bytes =>
            {
                try
                {
                    return StiFastReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportReportSharpShooter = bytes =>
            {
                try
                {
                    // This import helper takes an extra argument that the other helpers do not,
                    // and always receives true here.
                    return StiReportSharpShooterHelper.Import(bytes, true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportRtf = bytes =>
            {
                try
                {
                    return StiRtfHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportTelerikReports = bytes =>
            {
                try
                {
                    return StiTelerikReportsHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            // Visual FoxPro import takes two byte arrays, the data file and the memo file, in that
            // order.
            StiOptions.Designer.MainMenu.ImportVisualFoxPro = (dataBytes, memoBytes) =>
            {
                try
                {
                    return StiVisualFoxProHelper.Import(dataBytes, memoBytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices = bytes =>
            {
                try
                {
                    return StiReportingServicesHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportXtraReports = bytes =>
            {
                try
                {
                    return StiDevExpressHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportListAndLabel = bytes =>
            {
                try
                {
                    return StiListAndLabelHelper.Import(bytes);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);

                    return null;
                }
            };
        }

        /// <summary>
        /// Does nothing before the designer exists or when it has no report. Otherwise it saves to
        /// the path that the unsaved-report repository gives for the report's name.
        /// </summary>
        private static void TrySaveReport()
        {
            if (ribbonDesigner != null && ribbonDesigner.Report != null)
            {
                var path = StiUnsaveReportRepository.GetReportPath(ribbonDesigner.Report.ReportName);
                ribbonDesigner.Report.Save(path);
            }
        }

        /// <summary>
        /// Loads a cloud item into the shared report field, not into a report passed in. It is used
        /// by the viewer before its window is shown.
        /// </summary>
        public static async Task OpenRecentCloudFileAsync(string itemKey)
        {
            // Returns with no message when there is no signed-in account or no session key.
            if (StiAccountSettings.CurrentAccount == null || StiAccountSettings.CurrentAccount.User == null)
                return;

            if (StiAccountSettings.CurrentAccount.User != null && string.IsNullOrEmpty(StiAccountSettings.CurrentAccount.User.SessionKey))
                return;

            try
            {
                var result = await StiAccountSettings.CurrentAccount.Actions.LoadReportByteArrayAsync(itemKey);

                // A missing result or empty content shows the localized file-not-found message,
                // with the item key filled in.
                if (result?.Content == null)
                {
                    StiMessageBox.Show(string.Format(StiLocalization.Get("Errors", "FileNotFound"), itemKey));
                    return;
                }

                var name = result.Name;
                var bytes = result.Content;

                // The content is checked for encryption, and a password is asked for only when it
                // is encrypted. A cancelled dialog leaves the report unchanged.
                if (StiReport.IsEncryptedFile(bytes))
                {
                    using (var formLoadPassword = new StiLoadPasswordForm())
                    {
                        if (formLoadPassword.ShowDialog() == DialogResult.OK)
                        {
                            report.LoadEncryptedReport(bytes, formLoadPassword.Password);

                            if (StiDesigner.CanDesignerChangeReportFileName)
                                report.ReportFile = name + ".mrx";
                        }
                    }
                }
                else
                {
                    report.Load(bytes);

                    if (StiDesigner.CanDesignerChangeReportFileName)
                        report.ReportFile = name + ".mrt";
                }

                // Adds the item to the recent list, together with whether the loaded report
                // contains a dashboard.
                if (StiOptions.Designer.CanDesignerChangeReportFileName)
                    StiDashboardRecentHelper.Add(report.ContainsDashboard, itemKey, true);
            }
            catch (StiDashboardNotSupportedException e)
            {
                // A report with a dashboard that this build cannot open is logged and gets its own
                // message box, not the general exception dialog.
                StiExceptionExt.Log(e, typeof(StiStart), "Open report...ERROR");

                StiMessageBoxes.ShowDashboardNotSupportedMessageBox(null);
            }
            catch (Exception e)
            {
                // Any other failure is logged and then shown to the user. Nothing is rethrown, so
                // the caller's continuation always runs.
                StiExceptionExt.Log(e, typeof(StiStart), "Open report...ERROR");

                StiExceptionProvider.Show(e);
            }
        }
        #endregion
    }
}
