using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.QuickButtons;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents the WPF report designer window.
    /// </summary>
	public partial class StiWpfDesigner : RibbonWindow, IStiDesigner
	{
        #region Fields.Static
        /// <summary>
        /// Gets or sets a value showing whether the designer will be running in Design Mode.
        /// </summary>
        public static bool RunInDesignMode
        {
            // Every static property here reads and writes StiOptions.Designer, so a change affects
            // all designer instances in the process, not only this window.
            get
            {
                return StiOptions.Designer.RunInDesignMode;
            }
            set
            {
                StiOptions.Designer.RunInDesignMode = value;
            }
        }

        /// <summary>
        /// Gets or sets a value allowing or blocking changed report file name in dialogs.
        /// </summary>
        public static bool CanDesignerChangeReportFileName
        {
            // Stored in StiOptions.Designer, so the value is shared by every designer in the
            // process.
            get
            {
                return StiOptions.Designer.CanDesignerChangeReportFileName;
            }
            set
            {
                StiOptions.Designer.CanDesignerChangeReportFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets designer's window state.
        /// </summary>
        public static FormWindowState DesignerWindowState
        {
            // Read once in the constructor to set the initial WindowState; changing it afterwards
            // does not affect windows that are already open.
            get
            {
                return StiOptions.Designer.DesignerWindowState;
            }
            set
            {
                StiOptions.Designer.DesignerWindowState = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the windows designer will be shown in taskbar.
        /// </summary>
        public static bool ShowDesignerInTaskbar
        {
            // Read in the constructor and copied into ShowInTaskbar, so it only affects windows
            // created after it is set.
            get
            {
                return StiOptions.Designer.ShowDesignerInTaskbar;
            }
            set
            {
                StiOptions.Designer.ShowDesignerInTaskbar = value;
            }
        }

        /// <summary>
        /// Gets or sets a value showing whether the preview will be shown in Mdi mode.
        /// </summary>
        public static bool ShowPreviewInMdi
        {
            get
            {
                return StiOptions.Designer.ShowPreviewInMdi;
            }
            set
            {
                StiOptions.Designer.ShowPreviewInMdi = value;
            }
        }

        /// <summary>
        /// Gets or sets value which indicates,whether to save the 'Docking panels' configuration to disk when closing a designer form.
        /// </summary>
        public static bool DontSaveDockingPanelsConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveDockingPanelsConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveDockingPanelsConfig = value;
            }
        }

        /// <summary>
        /// Gets or sets value which indicates,whether to save designer configuration to disk when closing a designer form.
        /// </summary>
        public static bool DontSaveDesignerConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveDesignerConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveDesignerConfig = value;
            }
        }

        /// <summary>
        /// Gets or sets value which indicates,whether to save editor configuration to disk when closing a designer form.
        /// </summary>
        public static bool DontSaveEditorConfig
        {
            get
            {
                return StiOptions.Designer.DontSaveEditorConfig;
            }
            set
            {
                StiOptions.Designer.DontSaveEditorConfig = value;
            }
        }

        /// <summary>
        /// Gets or sets a value showing whether the designer, when closes, asks about saving a report.
        /// </summary>
        public static bool DontAskSaveReport
        {
            get
            {
                return StiOptions.Designer.DontAskSaveReport;
            }
            set
            {
                StiOptions.Designer.DontAskSaveReport = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of a standard 'Dockings Panels' configuration.
        /// </summary>
        public static string DefaultDockingPanelsConfigPath
        {
            // These path properties only store the value in StiOptions.Designer; how a null or
            // empty path is treated is decided by the code that reads StiOptions.
            get
            {
                return StiOptions.Designer.DefaultDockingPanelsConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultDockingPanelsConfigPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of the standard configuration of WPF designer.
        /// </summary>
        public static string DefaultDesignerConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultDesignerConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultDesignerConfigPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of directory with report templates.
        /// </summary>
        public static string DefaultTemplatesPath
        {
            get
            {
                return StiOptions.Designer.DefaultTemplatesPath;
            }
            set
            {
                StiOptions.Designer.DefaultTemplatesPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of standard configuration in the form of  WPF designer.
        /// </summary>
        public static string DefaultRibbonDesignerConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultRibbonDesignerConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultRibbonDesignerConfigPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of ToolboxSetup configuration.
        /// </summary>
        public static string DefaultToolboxSetupConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultToolboxSetupConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultToolboxSetupConfigPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path of toolbar configuration, located above the ribbon panel.
        /// </summary>
        public static string DefaultRibbonDesignerQatConfigPath
        {
            get
            {
                return StiOptions.Designer.DefaultRibbonDesignerQatConfigPath;
            }
            set
            {
                StiOptions.Designer.DefaultRibbonDesignerQatConfigPath = value;
            }
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the configuration path of the designer standard.
        /// </summary>
        /// <returns>The path to the configuration.</returns>
        public static string GetDefaultDesignerConfigPath()
        {
            // The static path getters pass straight through to StiWpfDesignerControl, so both
            // designer classes report the same paths.
            return StiWpfDesignerControl.GetDefaultDesignerConfigPath();
        }

        /// <summary>
        /// Returns a standard configuration path of docking panels.
        /// </summary>
        /// <returns>The path to the configuration.</returns>
        public static string GetDefaultDockingPanelsConfigPath()
        {
            return StiWpfDesignerControl.GetDefaultDockingPanelsConfigPath();
        }

        /// <summary>
        /// Gets a standard configuration of docking panels in the form of WPF.
        /// </summary>
        /// <returns>The path to the configuration.</returns>
        public static string GetDefaultRibbonDockingPanelsConfigPath()
        {
            return StiWpfDesignerControl.GetDefaultRibbonDockingPanelsConfigPath();
        }

        /// <summary>
        /// Gets the standard path to the configuration of the Quick Access Toolbar.
        /// </summary>
        /// <returns>The path to the configuration.</returns>
        public static string GetDefaultRibbonQatConfigPath()
        {
            return StiWpfDesignerControl.GetDefaultRibbonQatConfigPath();
        }
        #endregion

        #region Events.Static
        /// <summary>
        /// Occurs when the designer loads.
        /// </summary>
        public static event EventHandler LoadingDesigner
        {
            // The static events hold no handler list of their own: add and remove forward to
            // StiOptions.Engine.GlobalEvents. A handler therefore fires for every designer in the
            // process and stays referenced until it is removed.
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the designer is loaded.
        /// </summary>
        public static event EventHandler LoadedDesigner
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadedDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadedDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the designer closes.
        /// </summary>
        public static event CancelEventHandler ClosingDesigner
        {
            // The CancelEventHandler lets a subscriber set Cancel; how that is honoured is decided
            // by the code that raises the event.
            add
            {
                StiOptions.Engine.GlobalEvents.ClosingDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.ClosingDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the designer has closed.
        /// </summary>
        public static event EventHandler ClosedDesigner
        {
            add
            {
                StiOptions.Engine.GlobalEvents.ClosedDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.ClosedDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the report in the designer is saved.
        /// </summary>
        public static event StiSavingObjectEventHandler SavingReport
        {
            // Maps to SavingReportInDesigner; the public event name differs from the GlobalEvents
            // name it forwards to.
            add
            {
                StiOptions.Engine.GlobalEvents.SavingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the report in the designer has saved.
        /// </summary>
        public static event EventHandler SavedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.SavedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs while the report is loading in designer.
        /// </summary>
        public static event StiLoadingObjectEventHandler LoadingReport
        {
            // Forwards to LoadingReportInDesigner. The start screen path only raises the loaded
            // event itself, through InvokeLoadedReportInDesigner.
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the report has loaded in designer.
        /// </summary>
        public static event EventHandler LoadedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs when the report in the designer is required to create.
        /// </summary>
        public static event StiCreatingObjectEventHandler CreatingReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.CreatingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.CreatingReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs after the report was created.
        /// </summary>
        public static event EventHandler CreatedReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.CreatedReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.CreatedReportInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs while the page is saving in designer.
        /// </summary>
        public static event EventHandler SavingPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.SavingPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.SavingPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs while the page is loading in designer.
        /// </summary>
        public static event EventHandler LoadingPage
        {
            add
            {
                StiOptions.Engine.GlobalEvents.LoadingPageInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.LoadingPageInDesigner -= value;
            }
        }

        /// <summary>
        /// Occurs before the report is viewed from designer.
        /// </summary>
        public static event EventHandler PreviewingReport
        {
            add
            {
                StiOptions.Engine.GlobalEvents.PreviewingReportInDesigner += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.PreviewingReportInDesigner -= value;
            }
        }

        #endregion
	}
}
