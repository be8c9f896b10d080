/*
 * Drives a WPF dialog that turns a report into sample integration code or a downloadable package
 * for one of several target platforms. On load it checks the report on a background thread, then
 * restores the last choices from settings. Each option-change handler funnels into Build, which
 * recomputes which controls are visible or selectable, syncs the connection and parameter options,
 * and regenerates the code preview. GetBuilder maps the current platform, language, framework and
 * code-tab choices onto one cached builder object, and the BuilderOptions getter refreshes a
 * single shared options object from the controls each time it is read. Publishing runs the builder
 * on a BackgroundWorker and writes the returned bytes to a file the user picks; closing saves the
 * choices back to settings, and the lockBuild flag keeps Build inert until the window has loaded.
 */
using Newtonsoft.Json;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Resolver;
using NuGet.Versioning;
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Publish;
using Stimulsoft.Report.Publish.Builders;
using Stimulsoft.Report.Publish.Helpers;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32;

namespace Stimulsoft.Accounts.Publish
{
    public partial class StiPublishWindow : StiWindow, IStiPublishWindow
    {
        #region Properties
        /// <summary>
        /// Whether the options column is shown for project packages. It is toggled by the show/hide
        /// button and restored from and saved to settings; standalone publishing shows the options
        /// regardless (see Build).
        /// </summary>
        private bool IsShowOptions { get; set; } = true;

        /// <summary>
        /// The report being published; read by every builder, by the report checks, and by the
        /// dashboard-specific visibility rules in Build.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Last builder returned by GetBuilder; reused while its concrete type still matches the
        /// selection, and cancelled by the Cancel button and when the window closes.
        /// </summary>
        private StiBuilder builder;
        /// <summary>
        /// The "Auto" localization choice created by BuildLocalization; null until that runs, and
        /// it stays null when the localization folder is missing or holds no xml files, so every
        /// use tests for null.
        /// </summary>
        private PublishRadioButton buttonAutoLocalizaton;
        /// <summary>
        /// Fallback localization choice checked when the Auto choice is hidden while checked: the
        /// button of the "en" file if one exists, otherwise the first file listed.
        /// </summary>
        private PublishRadioButton buttonDefaultLocalizaton;
        /// <summary>
        /// Package id reported by the current code builder; cleared on each BuildCode and used to
        /// form the package page address for the NuGet link and copy menu.
        /// </summary>
        private string nuGetId;
        /// <summary>
        /// Set once in the constructor from the designer's own license key; when true the
        /// per-platform trial notice stays hidden and the designer-wide trial text is shown
        /// instead.
        /// </summary>
        private bool isTrialDesigner;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes controls, picks icon variants for the screen scale, localizes texts and
        /// flags a trial designer; option state is not restored here but in This_Loaded, after the
        /// report checks pass.
        /// </summary>
        public StiPublishWindow(StiReport report)
        {
            InitializeComponent();
            StiWindowHelper.LoadStateWindow(this);

            // Each icon exists in two variants: the plain one is shown only at 100% system
            // scaling, the _x2 one at every other scale, so exactly one of each pair is visible.
            this.imageCodeCopy.Visibility = this.imageMenuCodeCopy.Visibility = this.imageMenuNuGetCopy.Visibility = this.imageWarning.Visibility = To(StiScale.Id == SystemScaleID.Pt100);
            this.imageCodeCopy_x2.Visibility = this.imageMenuCodeCopy_x2.Visibility = this.imageMenuNuGetCopy_x2.Visibility = this.imageWarning_x2.Visibility = To(StiScale.Id != SystemScaleID.Pt100);

            this.report = report;

            Localize();

            // The native window handle exists only from SourceInitialized on, so the title-bar
            // buttons can be removed in this handler rather than directly in the constructor.
            this.SourceInitialized += (x, y) =>
            {
                WindowExtensions.HideMinimizeAndMaximizeButtons(this);
            };

            this.isTrialDesigner = StiLicenseKeyValidator.IsTrial(StiLicense.LicenseKey);
            this.textTrialDesigner.Visibility = To(isTrialDesigner);
        }
        #endregion

        #region IStiPublishWindow override
        /// <summary>
        /// Set to true only by the Read More link on the error panel just before closing, so the
        /// caller can tell after the dialog returns that the user asked to see the report check
        /// results.
        /// </summary>
        public bool IsNeedToCheck { get; set; } = false;

        /// <summary>
        /// Explicit interface implementation that forwards to the standard modal Window.ShowDialog,
        /// so callers holding only the interface get plain modal behaviour without native owner
        /// handling.
        /// </summary>
        bool? IStiPublishWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the dialog modally, centered on the given point and owned by a native window
        /// handle. Example: center (800, 600) with a 1000 by 700 window places the top-left corner
        /// at (300, 250).
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {       
            this.Left = centerOwner.X - (this.Width / 2);
            this.Top = centerOwner.Y - (this.Height / 2);

            // WindowInteropHelper.Owner lets a native, non-WPF window own this dialog, keeping it
            // above that window; it has to be set before ShowDialog is called.
            var source = new WindowInteropHelper(this);
            source.Owner = intPtr;

            return ShowDialog();
        }

        /// <summary>
        /// Same as the overload above, but leaves placement to WPF by centering on the screen
        /// instead of on a given point.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            var source = new WindowInteropHelper(this);
            source.Owner = intPtr;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            return ShowDialog();
        }

        /// <summary>
        /// Fills every caption and tooltip from the localization tables. Labels shown apart from
        /// their input have any colon stripped. Called once from the constructor.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Buttons", "Publish");
            this.textPlatform.Text = StiLocalizationExt.Get("Publish", "DeployReportPlatform").Replace(":", "");
            this.textPublishType.Text = StiLocalizationExt.Get("Publish", "PublishType").Replace(":", "");
            this.itemPublishTypeProject.Content = StiLocalizationExt.Get("Publish", "PublishTypeProject");
            this.itemPublishTypeStandalone.Content = StiLocalizationExt.Get("Publish", "PublishTypeStandalone");
            this.checkIncludeLibrariesToStandalone.Content = StiLocalizationExt.Get("Publish", "IncludeLibrariesToStandalone");
            // The caption is a format string; here it is filled with NuGet, and Build later swaps
            // the argument between NuGet and Maven depending on the platform.
            this.checkGetLibrariesFromNuGet.Content = string.Format(StiLocalizationExt.Get("Publish", "GetLibrariesFrom"), "NuGet");
            this.textJavaScriptFramework.Text = StiLocalizationExt.Get("Publish", "JavaScriptFramework").Replace(":", "");
            this.textLoadReport.Text = StiLocalizationExt.Get("Publish", "LoadReport").Replace(":", "");
            this.itemLoadReportFile.Content = StiLocalizationExt.Get("Publish", "LoadReportFile");
            this.itemLoadReportString.Content = StiLocalizationExt.Get("Publish", "LoadReportString");
            this.itemLoadReportHyperlink.Content = StiLocalizationExt.Get("Publish", "LoadReportHyperlink");
            this.itemLoadReportStream.Content = StiLocalizationExt.Get("Publish", "LoadReportStream");
            this.itemLoadReportByteArray.Content = StiLocalizationExt.Get("Publish", "LoadReportByteArray");
            this.itemLoadReportResource.Content = StiLocalizationExt.Get("Publish", "LoadReportResource");
            this.itemLoadReportClass.Content = StiLocalizationExt.Get("Publish", "LoadReportClass");
            this.itemLoadReportAssembly.Content = StiLocalizationExt.Get("Publish", "LoadReportAssembly");
            this.checkUseCompilationCache.Content = StiLocalizationExt.Get("Publish", "UseCompilationCache");
            this.checkIncludeReportPackedStringToCode.Content = StiLocalizationExt.Get("Publish", "IncludeReportPackedStringToCode");
            this.textAction.Text = StiLocalizationExt.Get("Publish", "ReportAction").Replace(":", "");
            this.itemActionShow.Content = StiLocalizationExt.Get("Publish", "ActionShow").Replace(":", "");
            this.itemActionExport.Content = StiLocalizationExt.Get("Publish", "ActionExport").Replace(":", "");
            this.itemActionDesign.Content = StiLocalizationExt.Get("Publish", "ActionDesign").Replace(":", "");
            this.checkFullScreenViewer.Content = StiLocalizationExt.Get("Publish", "FullScreenViewer");
            this.checkUseWpfDesignerV2.Content = StiLocalizationExt.Get("Publish", "UseWpfDesignerV2");
            this.textExportFormat.Text = StiLocalizationExt.Get("Publish", "ExportFormat").Replace(":", "");
            this.itemExportFormatData.Content = StiLocalizationExt.Get("Publish", "ExportFormatData");
            this.itemExportFormatImage.Content = StiLocalizationExt.Get("Publish", "ExportFormatImage");
            this.textExportFormatData.Text = StiLocalizationExt.Get("Publish", "ExportFormatDataType").Replace(":", "");
            this.textExportFormatImage.Text = StiLocalizationExt.Get("Publish", "ExportFormatImageType").Replace(":", "");
            this.radioConnectionsFromReport.Content = StiLocalizationExt.Get("Publish", "ConnectionsFromReport");
            this.radioConnectionsReplace.Content = StiLocalizationExt.Get("Publish", "ConnectionsReplace");
            this.radioConnectionsRegData.Content = StiLocalizationExt.Get("Publish", "ConnectionsRegData");
            this.checkRegDataSynchronize.Content = StiLocalizationExt.Get("Publish", "RegDataSynchronize");
            this.checkRegDataOnlyForPreview.Content = StiLocalizationExt.Get("Publish", "RegDataOnlyForPreview");
            this.radioParametersFromReport.Content = StiLocalizationExt.Get("Publish", "ParametersFromReport");
            // One localized template yields both parameter captions: with an empty argument for
            // the general replace option and with a "PHP " prefix for the PHP-only one. Build
            // refills the general caption with "JS " when PHP is the platform.
            this.radioParametersReplace.Content = string.Format(StiLocalizationExt.Get("Publish", "ParametersReplace"), string.Empty);
            this.radioParametersReplacePhp.Content = string.Format(StiLocalizationExt.Get("Publish", "ParametersReplace"), "PHP ");
            this.radioParametersRequestFromUser.Content = StiLocalizationExt.Get("Publish", "ParametersRequestFromUser");
            this.checkIncludeLicenseKey.Content = StiLocalizationExt.Get("Publish", "IncludeLicenseKey");
            this.itemLicenseKeyTypeString.Content = StiLocalizationExt.Get("Publish", "LicenseKeyTypeString");
            this.itemLicenseKeyTypeFile.Content = StiLocalizationExt.Get("Publish", "LicenseKeyTypeFile");
            this.checkIncludeLocalization.Content = StiLocalizationExt.Get("Publish", "IncludeLocalization");
            this.checkIncludeFonts.Content = StiLocalizationExt.Get("Publish", "IncludeFonts");
            this.checkIncludeUITheme.Content = StiLocalizationExt.Get("Publish", "IncludeUITheme");
            this.textThemeStyle.Text = StiLocalizationExt.Get("Publish", "ThemeStyle").Replace(":", "");
            this.textThemeBackground.Text = StiLocalizationExt.Get("Publish", "ThemeBackground").Replace(":", "");
            this.checkUseCompressedScripts.Content = StiLocalizationExt.Get("Publish", "UseCompressedScripts");
            this.labelAngularVersion.Text = $"{StiLocalizationExt.Get("Publish", "Use")} Angular";
            this.checkUseLatestVersion.Content = StiLocalizationExt.Get("Publish", "UseLatestVersion");
            this.checkEmbedAllDataToResources.Content = StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources");
            this.textTrialDesigner.Text = StiLocalizationExt.Get("Publish", "TrialVersion");
            this.textTrial.Text = StiLocalizationExt.Get("Publish", "TrialVersion");
            this.groupConnections.Header = StiLocalizationExt.Get("Publish", "GroupConnections");
            this.groupParameters.Header = StiLocalizationExt.Get("Publish", "GroupParameters");
            this.groupAddons.Header = StiLocalizationExt.Get("Publish", "GroupAddons");
            this.menuItemCodeCopy.Header = StiLocalizationExt.Get("Publish", "Copy");
            this.panelCodeCopy.ToolTip = StiLocalizationExt.Get("Publish", "Copy");
            this.buttonLoadReportShowMore.ToolTip = StiLocalizationExt.Get("Publish", "ShowMore");
            this.buttonExportFormatShowMore.ToolTip = StiLocalizationExt.Get("Publish", "ShowMore");
            this.buttonClose.Content = StiLocalizationExt.Get("Publish", "Close");
            this.buttonCancel.Content = StiLocalizationExt.Get("Publish", "Cancel");
            this.textErrorsReadMore.Text = StiLocalizationExt.Get("Publish", "ReadMore");
            this.labelErrors.Text = StiLocalizationExt.Get("Publish", "ReportErrors");

            this.checkIncludeLibrariesToStandalone.ToolTip = StiLocalizationExt.Get("Publish", "IncludeLibrariesToStandaloneToolTip");
            this.checkGetLibrariesFromNuGet.ToolTip = StiLocalizationExt.Get("Publish", "GetLibrariesFromToolTip");
            this.checkUseCompilationCache.ToolTip = StiLocalizationExt.Get("Publish", "UseCompilationCacheToolTip");
            this.checkIncludeReportPackedStringToCode.ToolTip = StiLocalizationExt.Get("Publish", "IncludeReportPackedStringToCodeToolTip");
            this.checkFullScreenViewer.ToolTip = StiLocalizationExt.Get("Publish", "FullScreenViewerToolTip");
            this.checkUseWpfDesignerV2.ToolTip = StiLocalizationExt.Get("Publish", "UseWpfDesignerV2ToolTip");
            this.checkEmbedAllDataToResources.ToolTip = StiLocalizationExt.Get("Publish", "EmbedAllDataToResourcesToolTip");
            this.checkRegDataOnlyForPreview.ToolTip = StiLocalizationExt.Get("Publish", "RegDataOnlyForPreviewToolTip");
            this.checkRegDataSynchronize.ToolTip = StiLocalizationExt.Get("Publish", "RegDataSynchronizeToolTip");
            this.checkUseLatestVersion.ToolTip = StiLocalizationExt.Get("Publish", "UseLatestVersionToolTip");
            this.checkIncludeLicenseKey.ToolTip = StiLocalizationExt.Get("Publish", "IncludeLicenseKeyToolTip");
            this.checkIncludeLocalization.ToolTip = StiLocalizationExt.Get("Publish", "IncludeLocalizationToolTip");
            this.checkIncludeFonts.ToolTip = StiLocalizationExt.Get("Publish", "IncludeFontsToolTip");
            this.checkIncludeUITheme.ToolTip = StiLocalizationExt.Get("Publish", "IncludeUIThemeToolTip");
            this.checkUseCompressedScripts.ToolTip = StiLocalizationExt.Get("Publish", "UseCompressedScriptsToolTip");
            this.itemPublishTypeProject.ToolTip = StiLocalizationExt.Get("Publish", "PublishTypeProjectToolTip");
            this.itemPublishTypeStandalone.ToolTip = StiLocalizationExt.Get("Publish", "PublishTypeStandaloneToolTip");

            this.radioConnectionsFromReport.ToolTip = StiLocalizationExt.Get("Publish", "ConnectionsFromReportToolTip");
            this.radioConnectionsReplace.ToolTip = StiLocalizationExt.Get("Publish", "ConnectionsReplaceToolTip");
            this.radioConnectionsRegData.ToolTip = StiLocalizationExt.Get("Publish", "ConnectionsRegDataToolTip");

            this.radioParametersFromReport.ToolTip = StiLocalizationExt.Get("Publish", "ParametersFromReportToolTip");
            this.radioParametersReplace.ToolTip = StiLocalizationExt.Get("Publish", "ParametersReplaceToolTip");
            this.radioParametersReplacePhp.ToolTip = StiLocalizationExt.Get("Publish", "ParametersReplaceToolTip");
            this.radioParametersRequestFromUser.ToolTip = StiLocalizationExt.Get("Publish", "ParametersRequestFromUserToolTip");
        }

        /// <summary>
        /// Backing store for BuilderOptions; created once and then mutated in place, so every
        /// builder constructed by GetBuilder is given this same instance.
        /// </summary>
        private StiBuilderOptions builderOptions;
        /// <summary>
        /// Each read rewrites every field from the current control state, so the object is a
        /// snapshot of the UI at the moment of the read. Reading it calls all the getters below;
        /// Build reads it (for localization, standalone libraries and theme) before BuildCode,
        /// which also refreshes the shared options object.
        /// </summary>
        private StiBuilderOptions BuilderOptions
        {
            get
            {
                if (this.builderOptions == null)
                {
                    this.builderOptions = new StiBuilderOptions();
                }

                this.builderOptions.PlatformType = GetPlatformType();
                this.builderOptions.IncludeLicenseKey = GetCheckedState(this.checkIncludeLicenseKey);
                this.builderOptions.LicenseKeyType = GetLicenseKeyType();
                this.builderOptions.IncludeLocalization = GetCheckedState(this.checkIncludeLocalization);
                this.builderOptions.AutoLocalization = GetCheckedState(this.buttonAutoLocalizaton);
                this.builderOptions.Localization = GetLocalization();
                this.builderOptions.IncludeUITheme = GetCheckedState(this.checkIncludeUITheme);
                this.builderOptions.ThemeStyle = GetThemeStyle().ToString();
                this.builderOptions.ThemeBackground = GetThemeBackground().ToString();
                this.builderOptions.ReportAction = GetReportActionType();
                this.builderOptions.ExportFormat = GetExportFormat();
                this.builderOptions.LanguageType = GetLanguageType();
                this.builderOptions.LoadReportSource = GetLoadReportSource();
                this.builderOptions.UseCompilationCache = GetCheckedState(this.checkUseCompilationCache);
                // These two pass false so the checkbox's own visibility is ignored and only
                // collapsed parent panels can force them off; a checked box that Build has just
                // hidden still counts here.
                this.builderOptions.DictionarySynchronize = GetCheckedState(this.checkRegDataSynchronize, false);
                this.builderOptions.RegDataOnlyForPreview = GetCheckedState(this.checkRegDataOnlyForPreview, false);
                this.builderOptions.FullScreenViewer = GetCheckedState(this.checkFullScreenViewer);
                // .NET Core projects always take their libraries from NuGet, whatever the checkbox
                // says; Build also hides that checkbox for .NET Core.
                this.builderOptions.GetLibrariesFromNuGet = GetCheckedState(this.checkGetLibrariesFromNuGet) || 
                    GetPlatformType() == StiPlatformType.NetCore;
                this.builderOptions.IncludeReportPackedStringToCode = GetCheckedState(this.checkIncludeReportPackedStringToCode);
                this.builderOptions.UseWpfDesignerV2 = GetCheckedState(this.checkUseWpfDesignerV2);
                this.builderOptions.IncludeFonts = GetCheckedState(this.checkIncludeFonts);
                this.builderOptions.UseCompressedScripts = GetCheckedState(this.checkUseCompressedScripts);
                this.builderOptions.IncludeStandaloneLibs = GetCheckedState(this.checkIncludeLibrariesToStandalone);
                this.builderOptions.JavaScriptFrameworkType = GetJavaScriptFrameworkType();                
                this.builderOptions.BlazorFrameworkType = GetBlazorFrameworkType();
                this.builderOptions.AngularVersion = GetAngularVersion();
                // Always true from this dialog; during publishing, progress comes back through the
                // builder's ProgressChanged event and is shown by UpdateProgress.
                this.builderOptions.DownloadPackagesAsync = true;
                this.builderOptions.EmbedAllDataToResources = GetCheckedState(this.checkEmbedAllDataToResources);
                // Both lists are the lazily created shared lists whose items the connection and
                // parameter handlers mutate, so usage choices made in the UI reach the options
                // through these references.
                this.builderOptions.Connections = this.ReportConnections;
                this.builderOptions.Parameters = this.ReportParameters;

                return this.builderOptions;
            }
        }

        /// <summary>
        /// Package page address on the public NuGet gallery for the id reported by the code
        /// builder; null when the current builder reported none, which both NuGet handlers treat as
        /// nothing to do.
        /// </summary>
        private string NuGetUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(this.nuGetId))
                    return "https://www.nuget.org/packages/" + this.nuGetId;

                return null;
            }
        }
        #endregion
        #region Properties.Connections
        /// <summary>
        /// Extracted from the report only once per window; the list and its items live for the
        /// dialog's lifetime, so Usage edits made through the connection options persist across
        /// platform switches.
        /// </summary>
        private List<StiReportConnection> reportConnections;
        private List<StiReportConnection> ReportConnections
        {
            get
            {
                if (this.reportConnections == null)
                {
                    this.reportConnections = StiConnectionsHelper.GetFrom(report);
                }

                return this.reportConnections;
            }
        }
        #endregion
        #region Properties.Parameters
        /// <summary>
        /// Same lazy, one-time extraction as the connections, for the report's parameters; Usage
        /// edits persist for the dialog's lifetime.
        /// </summary>
        private List<StiReportParameter> reportParameters;
        private List<StiReportParameter> ReportParameters
        {
            get
            {
                if (this.reportParameters == null)
                {
                    this.reportParameters = StiParametersHelper.GetFrom(report);
                }

                return this.reportParameters;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Shared handler for the option controls and for every radio button created at runtime; it
        /// only rebuilds the UI and the code preview.
        /// </summary>
        private void CheckedChanged(object sender, RoutedEventArgs e)
        {
            Build();
        }

        /// <summary>
        /// Rebuilds first, then refreshes the three code-tab captions with the file name each
        /// builder would generate. Each caption call goes through GetBuilder with a fixed code type
        /// and can replace the cached builder, so afterwards the cache matches the last caption
        /// computed (Script) until the next GetBuilder call.
        /// </summary>
        private void LanguageCheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckedChanged(sender, e);
            // Build does nothing while lockBuild is true, and the captions are skipped too, so
            // nothing runs before the window has loaded.
            if (lockBuild) return;

            this.itemCodeHtml.Content = GetCodeTabCaption(StiCodeType.HTML);
            this.itemCodeCode.Content = GetCodeTabCaption(StiCodeType.Code);
            this.itemCodeScript.Content = GetCodeTabCaption(StiCodeType.Script);
        }

        /// <summary>
        /// Angular version changes are handled like a platform change because they can switch
        /// between the Angular CLI builder and the regular Angular builder in GetBuilder.
        /// </summary>
        private void comboAngularVersion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PlatformCheckedChanged(sender, null);
        }

        /// <summary>
        /// A platform change runs the full chain: rebuild, tab captions, then checks the first
        /// visible code tab in the order HTML, Script, Code. Example: for WinForms only the Code
        /// tab is visible, so Code gets checked.
        /// </summary>
        private void PlatformCheckedChanged(object sender, RoutedEventArgs e)
        {
            LanguageCheckedChanged(sender, e);
            if (lockBuild) return;

            if (itemCodeHtml.Visibility == Visibility.Visible)
            {
                this.itemCodeHtml.IsChecked = true;
            }
            else if (itemCodeScript.Visibility == Visibility.Visible)
            {
                this.itemCodeScript.IsChecked = true;
            }
            else
            {
                this.itemCodeCode.IsChecked = true;
            }
        }

        /// <summary>
        /// Writes the usage chosen in the connection option radios onto the connection attached to
        /// the checked connection button, then rebuilds. Only the first checked button is updated,
        /// and when several conditions hold, the later assignment wins.
        /// </summary>
        private void ConnectionCheckedChanged(object sender, RoutedEventArgs e)
        {
            foreach (RadioButton button in this.panelConnections.Children)
            {
                if (button.IsChecked == true)
                {
                    // Each connection button carries its StiReportConnection in Tag, set by
                    // BuildConnections; every child of panelConnections is cast as a RadioButton
                    // holding such a tag.
                    var connection = (StiReportConnection)button.Tag;

                    if (this.radioConnectionsFromReport.IsChecked == true) connection.Usage = StiConnectionUsageType.FromReport;
                    if (this.radioConnectionsReplace.IsChecked == true) connection.Usage = StiConnectionUsageType.Replace;

                    // Reg-data usage further depends on which data format sub-option is checked;
                    // XML is tested before JSON.
                    if (this.radioConnectionsRegData.IsChecked == true)
                    {
                        if (this.itemRegDataXml.IsChecked == true) connection.Usage = StiConnectionUsageType.RegDataXml;
                        else if (this.itemRegDataJson.IsChecked == true) connection.Usage = StiConnectionUsageType.RegDataJson;
                        if (this.itemRegDataBusinessObject.IsChecked == true) connection.Usage = StiConnectionUsageType.RegDataBusinessObject;
                    }

                    break;
                }
            }

            Build();
        }

        /// <summary>
        /// Same pattern for parameters: the checked parameter button's StiReportParameter, taken
        /// from its Tag, receives the usage chosen in the parameter option radios.
        /// </summary>
        private void ParameterCheckedChanged(object sender, RoutedEventArgs e)
        {
            foreach (RadioButton button in this.panelParameters.Children)
            {
                if (button.IsChecked == true)
                {
                    var parameter = (StiReportParameter)button.Tag;

                    if (this.radioParametersFromReport.IsChecked == true) parameter.Usage = StiParameterUsageType.FromReport;
                    if (this.radioParametersReplace.IsChecked == true) parameter.Usage = StiParameterUsageType.Replace;
                    if (this.radioParametersReplacePhp.IsChecked == true) parameter.Usage = StiParameterUsageType.ReplacePhp;
                    if (this.radioParametersRequestFromUser.IsChecked == true) parameter.Usage = StiParameterUsageType.RequestFromUser;

                    break;
                }
            }

            Build();
        }

        /// <summary>
        /// Reveals every radio button directly inside the show-more button's WrapPanel, then
        /// removes the panel's last child, which is the show-more button because it is always added
        /// last. Without that button UpdatePanelItems no longer treats the panel as collapsible, so
        /// the rare items stay visible in later builds.
        /// </summary>
        private void ButtonShowMore_Click(object sender, RoutedEventArgs e)
        {
            var panel = (sender as Button).Parent as WrapPanel;
            if (panel != null)
            {
                foreach (UIElement child in panel.Children)
                {
                    if (child is RadioButton)
                    {
                        child.Visibility = Visibility.Visible;
                    }
                }

                // Only direct RadioButton children were made visible above; radio buttons in
                // nested panels keep their visibility.
                panel.Children.RemoveAt(panel.Children.Count - 1);
            }

            Build();
        }

        private void ButtonShowHideOptions_Click(object sender, RoutedEventArgs e)
        {
            IsShowOptions = !IsShowOptions;

            Build();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancellation is delegated to the builder; the publish worker then completes and,
            // seeing IsCancelled, skips the save dialog.
            this.builder?.Cancel();
        }

        /// <summary>
        /// Opens the package page only when the current code builder reported an id.
        /// </summary>
        private void HyperlinkNuGet_Click(object sender, RoutedEventArgs e)
        {
            if (this.NuGetUrl != null)
            {
                Process.Start(NuGetUrl);
            }
        }

        private void MenuItemNuGetCopyClick(object sender, RoutedEventArgs e)
        {
            if (this.NuGetUrl != null)
            {
                Clipboard.SetText(NuGetUrl);
            }
        }

        /// <summary>
        /// Copies the selected code, or the whole code when the selection is empty or whitespace
        /// only.
        /// </summary>
        private void MenuItemCodeCopy_Click(object sender, RoutedEventArgs e)
        {
            var text = this.textBoxCode.SelectedText;

            Clipboard.SetText(string.IsNullOrWhiteSpace(text) ? this.textBoxCode.Text : text);
        }

        /// <summary>
        /// The error panel is visible at this point, so This_Closed skips saving settings; the
        /// caller reads IsNeedToCheck after the dialog returns.
        /// </summary>
        private void ButtonErrorsReadMore_Click(object sender, RoutedEventArgs e)
        {
            IsNeedToCheck = true;
            Close();
        }

        /// <summary>
        /// Progress can be raised off the UI thread while publishing; UpdateProgress marshals the
        /// text update itself.
        /// </summary>
        private void Builder_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Runs the report checks on a BackgroundWorker so compiling the report does not block the
        /// UI, then, on the UI thread, either shows the error panel or restores the saved choices
        /// and performs the first real build. Build is unlocked first so that option changes made
        /// while restoring take effect.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            lockBuild = false;

            List<StiCheck> checks = null;
            var worker = new BackgroundWorker();
            worker.DoWork += (s, args) =>
            {
                // Runs on a thread-pool thread and must not touch any control. A null result means
                // there is no report.
                checks = GetChecksReport();
            };
            // RunWorkerCompleted is raised on the UI thread because the worker was started from
            // it, so controls can be updated here.
            worker.RunWorkerCompleted += (s, args) =>
            {
                bool hasErrors = false;
                // Without a report the window closes right away; setting hasErrors also stops the
                // rest of this handler from restoring settings on the closing window.
                if (checks == null)
                {
                    hasErrors = true;
                    Close();
                }
                else
                {
                    // Any check with Error status blocks publishing; other statuses do not.
                    foreach (var check in checks)
                    {
                        if (check.Status == StiCheckStatus.Error)
                            hasErrors = true;
                    }
                }

                // With errors, the progress indicator is replaced by the error panel and no
                // settings are restored; This_Closed later sees the visible error panel and skips
                // saving.
                if (hasErrors)
                {
                    this.progressMain.IsActive = false;
                    this.progressMain.Visibility = Visibility.Collapsed;
                    this.gridErrors.Visibility = Visibility.Visible;
                    return;
                }

                StiSettings.Load();
                IsShowOptions = StiSettings.GetBool(this.Name, "IsShowOptions", true);

                this.progressMain.IsActive = false;
                this.progressMain.Visibility = Visibility.Collapsed;
                this.panelPlatforms.Visibility = Visibility.Visible;
                this.panelFooter.Visibility = Visibility.Visible;

                // Each panel's selection is stored as the index of its checked radio button,
                // counted across nested panels. Missing keys fall back to index 0; SetIndex also
                // makes the restored choice visible even if it is a rare item.
                SetIndex(this.panelPlatform, StiSettings.GetInt(this.Name, "Platform", 0, false));
                SetIndex(this.panelBlazorFramework, StiSettings.GetInt(this.Name, "BlazorFramework", 0, false));
                SetIndex(this.panelJavaScriptFramework, StiSettings.GetInt(this.Name, "JavaScriptFramework", 0, false));
                SetIndex(this.panelAngularVersion, StiSettings.GetInt(this.Name, "AngularVersion", 0, false));
                SetIndex(this.panelPublishType, StiSettings.GetInt(this.Name, "PublishType", 0, false));
                SetIndex(this.panelLanguage, StiSettings.GetInt(this.Name, "Language", 0, false));
                SetIndex(this.panelLoadReport, StiSettings.GetInt(this.Name, "LoadReport", 0, false));
                SetIndex(this.panelAction, StiSettings.GetInt(this.Name, "Action", 0, false));
                SetIndex(this.panelExportFormat, StiSettings.GetInt(this.Name, "ExportFormat", 0, false));
                SetIndex(this.panelExportFormatData, StiSettings.GetInt(this.Name, "ExportFormatData", 0, false));
                SetIndex(this.panelExportFormatImage, StiSettings.GetInt(this.Name, "ExportFormatImage", 0, false));
                // The localization default is the currently checked index, which is -1 while no
                // localization buttons exist, and SetIndex ignores -1.
                SetIndex(this.panelLocalization, StiSettings.GetInt(this.Name, "Localization", GetIndex(this.panelLocalization), false));
                SetIndex(this.panelThemeStyle, StiSettings.GetInt(this.Name, "ThemeStyle", 0, false));
                SetIndex(this.panelThemeBackground, StiSettings.GetInt(this.Name, "ThemeBackground", 0, false));
                SetIndex(this.panelLicenseKeyType, StiSettings.GetInt(this.Name, "LicenseKeyType", 0, false));

                this.checkUseCompilationCache.IsChecked = StiSettings.GetBool(this.Name, "UseCompilationCache");
                this.checkIncludeLibrariesToStandalone.IsChecked = StiSettings.GetBool(this.Name, "IncludeLibrariesToStandalone");
                this.checkIncludeLicenseKey.IsChecked = StiSettings.GetBool(this.Name, "IncludeLicenseKey");
                this.checkIncludeLocalization.IsChecked = StiSettings.GetBool(this.Name, "IncludeLocalization");
                this.checkIncludeFonts.IsChecked = StiSettings.GetBool(this.Name, "IncludeFonts");
                this.checkIncludeUITheme.IsChecked = StiSettings.GetBool(this.Name, "IncludeUITheme");
                // Defaults differ per option: getting libraries from NuGet and WPF designer V2
                // default to checked, the others to unchecked.
                this.checkGetLibrariesFromNuGet.IsChecked = StiSettings.GetBool(this.Name, "GetLibrariesFromNuGet", true);
                this.checkIncludeReportPackedStringToCode.IsChecked = StiSettings.GetBool(this.Name, "IncludeReportPackedStringToCode");
                this.checkFullScreenViewer.IsChecked = StiSettings.GetBool(this.Name, "FullScreenViewer");
                this.checkUseWpfDesignerV2.IsChecked = StiSettings.GetBool(this.Name, "UseWpfDesignerV2", true);
                this.checkUseCompressedScripts.IsChecked = StiSettings.GetBool(this.Name, "UseCompressedScripts");
                this.checkUseLatestVersion.IsChecked = StiSettings.GetBool(this.Name, "UseLatestVersion");
                this.checkEmbedAllDataToResources.IsChecked = StiSettings.GetBool(this.Name, "EmbedAllDataToResources");
                // The Angular version combo is restored by its text, defaulting to "4".
                this.comboAngularVersion.Text = StiSettings.GetStr(this.Name, "AngularVersion", "4");

                // Build runs first so visibility and selections settle, then the platform handler
                // selects a visible code tab and refreshes the tab captions.
                Build();
                PlatformCheckedChanged(this, new RoutedEventArgs());
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancels any running publish, then stores every choice unless the error panel is showing,
        /// so a failed check or publish does not overwrite the stored choices. Settings are
        /// reloaded before writing and saved once at the end, followed by the window placement.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.builder?.Cancel();

            if (this.gridErrors.Visibility == Visibility.Visible) return;

            StiSettings.Load();
            StiSettings.Set(this.Name, "IsShowOptions", IsShowOptions);
            StiSettings.Set(this.Name, "Platform", GetIndex(this.panelPlatform), false);
            StiSettings.Set(this.Name, "BlazorFramework", GetIndex(this.panelBlazorFramework), false);
            StiSettings.Set(this.Name, "JavaScriptFramework", GetIndex(this.panelJavaScriptFramework), false);
            StiSettings.Set(this.Name, "AngularVersion", GetIndex(this.panelAngularVersion), false);
            StiSettings.Set(this.Name, "PublishType", GetIndex(this.panelPublishType), false);
            StiSettings.Set(this.Name, "Language", GetIndex(this.panelLanguage), false);
            StiSettings.Set(this.Name, "LoadReport", GetIndex(this.panelLoadReport), false);
            StiSettings.Set(this.Name, "Action", GetIndex(this.panelAction), false);
            StiSettings.Set(this.Name, "ExportFormat", GetIndex(this.panelExportFormat), false);
            StiSettings.Set(this.Name, "ExportFormatData", GetIndex(this.panelExportFormatData), false);
            StiSettings.Set(this.Name, "ExportFormatImage", GetIndex(this.panelExportFormatImage), false);
            StiSettings.Set(this.Name, "Localization", GetIndex(this.panelLocalization), false);
            StiSettings.Set(this.Name, "ThemeStyle", GetIndex(this.panelThemeStyle), false);
            StiSettings.Set(this.Name, "ThemeBackground", GetIndex(this.panelThemeBackground), false);
            StiSettings.Set(this.Name, "LicenseKeyType", GetIndex(this.panelLicenseKeyType), false);
            StiSettings.Set(this.Name, "UseCompilationCache", this.checkUseCompilationCache.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeLibrariesToStandalone", this.checkIncludeLibrariesToStandalone.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeLicenseKey", this.checkIncludeLicenseKey.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeLocalization", this.checkIncludeLocalization.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeFonts", this.checkIncludeFonts.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeUITheme", this.checkIncludeUITheme.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "GetLibrariesFromNuGet", this.checkGetLibrariesFromNuGet.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "IncludeReportPackedStringToCode", this.checkIncludeReportPackedStringToCode.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "FullScreenViewer", this.checkFullScreenViewer.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "UseWpfDesignerV2", this.checkUseWpfDesignerV2.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "UseCompressedScripts", this.checkUseCompressedScripts.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "UseLatestVersion", this.checkUseLatestVersion.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "EmbedAllDataToResources", this.checkEmbedAllDataToResources.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "AngularVersion", this.comboAngularVersion.Text);
            StiSettings.Save();

            StiWindowHelper.SaveStateWindow(this);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Verifies the account, builds the package on a BackgroundWorker and, if bytes come back
        /// and the run was not cancelled, asks where to save them. Any of the three account checks
        /// returning false stops here.
        /// </summary>
        private void ButtonPublish_Click(object sender, RoutedEventArgs args)
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle)) return;
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired()) return;
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired()) return;

            // GetBuilder returns the cached builder; null is reachable only when no builder has
            // been created for any selection yet.
            var builder = GetBuilder(report);
            if (builder == null)
                throw new NotSupportedException();

            // When the builder's checks report an unsupported connection, the user chooses: Yes
            // embeds all data into resources, No publishes as is, Cancel aborts.
            if (builder.Check().FirstOrDefault(c => c is StiUnsupportedConnectionCheck) != null)
            {
                var result = CloudMessageBox.Show(StiLocalizationExt.Get("Publish", "EmbedAllDataToResources"), StiLocalization.Get("Buttons", "Publish"), MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Cancel) return;

                if (result == MessageBoxResult.Yes)
                {
                    // Set on the shared options object, not on the checkbox, so it is not stored
                    // in settings and is overwritten the next time the BuilderOptions getter runs.
                    this.builderOptions.EmbedAllDataToResources = true;
                }
            }

            Exception exception = null;
            byte[] bytes = null;
            // Read on the UI thread before starting the worker, since WPF controls may only be
            // accessed from the thread that created them.
            bool useLatestVersionLibs = this.checkUseLatestVersion.IsChecked.GetValueOrDefault();

            // Disables the options and swaps Close for Cancel for the duration of the run; the
            // completion handler restores them on success, and ShowError does so on failure.
            SetEnabled(false);

            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                try
                {
                    UpdateProgress(0);
                    // Progress values from the builder flow to UpdateProgress, which posts the
                    // text change to the UI thread.
                    builder.ProgressChanged += Builder_ProgressChanged;
                    // Exceptions are captured into a local so the completion handler, on the UI
                    // thread, can route them to ShowError.
                    bytes = builder.Publish(useLatestVersionLibs);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                // On failure the error panel replaces the whole UI and no file is saved.
                if (exception != null)
                {
                    ShowError(exception);
                    return;
                }

                // -1 clears the progress text, since UpdateProgress leaves it empty for negative
                // values.
                UpdateProgress(-1);
                SetEnabled(true);

                // The suggested file name encodes action, report class and platform. JavaScript
                // with Angular version 4 gives "Angular4", MVC with Angular "MvcAngular", Blazor
                // "BlazorServer" or "BlazorWebAssembly"; showing report "Invoice" in a plain WPF
                // project suggests "Show-Invoice-Wpf-Pack".
                var platformName = GetPlatformType().ToString();
                if (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.JS)
                {
                    platformName = GetJavaScriptFrameworkType().ToString();
                    if (GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular)
                    {
                        platformName += BuilderOptions.AngularVersion.ToString();
                    }
                }
                else if (GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore)
                {
                    if (GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular)
                    {
                        platformName += "Angular";
                    }
                }
                else if (GetPlatformType() == StiPlatformType.Blazor)
                {
                    platformName += GetBlazorFrameworkType().ToString();
                }

                var dialog = new SaveFileDialog
                {
                    FileName = string.Format("{0}-{1}-{2}-Pack", GetReportActionType(), GetReportClassName(), platformName),
                    DefaultExt = "zip",
                    Filter = "ZIP files (*.zip)|*.zip|All files (*.*)|*.*"
                };

                // Standalone output is named after the report class alone; with libraries included
                // it becomes an HTML file for JavaScript or an EXE otherwise, and without them it
                // keeps the ZIP defaults.
                if (GetPublishType() == StiPublishType.Standalone)
                {
                    dialog.FileName = GetReportClassName();
                    if (BuilderOptions.IncludeStandaloneLibs)
                    {
                        dialog.DefaultExt = this.itemPlatformJavaScript.IsChecked == true ? "html" : "exe";
                        dialog.Filter = this.itemPlatformJavaScript.IsChecked == true
                            ? "HTML files (*.html)|*.html|All files (*.*)|*.*"
                            : "EXE files (*.exe)|*.exe|All files (*.*)|*.*";
                    }
                }

                // No dialog appears when the builder returned nothing or the run was cancelled.
                if (bytes != null && !builder.IsCancelled)
                {
                    if (dialog.ShowDialog() == true)
                    {
                        System.IO.File.WriteAllBytes(dialog.FileName, bytes);
                    }
                }
            };
            worker.RunWorkerAsync();
        }
        #endregion
        #region Checkboxes state
        /// <summary>
        /// Shortcut that also requires the button itself to be visible.
        /// </summary>
        private bool GetCheckedState(ToggleButton button)
        {
            return GetCheckedState(button, true);
        }

        /// <summary>
        /// A toggle counts as checked only when it is checked, enabled, and neither its parent
        /// panel nor that panel's parent is collapsed; with checkVisibility it must also be visible
        /// itself. Options that Build hides therefore read as off without being unchecked, and come
        /// back checked when shown again. A null button reads as false.
        /// </summary>
        private bool GetCheckedState(ToggleButton button, bool checkVisibility)
        {
            if (button == null) return false;

            var parent = button.Parent as Panel;
            if (parent != null)
            {
                if (parent.Visibility == Visibility.Collapsed) return false;
                
                // Only two levels of Panel ancestors are inspected; a parent that is not a Panel
                // stops the walk, and anything above the second level is not seen.
                parent = parent.Parent as Panel;
                if (parent != null && parent.Visibility == Visibility.Collapsed) return false;
            }

            if (checkVisibility && button.Visibility != Visibility.Visible) return false;

            return (button.IsChecked == true) && button.IsEnabled;
        }
        #endregion
        #region Getters
        /// <summary>
        /// Returns the Tag of the checked localization button ("Auto" or a file name without
        /// extension), or null when localization is not included or nothing is checked. Indexing
        /// Children works because GetIndex counts only radio buttons, and in this panel they are
        /// all direct children placed before the show-more button.
        /// </summary>
        private string GetLocalization()
        {
            if (!GetCheckedState(checkIncludeLocalization)) return null;

            int index = GetIndex(panelLocalization);
            if (index < 0) return null;
            
            return (this.panelLocalization.Children[index] as RadioButton).Tag as string;
        }

        /// <summary>
        /// Standalone counts only through GetCheckedState, so a hidden or disabled Standalone radio
        /// reads as Project.
        /// </summary>
        private StiPublishType GetPublishType()
        {
            if (GetCheckedState(this.itemPublishTypeStandalone)) return StiPublishType.Standalone;
            return StiPublishType.Project;
        }

        /// <summary>
        /// Reads the radios directly, without visibility checks, in a fixed order; the first
        /// checked one wins and WinForms is the fallback when none is checked.
        /// </summary>
        private StiPlatformType GetPlatformType()
        {
            if (this.itemPlatformAspNet.IsChecked == true) return StiPlatformType.AspNet;
            if (this.itemPlatformMvc.IsChecked == true) return StiPlatformType.Mvc;
            if (this.itemPlatformNetCore.IsChecked == true) return StiPlatformType.NetCore;
            if (this.itemPlatformWinForms.IsChecked == true) return StiPlatformType.WinForms;
            if (this.itemPlatformWpf.IsChecked == true) return StiPlatformType.Wpf;
            if (this.itemPlatformBlazor.IsChecked == true) return StiPlatformType.Blazor;
            if (this.itemPlatformJavaScript.IsChecked == true) return StiPlatformType.JavaScript;
            if (this.itemPlatformPhp.IsChecked == true) return StiPlatformType.Php;
            if (this.itemPlatformJava.IsChecked == true) return StiPlatformType.Java;             
            return StiPlatformType.WinForms;
        }

        /// <summary>
        /// Maps the platform to the license product used to validate the key in Build; the four web
        /// platforms share one product, and null, meaning no platform is checked, makes Build treat
        /// the key as not valid.
        /// </summary>
        private StiProductIdent? GetProductIdent()
        {
            if (this.itemPlatformAspNet.IsChecked == true ||
                this.itemPlatformMvc.IsChecked == true ||
                this.itemPlatformNetCore.IsChecked == true ||
                this.itemPlatformBlazor.IsChecked == true) return StiProductIdent.Web;
            
            if (this.itemPlatformWinForms.IsChecked == true) return StiProductIdent.Net;
            if (this.itemPlatformWpf.IsChecked == true) return StiProductIdent.Wpf;
            if (this.itemPlatformJavaScript.IsChecked == true) return StiProductIdent.Js;
            if (this.itemPlatformPhp.IsChecked == true) return StiProductIdent.Php;
            if (this.itemPlatformJava.IsChecked == true) return StiProductIdent.Java;
            return null;
        }

        /// <summary>
        /// Framework choices count only while visible and enabled. Example: Angular checked, then
        /// switching to WinForms makes Build collapse the Angular radio, so this returns JS.
        /// </summary>
        private StiJavaScriptFrameworkType GetJavaScriptFrameworkType()
        {
            if (GetCheckedState(this.itemJavaScriptFrameworkMVC)) return StiJavaScriptFrameworkType.MVC;
            if (GetCheckedState(this.itemJavaScriptFrameworkAngular)) return StiJavaScriptFrameworkType.Angular;
            if (GetCheckedState(this.itemJavaScriptFrameworkNodeJs)) return StiJavaScriptFrameworkType.NodeJs;
            if (GetCheckedState(this.itemJavaScriptFrameworkVueJs)) return StiJavaScriptFrameworkType.VueJs;
            if (GetCheckedState(this.itemJavaScriptFrameworkReact)) return StiJavaScriptFrameworkType.React;
            return StiJavaScriptFrameworkType.JS;
        }

        /// <summary>
        /// WebAssembly is returned only when its radio is effectively checked; in every other case
        /// the result is Server.
        /// </summary>
        private StiBlazorFrameworkType GetBlazorFrameworkType()
        {
            if (GetCheckedState(this.itemBlazorWebAssemblyFramework)) return StiBlazorFrameworkType.WebAssembly;
            return StiBlazorFrameworkType.Server;
        }

        /// <summary>
        /// Parses the combo's selected TextBlock as an integer; a selected TextBlock with a
        /// whole-number text is required, otherwise the cast or Convert.ToInt32 throws. Example:
        /// "5" gives 5, which GetBuilder routes to the Angular CLI builder.
        /// </summary>
        private int GetAngularVersion()
        {
            return Convert.ToInt32(((TextBlock)this.comboAngularVersion.SelectedItem).Text);
        }

        /// <summary>
        /// First checked source wins and File is the fallback. Visibility is not checked here, so
        /// Build relies on UpdatePanelItems to move the check off a hidden source.
        /// </summary>
        private StiReportSourceType GetLoadReportSource()
        {
            if (this.itemLoadReportFile.IsChecked == true) return StiReportSourceType.File;
            if (this.itemLoadReportString.IsChecked == true) return StiReportSourceType.String;
            if (this.itemLoadReportHyperlink.IsChecked == true) return StiReportSourceType.Hyperlink;
            if (this.itemLoadReportStream.IsChecked == true) return StiReportSourceType.Stream;
            if (this.itemLoadReportByteArray.IsChecked == true) return StiReportSourceType.ByteArray;
            if (this.itemLoadReportResource.IsChecked == true) return StiReportSourceType.Resource;
            if (this.itemLoadReportAssembly.IsChecked == true) return StiReportSourceType.Assembly;
            if (this.itemLoadReportClass.IsChecked == true) return StiReportSourceType.Class;
            return StiReportSourceType.File;
        }

        /// <summary>
        /// HTML beats Script, and Code is the fallback.
        /// </summary>
        private StiCodeType GetCodeType()
        {
            if (this.itemCodeHtml.IsChecked == true) return StiCodeType.HTML;
            if (this.itemCodeScript.IsChecked == true) return StiCodeType.Script;
            return StiCodeType.Code;
        }

        /// <summary>
        /// JavaScript, PHP and Java force their own language; only the remaining platforms honour
        /// the C#/VB.NET radios, with C# as the fallback.
        /// </summary>
        private StiLanguageType GetLanguageType()
        {
            if (GetPlatformType() == StiPlatformType.JavaScript) return StiLanguageType.JavaScript;
            if (GetPlatformType() == StiPlatformType.Php) return StiLanguageType.Php;
            if (GetPlatformType() == StiPlatformType.Java) return StiLanguageType.Java;
            if (this.itemLanguageCSharp.IsChecked == true) return StiLanguageType.CSharp;
            if (this.itemLanguageVBNet.IsChecked == true) return StiLanguageType.VBNet;
            return StiLanguageType.CSharp;
        }

        /// <summary>
        /// Reads the action radios directly; Build's UpdatePanelSelection on panelAction moves the
        /// check off a hidden action before code is generated.
        /// </summary>
        private StiReportActionType GetReportActionType()
        {
            if (this.itemActionShow.IsChecked == true) return StiReportActionType.Show;
            if (this.itemActionExport.IsChecked == true) return StiReportActionType.Export;
            if (this.itemActionDesign.IsChecked == true) return StiReportActionType.Design;
            return StiReportActionType.Show;
        }

        /// <summary>
        /// Top-level formats are tested first; the Data and Image choices then pick a concrete
        /// sub-format, defaulting to CSV and PNG respectively, and PDF is the overall fallback.
        /// </summary>
        private StiExportFormat GetExportFormat()
        {
            if (this.itemExportFormatPdf.IsChecked == true) return StiExportFormat.Pdf;
            if (this.itemExportFormatXps.IsChecked == true) return StiExportFormat.Xps;
            if (this.itemExportFormatPpt.IsChecked == true) return StiExportFormat.Ppt2007;
            if (this.itemExportFormatHtml.IsChecked == true) return StiExportFormat.Html;
            if (this.itemExportFormatExcel.IsChecked == true) return StiExportFormat.Excel2007;
            if (this.itemExportFormatOds.IsChecked == true) return StiExportFormat.Ods;
            if (this.itemExportFormatText.IsChecked == true) return StiExportFormat.Text;
            if (this.itemExportFormatRtf.IsChecked == true) return StiExportFormat.Rtf;
            if (this.itemExportFormatWord.IsChecked == true) return StiExportFormat.Word2007;
            if (this.itemExportFormatOdt.IsChecked == true) return StiExportFormat.Odt;
            if (this.itemExportFormatData.IsChecked == true)
            {
                if (this.itemExportFormatDataCsv.IsChecked == true) return StiExportFormat.Csv;
                if (this.itemExportFormatDataDbf.IsChecked == true) return StiExportFormat.Dbf;
                if (this.itemExportFormatDataXml.IsChecked == true) return StiExportFormat.Xml;
                if (this.itemExportFormatDataDif.IsChecked == true) return StiExportFormat.Dif;
                if (this.itemExportFormatDataSylk.IsChecked == true) return StiExportFormat.Sylk;
                return StiExportFormat.Csv;
            }
            if (this.itemExportFormatImage.IsChecked == true)
            {
                if (this.itemExportFormatImageBmp.IsChecked == true) return StiExportFormat.ImageBmp;
                if (this.itemExportFormatImageGif.IsChecked == true) return StiExportFormat.ImageGif;
                if (this.itemExportFormatImageJpeg.IsChecked == true) return StiExportFormat.ImageJpeg;
                if (this.itemExportFormatImagePng.IsChecked == true) return StiExportFormat.ImagePng;
                if (this.itemExportFormatImagePcx.IsChecked == true) return StiExportFormat.ImagePcx;
                if (this.itemExportFormatImageTiff.IsChecked == true) return StiExportFormat.ImageTiff;
                if (this.itemExportFormatImageEmf.IsChecked == true) return StiExportFormat.ImageEmf;
                if (this.itemExportFormatImageSvg.IsChecked == true) return StiExportFormat.ImageSvg;
                if (this.itemExportFormatImageSvgz.IsChecked == true) return StiExportFormat.ImageSvgz;
                return StiExportFormat.ImagePng;
            }
            return StiExportFormat.Pdf;
        }

        /// <summary>
        /// First checked colour wins; Blue is the fallback.
        /// </summary>
        private StiSkinForeground GetThemeStyle()
        {
            if (this.itemThemeStyleBlue.IsChecked == true) return StiSkinForeground.Blue;
            if (this.itemThemeStyleCarmine.IsChecked == true) return StiSkinForeground.Carmine;
            if (this.itemThemeStyleGreen.IsChecked == true) return StiSkinForeground.Green;
            if (this.itemThemeStyleOrange.IsChecked == true) return StiSkinForeground.Orange;
            if (this.itemThemeStylePurple.IsChecked == true) return StiSkinForeground.Purple;
            if (this.itemThemeStyleTeal.IsChecked == true) return StiSkinForeground.Teal;
            if (this.itemThemeStyleViolet.IsChecked == true) return StiSkinForeground.Violet;
            return StiSkinForeground.Blue;
        }
        /// <summary>
        /// First checked background wins; White is the fallback.
        /// </summary>
        private StiSkinBackground GetThemeBackground()
        {
            if (this.itemThemeBackgroundWhite.IsChecked == true) return StiSkinBackground.White;
            if (this.itemThemeBackgroundLightGray.IsChecked == true) return StiSkinBackground.LightGray;
            if (this.itemThemeBackgroundDarkGray.IsChecked == true) return StiSkinBackground.DarkGray;
            if (this.itemThemeBackgroundVeryDarkGray.IsChecked == true) return StiSkinBackground.VeryDarkGray;
            return StiSkinBackground.White;
        }

        /// <summary>
        /// File only when its radio is effectively checked (visible, enabled, parent panels shown);
        /// otherwise String.
        /// </summary>
        private StiLicenseKeyType GetLicenseKeyType()
        {
            if (GetCheckedState(this.itemLicenseKeyTypeFile)) return StiLicenseKeyType.File;
            return StiLicenseKeyType.String;
        }

        /// <summary>
        /// Returns the file name of the code file the builder for the given tab would produce, or
        /// "Standalone" when the matching builder is not a code builder. Calling this can replace
        /// the cached builder as a side effect.
        /// </summary>
        private string GetCodeTabCaption(StiCodeType code)
        {
            var builder = GetBuilder(this.report, code) as StiCodeBuilder;
            if (builder == null) return "Standalone";

            return System.IO.Path.GetFileName(builder.CodeFileName);
        }

        /// <summary>
        /// Maps a nullable flag to WPF visibility; null and false both collapse.
        /// </summary>
        private Visibility To(bool? value)
        {
            if (value == true) return System.Windows.Visibility.Visible;
            return System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Position of the checked radio among all radio buttons in the panel, nested panels
        /// included, in document order; -1 when none is checked. Example: radios A and B inside a
        /// sub-panel, then C with C checked, gives 2.
        /// </summary>
        private int GetIndex(Panel panel)
        {
            var radios = GetRadioButtons(panel);

            int index = 0;
            foreach (var button in radios)
            {
                if (button.IsChecked == true) return index;
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Checks the radio at the given flat index and unchecks all others, also making the
        /// checked one visible so a restored rare choice is not hidden. -1 leaves the panel
        /// untouched; an index past the end unchecks every radio.
        /// </summary>
        private void SetIndex(Panel panel, int index)
        {
            if (index == -1) return;

            var radios = GetRadioButtons(panel);

            int ind = 0;
            foreach (var button in radios)
            {
                button.IsChecked = index == ind;
                if (button.IsChecked == true)
                {
                    button.Visibility = Visibility.Visible;
                }
                ind++;
            }
        }

        /// <summary>
        /// Collects RadioButtons depth-first through nested Panels; children that are neither,
        /// including containers that are not Panels, are skipped along with anything inside them.
        /// </summary>
        private List<RadioButton> GetRadioButtons(Panel panel)
        {
            var radioButtons = new List<RadioButton>();

            foreach (UIElement child in panel.Children)
            {
                if (child is RadioButton)
                {
                    radioButtons.Add(child as RadioButton);
                }
                else if (child is Panel)
                {
                    radioButtons.AddRange(GetRadioButtons(child as Panel));
                }
            }

            return radioButtons;
        }
        #endregion

        #region Helpers.Version
        protected string GetProductVersion()
        {
            var asseblyStimulsoftReport = StiAssemblyFinder.GetAssembly("Stimulsoft.Report.dll", true);
            if (asseblyStimulsoftReport != null)
            {
                var version = asseblyStimulsoftReport.GetName().Version;
                return $"{version.Major}.{version.Minor}.{version.Build}";
            }

            return "0.0.0";
        }
        #endregion

        #region Helpers.UI
        /// <summary>
        /// Publish button caption: standalone with libraries names the output type (HTML for
        /// JavaScript, EXE otherwise); standalone without libraries and project publishing each
        /// have their own caption.
        /// </summary>
        private string GetPublishButtonContent()
        {
            if (GetPublishType() == StiPublishType.Standalone)
            {
                if (GetCheckedState(this.checkIncludeLibrariesToStandalone))
                {
                    return StiLocalizationExt.Get("Publish", "SaveStandalone") + (itemPlatformJavaScript.IsChecked == true ? " HTML" : " EXE");
                }
                else
                {
                    return StiLocalizationExt.Get("Publish", "SaveStandalonePackage");
                }
            }

            return StiLocalizationExt.Get("Publish", "SaveProjectPackage");
        }

        /// <summary>
        /// Compiles the report first when it uses compilation mode so compile failures surface,
        /// then runs the check engine. A TargetInvocationException from compiling is turned into an
        /// extra compilation error check carrying the outer message, the inner message and the
        /// inner method name. Returns null only when there is no report.
        /// </summary>
        private List<StiCheck> GetChecksReport()
        {
            if (report == null) return null;

            string exceptionMessage = null;
            if (report.CalculationMode == StiCalculationMode.Compilation)
            {
                try
                {
                    report.Compile();
                }
                catch (Exception ex)
                {
                    var ex2 = ex as TargetInvocationException;
                    if (ex2 != null)
                    {
                        var targetSite = string.Empty;
                        if (ex2.InnerException.TargetSite != null)
                        {

                            targetSite = "TargetSite: " + ex2.InnerException.TargetSite.Name;
                        }

                        // Example: inner message "Object reference not set" thrown in method
                        // Render yields the outer message, a space, that inner message, then
                        // "(TargetSite: Render)".
                        exceptionMessage = ex2.Message + " " + ex2.InnerException.Message + " (" + targetSite + ")";
                    }
                }
            }

            // The check engine runs even after a compile failure; the extra compilation check is
            // appended after its results.
            var checks = new StiCheckEngine().CheckReport(report);

            if (exceptionMessage != null)
            {
                var check = new StiCompilationErrorCheck
                {
                    Element = report,
                    Error = new CompilerError("", 0, 0, "", $"TargetInvocation exception: '{exceptionMessage}'")
                };

                checks.Add(check);
            }

            return checks;
        }

        /// <summary>
        /// Picks the class name used in generated code and file names: the report name, replaced by
        /// the alias when the name is empty or the default "Report", then by the report file's base
        /// name under the same rule, finally "Report". Example: name "Report", empty alias, file
        /// Invoice.mrt gives "Invoice"; the result then passes through
        /// StiCodeDomSerializator.ReplaceSymbols.
        /// </summary>
        private string GetReportClassName()
        {
            string reportClassName = report.ReportName;

            if (string.IsNullOrEmpty(reportClassName) || (reportClassName == "Report" && !string.IsNullOrEmpty(report.ReportAlias)))
            {
                reportClassName = report.ReportAlias;
            }

            if (string.IsNullOrEmpty(reportClassName) || (reportClassName == "Report" && !string.IsNullOrEmpty(report.ReportFile)))
            {
                string fileName = System.IO.Path.GetFileNameWithoutExtension(report.ReportFile);
                if (!string.IsNullOrEmpty(fileName))
                    reportClassName = fileName;
            }

            if (string.IsNullOrEmpty(reportClassName))
                reportClassName = "Report";

            return StiCodeDomSerializator.ReplaceSymbols(reportClassName);
        }

        /// <summary>
        /// Switches the window into its error state: stops the progress, hides platforms, options,
        /// code, footer and splitter, and shows the message. Unlike the check-failure state from
        /// This_Loaded, the Read More link is hidden; the visible error panel also makes
        /// This_Closed skip saving.
        /// </summary>
        private void ShowError(Exception e)
        {
            SetEnabled(true);
            this.progressMain.IsActive = false;
            this.progressMain.Visibility = Visibility.Collapsed;
            this.gridErrors.Visibility = Visibility.Visible;

            this.panelPlatforms.Visibility = Visibility.Collapsed;
            this.gridOptions.Visibility = Visibility.Collapsed;
            this.gridCode.Visibility = Visibility.Collapsed;
            this.panelFooter.Visibility = Visibility.Collapsed;
            this.splitterOptions.Visibility = Visibility.Collapsed;

            this.labelErrors.Text = GetMessageFromException(e);
            this.buttonErrorsReadMore.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Compilation errors show their compiler error text; any other exception shows its
        /// Message.
        /// </summary>
        private string GetMessageFromException(Exception e)
        {
            var ex = e as StiCompilationErrorException;
            if (ex != null)
            {
                return ex.Error.ErrorText;
            }

            return e.Message;
        }

        /// <summary>
        /// Recomputes which radio buttons and buttons in a panel tree are visible, matching control
        /// names by suffix. hiddenItems are always collapsed; rareItems are collapsed only in
        /// panels whose last child is a show-more button, only while "ShowMore" is not itself
        /// hidden, and never when checked. Example: hidden {"Class","Assembly"} collapses
        /// itemLoadReportClass and itemLoadReportAssembly. Null lists count as empty and an empty
        /// panel is left alone.
        /// </summary>
        private void UpdatePanelItems(Panel panel, string[] rareItems, string[] hiddenItems)
        {
            if (panel.Children.Count <= 0) return;
            rareItems = rareItems ?? new string[] { };
            hiddenItems = hiddenItems ?? new string[] { };

            // Only a Button whose name ends with "ShowMore", in the last position, marks the panel
            // as collapsible; once ButtonShowMore_Click has removed it, rare items stay visible.
            var buttonShowMore = panel.Children[panel.Children.Count - 1] as Button;
            bool isPanelWithShowMoreButton = buttonShowMore != null && buttonShowMore.Name != null && buttonShowMore.Name.EndsWith("ShowMore");

            RadioButton firstRadioButton = null;
            foreach (object child in panel.Children)
            {
                // Nested panels are processed with the same lists but judge their own last child
                // for the show-more rule; their radio buttons take no part in this panel's
                // first-radio fallback.
                if (child is Panel)
                {
                    UpdatePanelItems(child as Panel, rareItems, hiddenItems);
                    continue;
                }

                if (!(child is Button) && !(child is RadioButton)) continue;

                var radioButton = child as RadioButton;
                bool isChecked = radioButton != null && (radioButton.IsChecked == true);

                var control = child as Control;
                string name = string.IsNullOrEmpty(control.Name) ? string.Empty : control.Name;
                // Every control is reset to visible first, so the result depends only on the
                // current lists and checks, not on earlier builds.
                control.Visibility = Visibility.Visible;
                if (isPanelWithShowMoreButton && !hiddenItems.Contains("ShowMore") && !isChecked)
                {
                    foreach (string rareItem in rareItems)
                    {
                        if (name.EndsWith(rareItem))
                        {
                            control.Visibility = Visibility.Collapsed;
                        }
                    }
                }

                foreach (string hiddenItem in hiddenItems)
                {
                    if (name.EndsWith(hiddenItem))
                    {
                        control.Visibility = Visibility.Collapsed;
                    }
                }

                if (radioButton != null)
                {
                    if (firstRadioButton == null) firstRadioButton = radioButton;

                    // When a checked radio ends up hidden, the check moves to the first radio of
                    // the same panel; a hidden first radio is not replaced.
                    if (radioButton.Visibility == Visibility.Collapsed && isChecked && radioButton != firstRadioButton)
                    {
                        firstRadioButton.IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a usable selection among a panel's direct radio buttons. If no checked radio is
        /// both enabled and visible, or any checked radio is disabled or collapsed, the first
        /// enabled, visible direct child is checked. Example: Action radios Show (collapsed,
        /// checked), Export, Design give Export checked. Nested panels are not searched, and
        /// nothing changes when no radio is usable.
        /// </summary>
        private void UpdatePanelSelection(Panel panel)
        {
            // flag1 stays true while no checked radio is usable; flag2 becomes true when some
            // checked radio is disabled or collapsed.
            bool flag1 = true;
            bool flag2 = false;

            foreach (var child in panel.Children)
            {
                var button = child as RadioButton;
                if (button != null && button.IsChecked == true)
                {
                    if (button.IsEnabled && button.Visibility == Visibility.Visible)
                    {
                        flag1 = false;
                    }

                    if (!button.IsEnabled || (button.Visibility == Visibility.Collapsed))
                    {
                        flag2 = true;
                    }
                }
            }

            if (flag1 || flag2)
            {
                foreach (var child in panel.Children)
                {
                    var button = child as RadioButton;
                    if (button != null)
                    {
                        if (button.IsEnabled && button.Visibility == Visibility.Visible)
                        {
                            button.IsChecked = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the checked connection's Usage and Type into the shared option radios and the
        /// Replace caption, and counts resource-backed connections across all buttons. With 3
        /// connections all from resources, 3 equals 3 and the embed checkbox collapses; the same
        /// happens with no connections at all.
        /// </summary>
        private void UpdateConnectionsState()
        {
            int countRes = 0;
            foreach (var child in panelConnections.Children)
            {
                var button = child as RadioButton;
                var connection = (StiReportConnection)button.Tag;

                if (connection.FromResource) countRes++; //Check connections from resources

                if (button.IsChecked == true)
                {
                    switch (connection.Usage)
                    {
                        case StiConnectionUsageType.FromReport:
                            this.radioConnectionsFromReport.IsChecked = true;
                            break;

                        case StiConnectionUsageType.Replace:
                            this.radioConnectionsReplace.IsChecked = true;
                            break;

                        case StiConnectionUsageType.RegDataXml:
                            this.radioConnectionsRegData.IsChecked = true;
                            this.itemRegDataXml.IsChecked = true;
                            break;

                        case StiConnectionUsageType.RegDataJson:
                            this.radioConnectionsRegData.IsChecked = true;
                            this.itemRegDataJson.IsChecked = true;
                            break;

                        case StiConnectionUsageType.RegDataBusinessObject:
                            this.radioConnectionsRegData.IsChecked = true;
                            this.itemRegDataBusinessObject.IsChecked = true;
                            break;
                    }

                    // The Replace caption depends on the connection kind: pair connections offer
                    // adding a new connection, connection-string ones replacing the string, JSON,
                    // XML and custom data replacing the data path; other types keep the previous
                    // caption.
                    switch (connection.Type)
                    {
                        case StiConnectionType.Pair:
                            this.radioConnectionsReplace.Content = StiLocalizationExt.Get("Publish", "AddNewConnection");
                            break;

                        case StiConnectionType.ConnectionString:
                            this.radioConnectionsReplace.Content = StiLocalizationExt.Get("Publish", "ReplaceConnectionString");
                            break;

                        case StiConnectionType.Json:
                        case StiConnectionType.Xml:
                        case StiConnectionType.CustomData:
                            this.radioConnectionsReplace.Content = StiLocalizationExt.Get("Publish", "ReplacePathToData");
                            break;
                    }
                }
            }

            this.checkEmbedAllDataToResources.Visibility = To(countRes != this.panelConnections.Children.Count); //Hide checkbox if all connection from resources
        }

        /// <summary>
        /// Mirrors the checked parameter's Usage into the option radios, downgrading a usage whose
        /// radio is hidden and writing the downgrade back into the shared parameter list:
        /// ReplacePhp becomes Replace off PHP, RequestFromUser becomes FromReport when the action
        /// is not Show.
        /// </summary>
        private void UpdateParametersState()
        {
            foreach (var child in panelParameters.Children)
            {
                var button = child as RadioButton;
                if (button.IsChecked == true)
                {
                    var parameter = (StiReportParameter)button.Tag;

                    switch (parameter.Usage)
                    {
                        case StiParameterUsageType.FromReport:
                            this.radioParametersFromReport.IsChecked = true;
                            break;
                        case StiParameterUsageType.Replace:
                            this.radioParametersReplace.IsChecked = true;
                            break;
                        case StiParameterUsageType.ReplacePhp:
                            if (this.radioParametersReplacePhp.Visibility == Visibility.Visible)
                            {
                                this.radioParametersReplacePhp.IsChecked = true;
                            }
                            else
                            {
                                parameter.Usage = StiParameterUsageType.Replace;
                                this.radioParametersReplace.IsChecked = true;
                            }
                            break;
                        case StiParameterUsageType.RequestFromUser:
                            if (this.radioParametersRequestFromUser.Visibility == Visibility.Visible)
                            {
                                this.radioParametersRequestFromUser.IsChecked = true;
                            }
                            else
                            {
                                parameter.Usage = StiParameterUsageType.FromReport;
                                this.radioParametersFromReport.IsChecked = true;
                            }
                            break;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 0 shows the library search text, 100 or more the copying text, 1 to 99 the download text
        /// with the percentage (42 gives the text followed by "42%"), negative values clear it. The
        /// update is posted through the dispatcher because progress arrives from the worker thread.
        /// </summary>
        private void UpdateProgress(int value)
        {
            var text = string.Empty;
            if (value == 0)
                text = StiLocalizationExt.Get("Publish", "SearchLibraries");
            else if (value >= 100)
                text = StiLocalizationExt.Get("Publish", "CopyingLibraries");
            else if (value > 0)
                text = string.Format("{0} {1}%", StiLocalizationExt.Get("Publish", "DownloadingLibraries"), value);

            textProgress.Dispatcher.BeginInvoke((Action)(() =>
            {
                textProgress.Text = text;
            }));
        }

        /// <summary>
        /// false enters the busy state: progress running, platform and option grids and the publish
        /// button disabled, Cancel shown in place of Close; true reverses all of it.
        /// </summary>
        private void SetEnabled(bool value)
        {
            this.progressPublish.IsActive = !value;
            this.gridPlatforms.IsEnabled = value;
            this.gridOptions.IsEnabled = value;
            this.buttonPublish.IsEnabled = value;
            this.buttonClose.Visibility = To(value);
            this.buttonCancel.Visibility = To(!value);
        }

        /// <summary>
        /// Starts true so option events raised while the window is created and restored do nothing;
        /// This_Loaded clears it once.
        /// </summary>
        bool lockBuild = true;
        /// <summary>
        /// Central refresh after each option change. In order it fixes the platform list and
        /// layout, updates each option group's visibility and selection, rebuilds connection,
        /// parameter and localization lists, updates license and theme options, chooses code tabs,
        /// then regenerates code and warning. Later visibility rules read selections that earlier
        /// UpdatePanelSelection and UpdatePanelItems calls have just corrected, so reordering steps
        /// changes results.
        /// </summary>
        private void Build()
        {
            if (lockBuild) return;

            // Blazor and Java are unavailable for reports containing dashboards;
            // UpdatePanelSelection then moves the platform off a hidden one.
            this.itemPlatformBlazor.Visibility = this.itemPlatformJava.Visibility = To(!report.ContainsDashboard);
            UpdatePanelSelection(panelPlatform);
            
            // Options are forced visible in standalone mode, where the code grid is hidden further
            // below, and never while the error panel shows.
            this.gridOptions.Visibility = To(this.gridErrors.Visibility == Visibility.Collapsed && (IsShowOptions || GetPublishType() == StiPublishType.Standalone));
            // With options hidden the code grid spans all three columns from column 0 with a 10
            // pixel left margin; otherwise it sits in column 2, one column wide, with no left
            // margin.
            this.gridCode.SetValue(Grid.ColumnSpanProperty, this.gridOptions.Visibility == Visibility.Visible ? 1 : 3);
            this.gridCode.SetValue(Grid.ColumnProperty, this.gridOptions.Visibility == Visibility.Visible ? 2 : 0);
            var margin = this.gridCode.Margin;
            margin.Left = (this.gridOptions.Visibility == Visibility.Visible) ? 0 : 10;
            this.gridCode.Margin = margin;

            // The show/hide toggle is disabled in standalone mode, where options are always shown.
            this.buttonShowHideOptions.IsEnabled = GetPublishType() != StiPublishType.Standalone;
            this.buttonShowHideOptions.Content = IsShowOptions ? StiLocalizationExt.Get("Publish", "HideOptions") : StiLocalizationExt.Get("Publish", "ShowOptions");

            // Publish type is offered only for JavaScript, WinForms and WPF.
            this.groupPublishType.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf);
            this.checkIncludeLibrariesToStandalone.Visibility = To(GetPublishType() == StiPublishType.Standalone);

            // The code preview exists only for project publishing; when it is hidden the options
            // take all three columns and the splitter disappears.
            this.gridCode.Visibility = To(this.gridErrors.Visibility == Visibility.Collapsed && GetPublishType() == StiPublishType.Project);
            this.gridOptions.SetValue(Grid.ColumnSpanProperty, this.gridCode.Visibility == Visibility.Visible ? 1 : 3);
            this.splitterOptions.Visibility = To(this.gridOptions.Visibility == Visibility.Visible && this.gridCode.Visibility == Visibility.Visible);

            
            this.groupBlazorFramework.Visibility = To(GetPlatformType() == StiPlatformType.Blazor);
            // The Blazor framework choice must be settled here because the load-report rules below
            // read GetBlazorFrameworkType.
            UpdatePanelSelection(this.panelBlazorFramework); //Need for Code        
                        
            // The JavaScript framework group applies to MVC, .NET Core and JavaScript projects:
            // MVC only for the two server platforms, JS, Node.js, Vue.js and React only for
            // JavaScript, Angular for all three; the Angular version picker only for JavaScript
            // with Angular.
            this.groupJavaScriptFramework.Visibility = To((GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.JavaScript) && GetPublishType() != StiPublishType.Standalone);
            this.panelAngularVersion.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular);
            this.itemJavaScriptFrameworkMVC.Visibility = To(GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore);
            this.itemJavaScriptFrameworkAngular.Visibility = To(GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.JavaScript);
            this.itemJavaScriptFrameworkJS.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript);
            this.itemJavaScriptFrameworkNodeJs.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript);
            this.itemJavaScriptFrameworkVueJs.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript);
            this.itemJavaScriptFrameworkReact.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript);

            UpdatePanelSelection(this.panelJavaScriptFramework); //Need for Code

            // Getting libraries from a package feed is offered only for project publishing on
            // ASP.NET, MVC, WinForms, WPF and Java; for Java the caption names Maven.
            this.checkGetLibrariesFromNuGet.Visibility = To(GetPublishType() == StiPublishType.Project && (GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf || GetPlatformType() == StiPlatformType.Java));
            this.checkGetLibrariesFromNuGet.Content = string.Format(StiLocalizationExt.Get("Publish", "GetLibrariesFrom"), GetPlatformType() == StiPlatformType.Java ? "Maven" : "NuGet");

            this.groupLoadReport.Visibility = To(GetPublishType() == StiPublishType.Project);
            // The compilation cache option is offered only when loading from a file, for a report
            // in compilation mode, on a platform other than .NET Core, Blazor, JavaScript, PHP and
            // Java.
            this.checkUseCompilationCache.Visibility = To(GetLoadReportSource() == StiReportSourceType.File && GetPlatformType() != StiPlatformType.NetCore && GetPlatformType() != StiPlatformType.Blazor && GetPlatformType() != StiPlatformType.JavaScript && GetPlatformType() != StiPlatformType.Php && GetPlatformType() != StiPlatformType.Java && report != null && report.CalculationMode == StiCalculationMode.Compilation);
            this.checkIncludeReportPackedStringToCode.Visibility = To(GetLoadReportSource() == StiReportSourceType.String);
            // Load-report sources hidden per platform. Blazor starts with Class and Assembly
            // hidden, but the next test is a separate if, so Blazor WebAssembly replaces that with
            // the longer list; Blazor Server keeps {"Class","Assembly"}.
            string[] listReportSource = null;
            if (GetPlatformType() == StiPlatformType.Blazor)
            {
                listReportSource = new string[] { "Class", "Assembly" };
            }
            if (GetPlatformType() == StiPlatformType.JavaScript ||
                GetPlatformType() == StiPlatformType.Php ||
                GetBlazorFrameworkType() == StiBlazorFrameworkType.WebAssembly)
            {
                listReportSource = new string[] { "Stream", "ByteArray", "Resource", "Class", "Assembly", "ShowMore" };
            }
            else if (GetPlatformType() == StiPlatformType.Java)
            {
                listReportSource = new string[] { "String", "ByteArray", "Resource", "Class", "Assembly", "ShowMore" };
            }
            else if (GetPlatformType() == StiPlatformType.NetCore)
            {
                listReportSource = new string[] { "Class", "Assembly" };
            }
            // ByteArray, Resource, Class and Assembly are rare sources behind show-more; the
            // platform list above is always hidden. Listing "ShowMore" there hides the show-more
            // button and shows the remaining rare sources.
            UpdatePanelItems(this.groupLoadReport, new string[] { "ByteArray", "Resource", "Class", "Assembly" }, listReportSource);

            this.groupAction.Visibility = To(GetPublishType() == StiPublishType.Project);
            // The full-screen viewer applies only to the Show action on ASP.NET, MVC, .NET Core,
            // Blazor, JavaScript and PHP; WPF designer V2 only to the Design action on WPF.
            this.checkFullScreenViewer.Visibility = To(GetReportActionType() == StiReportActionType.Show && (GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.Blazor || this.GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Php));
            this.checkUseWpfDesignerV2.Visibility = To(GetPlatformType() == StiPlatformType.Wpf && GetReportActionType() == StiReportActionType.Design);

            // MVC or .NET Core with Angular for a dashboard report; then, as for Node.js, Show and
            // Design are hidden, leaving Export.
            bool useNodeJs = (GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore) && 
                             GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular && 
                             report.ContainsDashboard;

            this.itemActionShow.Visibility = To(GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.NodeJs && !useNodeJs);
            this.itemActionExport.Visibility = To(GetPlatformType() != StiPlatformType.Blazor || GetBlazorFrameworkType() != StiBlazorFrameworkType.WebAssembly);
            // Design is unavailable for dashboard reports on WPF, for Node.js, for the Angular
            // dashboard case above, and when the report is loaded from a class or assembly.
            this.itemActionDesign.Visibility = To((GetPlatformType() != StiPlatformType.Wpf || !report.ContainsDashboard) && (GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.NodeJs && GetLoadReportSource() != StiReportSourceType.Class && GetLoadReportSource() != StiReportSourceType.Assembly && !useNodeJs));
            UpdatePanelSelection(this.panelAction); //Need for Code

            // Sub-groups follow the effective check state, so they disappear when their parent
            // choice is hidden even if still checked.
            this.groupExportFormat.Visibility = To(GetCheckedState(this.itemActionExport));
            this.groupExportFormatData.Visibility = To(GetCheckedState(this.itemExportFormatData));
            this.groupExportFormatImage.Visibility = To(GetCheckedState(this.itemExportFormatImage));
            // Dashboard reports hide text, RTF, XPS, PowerPoint, ODT, ODS, Word, data formats and
            // the show-more button, plus images on JavaScript and PHP; with no rare list, every
            // other format is shown.
            if (report.ContainsDashboard)
            {                
                UpdatePanelItems(this.groupExportFormat, null, GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Php ? new string[] { "Text", "Rtf", "Xps", "Ppt", "Odt", "Ods", "Word", "Data", "Image", "ShowMore" } : new string[] { "Text", "Rtf", "Xps", "Ppt", "Odt", "Ods", "Word", "Data", "ShowMore" });
            }
            else
            {
                // Non-dashboard reports treat PowerPoint, text, RTF, XPS, ODT and ODS as rare, and
                // JavaScript/PHP, Blazor and Java each hide their own list of formats.
                string[] listFormatHidden = null;
                if (GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Php)
                {
                    listFormatHidden = new string[] { "Rtf", "Xps", "DataDbf", "DataXml", "DataDif", "DataSylk", "ImageJpeg", "ImagePng", "ImageGif", "ImageTiff", "ImageBmp", "ImagePcx", "ImageEmf", "ImageSvgz" };
                }
                else if (GetPlatformType() == StiPlatformType.Blazor)
                {
                    listFormatHidden = new string[] { "Image" };
                }
                else if (GetPlatformType() == StiPlatformType.Java)
                {
                    listFormatHidden = new string[] { "Ppt", "DataDbf", "DataDif", "ImageGif", "ImageTiff", "ImageEmf" };
                }

                UpdatePanelItems(this.groupExportFormat, new string[] { "Ppt", "Text", "Rtf", "Xps", "Ppt", "Odt", "Ods" }, listFormatHidden);
            }

            // The connection list is built once; the group shows when the report has any
            // connection, and its options apply only to project publishing without embedded data.
            BuildConnections();
            this.groupConnections.Visibility = To(this.ReportConnections.Count > 0);
            this.panelConnectioOptions.Visibility = To(GetPublishType() == StiPublishType.Project && !GetCheckedState(this.checkEmbedAllDataToResources));
            this.panelRegData.Visibility = To(GetCheckedState(this.radioConnectionsRegData));
            this.checkRegDataOnlyForPreview.Visibility = To(this.panelRegData.Visibility == Visibility.Visible && this.GetReportActionType() == StiReportActionType.Design && (GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.Blazor));
            this.checkRegDataSynchronize.Visibility = To(this.panelRegData.Visibility == Visibility.Visible && this.GetReportActionType() == StiReportActionType.Design && !GetCheckedState(this.checkRegDataOnlyForPreview));
            this.itemRegDataBusinessObject.Visibility = To(GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf);
            this.radioConnectionsRegData.Visibility = To(GetPlatformType() != StiPlatformType.Php && GetPlatformType() != StiPlatformType.Java);
            // Reg-data is not offered on PHP and Java; a hidden but checked reg-data option falls
            // back to the report's own connections.
            if (this.radioConnectionsRegData.Visibility == Visibility.Collapsed && this.radioConnectionsRegData.IsChecked == true)
            {
                this.radioConnectionsFromReport.IsChecked = true;
            }
            UpdatePanelSelection(this.panelRegData); //Need for Code

            // Runs after BuildConnections and the reg-data fixes so the option radios reflect the
            // connection that is checked now.
            UpdateConnectionsState();
            BuildParameters(report);
            // Parameters are offered for project publishing with any action except Design, and
            // only when the report has any.
            this.groupParameters.Visibility = To(GetPublishType() == StiPublishType.Project && GetReportActionType() != StiReportActionType.Design && this.ReportParameters.Count > 0);
            this.radioParametersReplacePhp.Visibility = To(GetPlatformType() == StiPlatformType.Php);
            this.radioParametersRequestFromUser.Visibility = To(GetReportActionType() == StiReportActionType.Show);
            this.radioParametersReplace.Content = string.Format(StiLocalizationExt.Get("Publish", "ParametersReplace"), (GetPlatformType() == StiPlatformType.Php ? "JS " : string.Empty));
            // Runs after the PHP and request-from-user radios got this build's visibility, since
            // it downgrades usages whose radio is hidden.
            UpdateParametersState();
            UpdatePanelSelection(this.panelParameters); //Need for Code

            // The trial notice shows when the license key is not valid for the current platform's
            // product and the designer itself is not a trial. Including the key is possible only
            // when a key is present; otherwise the option is also unchecked.
            var ident = GetProductIdent();
            var key = StiLicenseKeyValidator.GetLicenseKey();
            bool isActivated = ident != null && StiLicenseKeyValidator.IsValid(ident.Value, key);
            this.textTrial.Visibility = To(!isActivated && !isTrialDesigner);
            this.checkIncludeLicenseKey.IsEnabled = StiLicense.Key != null;
            if (!this.checkIncludeLicenseKey.IsEnabled)
            {
                this.checkIncludeLicenseKey.IsChecked = false;
            }
            // The key type choice applies only when the key is included, for project publishing,
            // and not for Blazor WebAssembly.
            this.panelLicenseKeyType.Visibility = To(GetCheckedState(this.checkIncludeLicenseKey) && GetPublishType() != StiPublishType.Standalone && this.GetBlazorFrameworkType() != StiBlazorFrameworkType.WebAssembly);

            // BuildLocalization fills the panel once; inclusion is offered when any language
            // exists and the platform is WinForms or WPF or the action is not Export.
            BuildLocalization();
            this.checkIncludeLocalization.Visibility = To(this.panelLocalization.Children.Count > 0 && (GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf || GetReportActionType() != StiReportActionType.Export));
            // Reading BuilderOptions here refreshes the shared options object. Auto is hidden for
            // standalone packages with libraries and for JavaScript, PHP and Java, and a hidden
            // checked Auto falls back to the default language.
            this.panelLocalization.Visibility = To(BuilderOptions.IncludeLocalization);
            if (this.buttonAutoLocalizaton != null)
            {
                this.buttonAutoLocalizaton.Visibility = To(!BuilderOptions.IncludeStandaloneLibs && GetPlatformType() != StiPlatformType.JavaScript && GetPlatformType() != StiPlatformType.Php && GetPlatformType() != StiPlatformType.Java);
                if (this.buttonAutoLocalizaton.Visibility == Visibility.Collapsed && this.buttonAutoLocalizaton.IsChecked == true)
                {
                    this.buttonAutoLocalizaton.IsChecked = false;
                    if (this.buttonDefaultLocalizaton != null)
                    {
                        this.buttonDefaultLocalizaton.IsChecked = true;
                    }
                }
            }
            // Fonts only for Node.js; UI theme for every platform but WinForms when standalone or
            // for Show or Design; compressed scripts for PHP and for JavaScript other than
            // Node.js.
            this.checkIncludeFonts.Visibility = To(GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.NodeJs);
            this.checkIncludeUITheme.Visibility = To(GetPlatformType() != StiPlatformType.WinForms && (GetPublishType() == StiPublishType.Standalone || GetReportActionType() == StiReportActionType.Show || GetReportActionType() == StiReportActionType.Design));
            this.groupThemeStyle.Visibility = this.groupThemeBackground.Visibility = To(BuilderOptions.IncludeUITheme);
            this.checkUseCompressedScripts.Visibility = To(GetPlatformType() == StiPlatformType.Php || (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.NodeJs));

            // Code tabs per platform: HTML for web and script platforms, Code for the .NET
            // platforms and Vue.js, Script for PHP, Java, Angular and React. UpdatePanelSelection
            // then keeps a visible tab checked so GetCodeType matches what is shown.
            this.itemCodeHtml.Visibility = To(GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.Blazor || GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Php);
            this.itemCodeCode.Visibility = To(GetPlatformType() == StiPlatformType.AspNet || GetPlatformType() == StiPlatformType.NetCore || GetPlatformType() == StiPlatformType.Mvc || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf || (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.VueJs));
            this.itemCodeScript.Visibility = To(GetPlatformType() == StiPlatformType.Php || GetPlatformType() == StiPlatformType.Java || (GetPlatformType() == StiPlatformType.JavaScript && (this.GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular || this.GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.React)));
            UpdatePanelSelection(this.panelCode); //Need for Code

            // The language choice appears only for ASP.NET, MVC with the MVC framework, WinForms
            // and WPF.
            this.panelLanguage.Visibility = To(GetPlatformType() == StiPlatformType.AspNet || (GetPlatformType() == StiPlatformType.Mvc && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.MVC) || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Wpf);

            // Generated last so the code reflects every selection corrected above.
            BuildCode(report);
            CheckWarnings(report);            
        }

        /// <summary>
        /// Shows the first finding of the builder's own check as a short warning, with its long
        /// text as tooltip; the panel is hidden when there is none. GetBuilder has to return a
        /// builder here.
        /// </summary>
        private void CheckWarnings(StiReport report)
        {
            var builder = GetBuilder(report);
            var checks = builder.Check();
            this.panelWarning.Visibility = To(checks.Count > 0);
            if (checks.Count > 0)
            {
                this.textWarning.Text = checks[0].ShortMessage;
                this.panelWarning.ToolTip = checks[0].LongMessage;
            }
        }

        /// <summary>
        /// Regenerates the preview from the current code builder; standalone builders are not code
        /// builders, so preview and package id stay empty for them. The NuGet group is collapsed on
        /// every build, and the publish caption is refreshed.
        /// </summary>
        private void BuildCode(StiReport report)
        {
            var codeBuilder = GetBuilder(report) as StiCodeBuilder;

            this.nuGetId = null;
            this.runNuGet.ToolTip = string.Empty;

            this.textBoxCode.Text = string.Empty;
            if (codeBuilder != null)
            {
                textBoxCode.Text = codeBuilder.BuildCode();
                textBoxCode.SyntaxHighlighting = codeBuilder.SyntaxHighlighting;
                this.nuGetId = codeBuilder.NuGetId;
                this.runNuGet.ToolTip = codeBuilder.NuGetId;
            }

            this.groupNuGet.Visibility = To(false);
            this.buttonPublish.Content = GetPublishButtonContent();
        }

        /// <summary>
        /// Creates the localization radios once from the xml files in the localization directory:
        /// Auto first, then one per file named after it, skipping paths that contain "server" or
        /// "ext". Does nothing when the panel already has children or the directory is missing or
        /// empty.
        /// </summary>
        private void BuildLocalization()
        {
            if (this.panelLocalization.Children.Count > 0) return;

            var directory = StiOptions.Localization.GetDirectory();
            if (!Directory.Exists(directory)) return;

            var fileNames = Directory.EnumerateFiles(directory, "*.xml");
            if (!fileNames.Any()) return;

            // With more than ten xml files, only the eight languages listed here stay visible and
            // a show-more button is appended; the count includes skipped files.
            bool showLocalizationSmart = fileNames.Count() > 10;
            string[] languagesSmart = new[]
            {
                "cs", "de", "en", "es", "fr", "pl", "ru", "zh-CHS"
            };
            
            // Auto is checked by default and, like every language button, rebuilds when checked.
            buttonAutoLocalizaton = new PublishRadioButton();
            buttonAutoLocalizaton.Content = "Auto";
            buttonAutoLocalizaton.Tag = "Auto";
            buttonAutoLocalizaton.IsChecked = true;
            buttonAutoLocalizaton.Checked += CheckedChanged;
            this.panelLocalization.Children.Add(buttonAutoLocalizaton);

            foreach (var fileName in fileNames)
            {
                if (fileName.Contains("server") || fileName.Contains("ext")) continue;

                var name = System.IO.Path.GetFileNameWithoutExtension(fileName);

                var itemLocalization = new PublishRadioButton();
                itemLocalization.Checked += CheckedChanged;
                itemLocalization.Content = name;
                itemLocalization.Tag = name;
                if (showLocalizationSmart && !languagesSmart.Contains(name))
                {
                    itemLocalization.Visibility = Visibility.Collapsed;
                }

                // The first listed file becomes the default unless an "en" file exists, which
                // takes over whenever it is reached.
                if (buttonDefaultLocalizaton == null)
                {
                    this.buttonDefaultLocalizaton = itemLocalization;
                }

                if (name == "en")
                {
                    this.buttonDefaultLocalizaton = itemLocalization;
                }

                this.panelLocalization.Children.Add(itemLocalization);
            }

            if (showLocalizationSmart)
            {
                var showMoreButton = new PublishButtonMore();
                showMoreButton.Name = "buttonLocalizationShowMore";
                showMoreButton.Click += ButtonShowMore_Click;
                showMoreButton.ToolTip = StiLocalizationExt.Get("Publish", "ShowMore");
                this.panelLocalization.Children.Add(showMoreButton);
            }
        }

        /// <summary>
        /// Creates one radio per report connection, once, checking the first; each carries its
        /// connection in Tag for the option handlers.
        /// </summary>
        private void BuildConnections()
        {
            if (this.panelConnections.Children.Count > 0) return;

            foreach (var connection in ReportConnections)
            {
                var itemConnection = new PublishRadioButton();
                if (this.panelConnections.Children.Count == 0)
                {
                    itemConnection.IsChecked = true;
                }
                itemConnection.Checked += CheckedChanged;
                itemConnection.Content = connection.Name;
                itemConnection.Tag = connection;
                this.panelConnections.Children.Add(itemConnection);
            }
        }

        /// <summary>
        /// Creates one radio per report parameter, once, checking the first and hiding all after
        /// the fifth; with more than five a show-more button is appended. Example: 7 parameters
        /// give 5 visible, 2 hidden and the button. Returns early when the report has no variables.
        /// </summary>
        private void BuildParameters(StiReport report)
        {
            if (report.Dictionary.Variables.Count == 0 ||
                this.panelParameters.Children.Count > 0) return;

            foreach (var parameter in ReportParameters)
            {
                var itemParameter = new PublishRadioButton();
                if (this.panelParameters.Children.Count == 0)
                {
                    itemParameter.IsChecked = true;
                }
                if (this.panelParameters.Children.Count >= 5)
                {
                    itemParameter.Visibility = Visibility.Collapsed;
                }
                itemParameter.Checked += CheckedChanged;
                itemParameter.Content = parameter.Name;
                if (!string.IsNullOrEmpty(parameter.Description))
                    itemParameter.ToolTip = parameter.Description;
                itemParameter.Tag = parameter;
                this.panelParameters.Children.Add(itemParameter);
            }

            if (this.panelParameters.Children.Count > 5)
            {
                var showMoreButton = new PublishButtonMore();
                showMoreButton.Name = "buttonParametersShowMore";
                showMoreButton.Click += ButtonShowMore_Click;
                this.panelParameters.Children.Add(showMoreButton);
            }
        }

        /// <summary>
        /// Builder for the currently selected code tab.
        /// </summary>
        private StiBuilder GetBuilder(StiReport report)
        {
            return GetBuilder(report, null);
        }

        /// <summary>
        /// Chooses the builder class from publish type, platform, language, framework and code type
        /// (the given one or the selected tab) and caches it. An existing builder of the same class
        /// is returned unchanged; only a change of class creates a new one with the shared options
        /// object. A selection matching no branch returns the previous builder.
        /// </summary>
        private StiBuilder GetBuilder(StiReport report, StiCodeType? code)
        {
            var platformType = GetPlatformType();
            var languageType = GetLanguageType();
            var codeType = code ?? GetCodeType();
            var javascriptFrameworkType = GetJavaScriptFrameworkType();
            var blazorFrameworkType = GetBlazorFrameworkType();

            // Standalone publishing ignores language and code type: JavaScript, WPF, and WinForms
            // for every other platform.
            if (GetPublishType() == StiPublishType.Standalone)
            {
                if (platformType == StiPlatformType.JavaScript)
                {
                    if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptStandaloneBuilder))
                    {
                        this.builder = new StiJavaScriptStandaloneBuilder(report, BuilderOptions);
                    }
                }
                else if (platformType == StiPlatformType.Wpf)
                {
                    if (this.builder == null || this.builder.GetType() != typeof(StiWpfStandaloneBuilder))
                    {
                        this.builder = new StiWpfStandaloneBuilder(report, BuilderOptions);
                    }
                }
                else
                {
                    if (this.builder == null || this.builder.GetType() != typeof(StiWinFormsStandaloneBuilder))
                    {
                        this.builder = new StiWinFormsStandaloneBuilder(report, BuilderOptions);
                    }
                }
            }
            else
            {
                // ASP.NET pairs the HTML tab with ASPX builders and other tabs with code builders;
                // VB.NET only when selected, C# otherwise.
                if (platformType == StiPlatformType.AspNet)
                {
                    if (languageType == StiLanguageType.VBNet && codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiAspNetAspxVBNetCodeBuilder))
                        {
                            this.builder = new StiAspNetAspxVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (languageType == StiLanguageType.VBNet && codeType == StiCodeType.Code)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiAspNetVBNetCodeBuilder))
                        {
                            this.builder = new StiAspNetVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (languageType == StiLanguageType.CSharp && codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiAspNetAspxCSharpCodeBuilder))
                        {
                            this.builder = new StiAspNetAspxCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiAspNetCSharpCodeBuilder))
                        {
                            this.builder = new StiAspNetCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.Mvc)
                {
                    // With Angular, MVC uses the Angular view builder for HTML and the C#
                    // controller builder for Code, whatever the language.
                    if (javascriptFrameworkType == StiJavaScriptFrameworkType.Angular)
                    {
                        if (codeType == StiCodeType.HTML)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiMvcAngularCodeBuilder))
                            {
                                this.builder = new StiMvcAngularCodeBuilder(report, BuilderOptions);
                            }
                        }
                        else if (codeType == StiCodeType.Code)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiMvcAngularControllerCSharpCodeBuilder))
                            {
                                this.builder = new StiMvcAngularControllerCSharpCodeBuilder(report, BuilderOptions);
                            }
                        }
                    }
                    else if (languageType == StiLanguageType.VBNet && codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiMvcViewVBNetCodeBuilder))
                        {
                            this.builder = new StiMvcViewVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (languageType == StiLanguageType.VBNet && codeType == StiCodeType.Code)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiMvcControllerVBNetCodeBuilder))
                        {
                            this.builder = new StiMvcControllerVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (languageType == StiLanguageType.CSharp && codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiMvcViewCSharpCodeBuilder))
                        {
                            this.builder = new StiMvcViewCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiMvcControllerCSharpCodeBuilder))
                        {
                            this.builder = new StiMvcControllerCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.NetCore)
                {
                    // .NET Core is C# only; the framework and code type pick the view or
                    // controller builders.
                    if (javascriptFrameworkType == StiJavaScriptFrameworkType.Angular)
                    {
                        if (codeType == StiCodeType.HTML)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiNetCoreAngularCodeBuilder))
                            {
                                this.builder = new StiNetCoreAngularCodeBuilder(report, BuilderOptions);
                            }
                        }
                        else if (codeType == StiCodeType.Code)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiNetCoreAngularControllerCSharpCodeBuilder))
                            {
                                this.builder = new StiNetCoreAngularControllerCSharpCodeBuilder(report, BuilderOptions);
                            }
                        }
                    }
                    else if (codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiNetCoreViewCSharpCodeBuilder))
                        {
                            this.builder = new StiNetCoreViewCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (codeType == StiCodeType.Code)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiNetCoreControllerCSharpCodeBuilder))
                        {
                            this.builder = new StiNetCoreControllerCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.WinForms)
                {
                    if (languageType == StiLanguageType.VBNet)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiWinFormsVBNetCodeBuilder))
                        {
                            this.builder = new StiWinFormsVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiWinFormsCSharpCodeBuilder))
                        {
                            this.builder = new StiWinFormsCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.Wpf)
                {
                    if (languageType == StiLanguageType.VBNet)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiWpfVBNetCodeBuilder))
                        {
                            this.builder = new StiWpfVBNetCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiWpfCSharpCodeBuilder))
                        {
                            this.builder = new StiWpfCSharpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.Blazor)
                {
                    // Blazor picks by hosting model only.
                    if (blazorFrameworkType == StiBlazorFrameworkType.Server)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiBlazorServerCodeBuilder))
                        {
                            this.builder = new StiBlazorServerCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiBlazorWebAssemblyCodeBuilder))
                        {
                            this.builder = new StiBlazorWebAssemblyCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.JavaScript)
                {
                    if (javascriptFrameworkType == StiJavaScriptFrameworkType.Angular)
                    {
                        if (codeType == StiCodeType.HTML)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptAngularComponentCodeBuilder))
                            {
                                this.builder = new StiJavaScriptAngularComponentCodeBuilder(report, BuilderOptions);
                            }
                        }
                        else
                        {
                            // Angular versions 4 and 5 use the CLI builder for non-HTML tabs; any
                            // other version uses the regular Angular builder.
                            if (BuilderOptions.AngularVersion == 4 || BuilderOptions.AngularVersion == 5)
                            {
                                if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptAngularCliCodeBuilder))
                                {
                                    this.builder = new StiJavaScriptAngularCliCodeBuilder(report, BuilderOptions);
                                }
                            }
                            else
                            {
                                if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptAngularCodeBuilder))
                                {
                                    this.builder = new StiJavaScriptAngularCodeBuilder(report, BuilderOptions);
                                }
                            }
                        }
                    }
                    else if (javascriptFrameworkType == StiJavaScriptFrameworkType.NodeJs)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptNodeJsCodeBuilder))
                        {
                            this.builder = new StiJavaScriptNodeJsCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else if (javascriptFrameworkType == StiJavaScriptFrameworkType.VueJs)
                    {
                        if (codeType == StiCodeType.HTML)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptVueJsIndexCodeBuilder))
                            {
                                this.builder = new StiJavaScriptVueJsIndexCodeBuilder(report, BuilderOptions);
                            }
                        }
                        else
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptVueJsCodeBuilder))
                            {
                                this.builder = new StiJavaScriptVueJsCodeBuilder(report, BuilderOptions);
                            }
                        }
                    }
                    else if (javascriptFrameworkType == StiJavaScriptFrameworkType.React)
                    {
                        if (codeType == StiCodeType.HTML)
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptReactCodeBuilder))
                            {
                                this.builder = new StiJavaScriptReactCodeBuilder(report, BuilderOptions);
                            }
                        }
                        else
                        {
                            if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptReactServerCodeBuilder))
                            {
                                this.builder = new StiJavaScriptReactServerCodeBuilder(report, BuilderOptions);
                            }
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiJavaScriptCodeBuilder))
                        {
                            this.builder = new StiJavaScriptCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.Php)
                {
                    if (codeType == StiCodeType.HTML)
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiPhpHtmlCodeBuilder))
                        {
                            this.builder = new StiPhpHtmlCodeBuilder(report, BuilderOptions);
                        }
                    }
                    else
                    {
                        if (this.builder == null || this.builder.GetType() != typeof(StiPhpCodeBuilder))
                        {
                            this.builder = new StiPhpCodeBuilder(report, BuilderOptions);
                        }
                    }
                }
                else if (platformType == StiPlatformType.Java)
                {
                    if (this.builder == null || this.builder.GetType() != typeof(StiJavaCodeBuilder))
                    {
                        this.builder = new StiJavaCodeBuilder(report, BuilderOptions);
                    }
                }
            }

            // Null only if no branch has ever assigned a builder.
            return this.builder;
        }
        #endregion
    }
}
