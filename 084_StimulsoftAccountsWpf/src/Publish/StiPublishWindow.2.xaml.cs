/*
 * Recomputes the visibility, enabled state, captions and some selections of the publish window's
 * option controls from the loaded report and the user's current choices, then regenerates the code
 * and warnings. Build reads the current platform, publish type, frameworks, action, load source
 * and checkbox states through getter helpers. Many later conditions read controls whose state was
 * changed earlier in the same pass, so the order of the regions matters. Connections, parameters
 * and localization are built before their counts are read, and BuildCode and CheckWarnings run
 * last so they see the final option state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Publish;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    /// <summary>
    /// Interaction logic for StiPublishWindow.xaml
    /// </summary>
    public partial class StiPublishWindow
    {
		#region Methods
        /// <summary>
        /// Runs as one top-to-bottom pass: each region sets visibility from the report flags and
        /// the getters, then calls UpdatePanelSelection on the panel it just changed, so later
        /// regions see the settled state of earlier ones.
        /// </summary>
        private void Build()
        {
			// While lockBuild is true the whole pass is skipped and no control is touched, so
			// several choices can be changed without rebuilding after each one.
			if (this.lockBuild)
				return;

            #region Platforms

            // A report containing a form hides every platform item set in this region, so only
            // items not listed here stay available for form reports.
            this.itemPlatformAspNet.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformRazor.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformBlazor.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformWpf.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformWinForms.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformJavaScript.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformPython.Visibility = (!report.ContainsForm).ToVisibility();
            this.itemPlatformPhp.Visibility = (!report.ContainsForm).ToVisibility();
            // Java and Avalonia are also hidden for dashboards; a report with a dashboard but no
            // form keeps ASP.NET through PHP visible but loses these two.
            this.itemPlatformJava.Visibility = (!report.ContainsDashboard && !report.ContainsForm).ToVisibility();
            this.itemPlatformAvalonia.Visibility = (!report.ContainsDashboard && !report.ContainsForm).ToVisibility();
            // Called only after all platform items have their final visibility, so the selection
            // step works against the current visible set.
            UpdatePanelSelection(this.panelPlatform);
            #endregion Platforms

            #region Panel Options

            // The options grid never shows while the errors grid is visible; otherwise it shows
            // when IsShowOptions is set, and a standalone application forces it visible whatever
            // that flag says.
            this.gridOptions.Visibility = (this.gridErrors.Visibility == Visibility.Collapsed &&
                (IsShowOptions || GetPublishType() == StiPublishType.StandaloneApplication)).ToVisibility();

            // Change Columns
            this.gridCode.SetValue(Grid.ColumnSpanProperty, this.gridOptions.Visibility == Visibility.Visible ? 1 : 3);
            // With options visible the code grid sits in column 2 with span 1 and no left margin;
            // with options hidden it starts at column 0, spans 3 columns and gets a left margin of
            // 10.
            this.gridCode.SetValue(Grid.ColumnProperty, this.gridOptions.Visibility == Visibility.Visible ? 2 : 0);
            var codeMargin = this.gridCode.Margin;
            codeMargin.Left = this.gridOptions.Visibility == Visibility.Visible ? 0 : 10;
            this.gridCode.Margin = codeMargin;

            // The toggle is disabled for standalone applications because the options grid is
            // forced visible there, so hiding it would have no effect.
            this.buttonShowHideOptions.IsEnabled = GetPublishType() != StiPublishType.StandaloneApplication;
            // The caption names the opposite of the current state, so it reads HideOptions while
            // options are shown.
            this.buttonShowHideOptions.Content = IsShowOptions ? StiLocalizationExt.Get("Publish", "HideOptions") : StiLocalizationExt.Get("Publish", "ShowOptions");

            // PublishType
            this.groupPublishType.Visibility = (
                GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.Wpf ||
                GetPlatformType() == StiPlatformType.WinForms).ToVisibility();

            // Include Standalone Libraries
            this.checkIncludeLibrariesToStandalone.Visibility = (GetPublishType() == StiPublishType.StandaloneApplication).ToVisibility();

            // Show Code
            this.gridCode.Visibility = (this.gridErrors.Visibility == Visibility.Collapsed && GetPublishType() == StiPublishType.Code).ToVisibility();
            // Mirrors the earlier column change: if the code grid is hidden the options grid takes
            // all three columns, otherwise one.
            this.gridOptions.SetValue(Grid.ColumnSpanProperty, this.gridCode.Visibility == Visibility.Visible ? 1 : 3);
            // The splitter only makes sense between two visible grids, so it needs both options
            // and code shown.
            this.splitterOptions.Visibility = (this.gridOptions.Visibility == Visibility.Visible && this.gridCode.Visibility == Visibility.Visible).ToVisibility();

            // Get From NuGet
            this.checkUseLatestVersion.Visibility = (GetPublishType() != StiPublishType.StandaloneApplication).ToVisibility();

            // Blazor Framework
            this.groupBlazorFramework.Visibility = (GetPlatformType() == StiPlatformType.Blazor).ToVisibility();
            // Run right after the Blazor group visibility is set so the Blazor framework choice is
            // settled before GetBlazorFrameworkType is read in later regions.
            UpdatePanelSelection(this.panelBlazorFramework);

            // JavaScript Framework
            this.groupJavaScriptFramework.Visibility = (!report.ContainsForm && GetPublishType() != StiPublishType.StandaloneApplication &&
                (GetPlatformType() == StiPlatformType.AspNetCore || GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Java)).ToVisibility();

            // Each framework item is tied to one or more platforms: Java to Java, MVC to ASP.NET
            // Core, and the JS, Node.js, Vue and React items to JavaScript only.
            this.itemJavaScriptFrameworkJava.Visibility = (GetPlatformType() == StiPlatformType.Java).ToVisibility();
            this.itemJavaScriptFrameworkMVC.Visibility = (GetPlatformType() == StiPlatformType.AspNetCore).ToVisibility();
            // Angular is the one framework offered for all three platforms that show this group.
            this.itemJavaScriptFrameworkAngular.Visibility = (GetPlatformType() == StiPlatformType.AspNetCore || GetPlatformType() == StiPlatformType.JavaScript || GetPlatformType() == StiPlatformType.Java).ToVisibility();
            this.itemJavaScriptFrameworkJS.Visibility = (GetPlatformType() == StiPlatformType.JavaScript).ToVisibility();
            this.itemJavaScriptFrameworkNodeJs.Visibility = (GetPlatformType() == StiPlatformType.JavaScript).ToVisibility();
            this.itemJavaScriptFrameworkVueJs.Visibility = (GetPlatformType() == StiPlatformType.JavaScript).ToVisibility();
            this.itemJavaScriptFrameworkReact.Visibility = (GetPlatformType() == StiPlatformType.JavaScript).ToVisibility();

            // Settles the framework selection after the item visibilities change, because
            // GetJavaScriptFrameworkType is read just below and in most later regions.
            UpdatePanelSelection(this.panelJavaScriptFramework);

            // The Angular version and React project type panels appear only for the plain
            // JavaScript platform, not for ASP.NET Core or Java, even though Angular is offered
            // there.
            this.panelAngularVersion.Visibility = (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular).ToVisibility();
            this.panelReactProjectType.Visibility = (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.React).ToVisibility();

            // Python Framework
            this.groupPythonFramework.Visibility = (!report.ContainsForm && GetPublishType() != StiPublishType.StandaloneApplication &&
                GetPlatformType() == StiPlatformType.Python).ToVisibility();

            // Framework Version
            this.groupFrameworkVersion.Visibility = (
                GetPublishType() != StiPublishType.StandaloneApplication &&
                (
                    GetPlatformType() == StiPlatformType.NetCore ||
                    GetPlatformType() == StiPlatformType.AspNetCore ||
                    GetPlatformType() == StiPlatformType.Console ||
                    GetPlatformType() == StiPlatformType.Blazor ||
                    GetPlatformType() == StiPlatformType.Wpf ||
                    GetPlatformType() == StiPlatformType.WinForms ||
                    GetPlatformType() == StiPlatformType.ServerSide
                )).ToVisibility();

            // Stays null for every platform not handled below; UpdatePanelItems then receives null
            // as its third argument.
            string[] visibleFrameworks = null;

            // The checks are independent ifs, but the platform conditions do not overlap, so at
            // most one list is assigned.
            if (GetPlatformType() == StiPlatformType.NetCore)
            {
                visibleFrameworks = new string[] { "NetCore31", "Net50", "Net60", "Net70", "Net80" };
            }

            if (GetPlatformType() == StiPlatformType.Console)
            {
                visibleFrameworks = new string[] { "Net452", "Net472" };
            }

            // Blazor and ServerSide share the same list of four framework items.
            if (GetPlatformType() == StiPlatformType.Blazor || GetPlatformType() == StiPlatformType.ServerSide)
            {
                visibleFrameworks = new string[] { "Net452", "Net472", "NetCore31", "Net50" };
            }

            // Passes null for the second argument and the platform's list, or null, for the third,
            // then the selection is updated so the chosen version stays among the visible items.
            UpdatePanelItems(this.groupFrameworkVersion, null, visibleFrameworks);

            UpdatePanelSelection(this.panelFrameworkVersion);

            #endregion Settings

            #region Libraries
            // The package option appears only when generating code, only when IsNetFramework is
            // true, and only for the listed .NET, PHP and Java platforms.
            this.checkGetLibrariesFromNuGet.Visibility = (GetPublishType() == StiPublishType.Code && this.IsNetFramework &&
                (GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.Blazor ||
                GetPlatformType() == StiPlatformType.Wpf ||
                GetPlatformType() == StiPlatformType.WinForms ||
                GetPlatformType() == StiPlatformType.Php ||
                GetPlatformType() == StiPlatformType.Java)).ToVisibility();

            // The package source name defaults to NuGet and is replaced by Composer for PHP and
            // Maven for Java, then inserted into the localized caption.
            var libsDownloader = "NuGet";
            if (GetPlatformType() == StiPlatformType.Php)
                libsDownloader = "Composer";
            if (GetPlatformType() == StiPlatformType.Java)
                libsDownloader = "Maven";

            this.checkGetLibrariesFromNuGet.Content = string.Format(StiLocalizationExt.Get("Publish", "GetLibrariesFrom"), libsDownloader);

            #endregion

            #region Show Options

            // Only PHP and Python offer server-side processing; its checked state is read later by
            // the HTML template, Show and Design actions, saving to file and compressed scripts.
            this.checkServerSideReportProcessing.Visibility = (GetPlatformType() == StiPlatformType.Php || GetPlatformType() == StiPlatformType.Python).ToVisibility();

            #endregion Options

            #region Load Report

            // Report loading options exist only for the Code publish type.
            this.groupLoadReport.Visibility = (GetPublishType() == StiPublishType.Code).ToVisibility();
            this.checkIncludeReportPackedStringToCode.Visibility = (GetLoadReportSource() == StiReportSourceType.PackedString).ToVisibility();
            // The server-side load option appears only for Python with a File source.
            this.checkLoadReportOnServerSide.Visibility = (GetPlatformType() == StiPlatformType.Python && GetLoadReportSource() == StiReportSourceType.File).ToVisibility();

            // Later ifs overwrite earlier results, so the last matching rule wins; with no match
            // null is passed.
            string[] visibleSources = null;
            // Dashboards, forms, a false IsNetFramework and ASP.NET Core all reduce the list to
            // Class and Assembly.
            if (report.ContainsDashboard || report.ContainsForm || !IsNetFramework || GetPlatformType() == StiPlatformType.AspNetCore)
            {
                visibleSources = new string[] { "Class", "Assembly" };
            }
            // This list replaces the previous one, so a NetCore report containing a dashboard
            // still gets the longer six-item list.
            if (
                GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.ServerSide ||
                GetPlatformType() == StiPlatformType.Python ||
                GetBlazorFrameworkType() == StiBlazorFrameworkType.Server)
            {
                visibleSources = new string[] { "Stream", "ByteArray", "Resource", "Class", "Assembly", "ShowMore" };
            }
            // Java replaces any earlier list and uses String in place of Stream.
            if (GetPlatformType() == StiPlatformType.Java)
            {
                visibleSources = new string[] { "String", "ByteArray", "Resource", "Class", "Assembly", "ShowMore" };
            }

            // The fixed four-item list goes as the second argument and the platform-dependent
            // list, or null, as the third.
            UpdatePanelItems(this.groupLoadReport, new string[] { "ByteArray", "Resource", "Class", "Assembly" }, visibleSources);
            #endregion Load Report

            #region Action

            this.groupAction.Visibility = (GetPublishType() == StiPublishType.Code).ToVisibility();

            // Using a rendered report is not offered for dashboards, forms, continuous preview, or
            // sources that already hold a document file or snapshot.
            this.checkUseRenderedReport.Visibility = (
                !report.ContainsDashboard &&
                !report.ContainsForm &&
                GetReportActionType() != StiReportActionType.ContinuousPreview &&
                GetLoadReportSource() != StiReportSourceType.DocumentFile &&
                GetLoadReportSource() != StiReportSourceType.ReportSnapshot &&
                GetLoadReportSource() != StiReportSourceType.DocumentSnapshot).ToVisibility();

            // The compilation cache option needs every listed condition at once: interpretation
            // mode, a File source, rendered report unchecked, a true IsNetFramework and one of the
            // .NET desktop or web platforms.
            this.checkUseCompilationCache.Visibility = (!report.ContainsDashboard &&
                !report.ContainsForm &&
                report?.CalculationMode == StiCalculationMode.Interpretation &&
                GetReportActionType() != StiReportActionType.ContinuousPreview &&
                !GetCheckedState(this.checkUseRenderedReport) &&
                GetLoadReportSource() == StiReportSourceType.File &&
                IsNetFramework &&
                GetPlatformType() != StiPlatformType.ServerSide &&
                GetPlatformType() != StiPlatformType.JavaScript &&
                GetPlatformType() != StiPlatformType.Php &&
                GetPlatformType() != StiPlatformType.Python &&
                GetPlatformType() != StiPlatformType.Java).ToVisibility();

            // The full-screen viewer option applies only to Preview on the listed platforms and
            // never to form reports.
            this.checkFullScreenViewer.Visibility = (!report.ContainsForm &&
                GetReportActionType() == StiReportActionType.Preview &&
                (GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.Console ||
                GetPlatformType() == StiPlatformType.Blazor ||
                GetPlatformType() == StiPlatformType.JavaScript ||
                GetPlatformType() == StiPlatformType.Php ||
                GetPlatformType() == StiPlatformType.Python)).ToVisibility();

            // Offered only when a WPF platform is combined with the Designer action.
            this.checkUseWpfDesignerV2.Visibility = (!report.ContainsForm &&
                GetPlatformType() == StiPlatformType.Wpf &&
                GetReportActionType() == StiReportActionType.Designer).ToVisibility();

            // PHP and Python can use an HTML template only when report processing runs in the
            // browser, so checking server-side processing hides it.
            this.checkUseHtmlTemplate.Visibility = ((GetPlatformType() == StiPlatformType.Php ||
                GetPlatformType() == StiPlatformType.Python) &&
                !GetCheckedState(this.checkServerSideReportProcessing)).ToVisibility();

            // Pivot Actions
            this.itemActionShow.Visibility = (
                GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.Vue &&
                !GetCheckedState(this.checkServerSideReportProcessing)).ToVisibility();

            // Export is hidden for Blazor WebAssembly and for the Java platform with the Java
            // framework; every other combination keeps it visible.
            this.itemActionExport.Visibility = ((GetPlatformType() != StiPlatformType.Blazor || GetBlazorFrameworkType() != StiBlazorFrameworkType.WebAssembly) &&
                (GetPlatformType() != StiPlatformType.Java || GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.Java)).ToVisibility();

            // Design needs all groups true: not WinForms with a dashboard, not Vue on ASP.NET Core
            // or JavaScript, not Java with the Java framework, no snapshot source and no
            // server-side processing.
            this.itemActionDesign.Visibility = (
                (GetPlatformType() != StiPlatformType.WinForms || !report.ContainsDashboard) &&
                ((GetPlatformType() != StiPlatformType.AspNetCore && GetPlatformType() != StiPlatformType.JavaScript)
                || GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.Vue) &&
                ((GetPlatformType() != StiPlatformType.Java)
                || GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.Java) &&
                (GetLoadReportSource() != StiReportSourceType.DocumentSnapshot &&
                GetLoadReportSource() != StiReportSourceType.ReportSnapshot) &&
                (!GetCheckedState(this.checkServerSideReportProcessing))).ToVisibility();

            // Updates the action selection once all action items have their final visibility; the
            // export format region below reads the export item's checked state.
            UpdatePanelSelection(this.panelAction);

            #region Export Format

            // Format choices are shown only while the export action item is checked and the report
            // has no form.
            this.groupExportFormat.Visibility = (!report.ContainsForm && GetCheckedState(this.itemActionExport)).ToVisibility();

            // The data and image sub-format groups follow the checked state of their parent format
            // items.
            this.groupExportFormatData.Visibility = GetCheckedState(this.itemExportFormatData).ToVisibility();
            this.groupExportFormatImage.Visibility = GetCheckedState(this.itemExportFormatImage).ToVisibility();

            // Dashboards pass null instead of a list; all other reports pass the fixed list.
            string[] hiddenExportFormats = report.ContainsDashboard ? null : new string[] { "Ppt", "Text", "Rtf", "Xps", "Ppt", "Odt", "Ods" };
            // The default list depends on IsNetFramework: true gives only ImageEmf, false adds
            // Xps.
            string[] visibleExportFormats = this.IsNetFramework ? new string[] { "ImageEmf" } : new string[] { "Xps", "ImageEmf" };

            // The branches are exclusive, so a dashboard report uses the dashboard list whatever
            // the platform; for example, a non-dashboard Blazor report passes the fixed list and
            // Xps plus Image.
            if (report.ContainsDashboard)
            {
                visibleExportFormats = new string[] { "Text", "Rtf", "Xps", "Ppt", "Odt", "Ods", "Word", "Data", "ImageEmf", "ShowMore" };
            }
            else if (GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.ServerSide ||
                GetPlatformType() == StiPlatformType.Python)
            {
                visibleExportFormats = new string[] { "ImageEmf" };
            }
            else if (GetPlatformType() == StiPlatformType.Blazor)
            {
                visibleExportFormats = new string[] { "Xps", "Image" };
            }
            else if (GetPlatformType() == StiPlatformType.Java)
            {
                visibleExportFormats = new string[] { "Ppt", "DataDbf", "DataDif", "ImageGif", "ImageTiff", "ImageEmf" };
            }
            UpdatePanelItems(this.groupExportFormat, hiddenExportFormats, visibleExportFormats);

            // Changing export settings is hidden once exported pages are saved to an archive.
            this.checkChangeExportSettings.Visibility = (!GetCheckedState(this.checkSaveExportedPagesToArchive)).ToVisibility();

            // Saving the export to a file is offered only together with server-side processing.
            this.checkSaveExportedReportToFile.Visibility = GetCheckedState(this.checkServerSideReportProcessing).ToVisibility();
            #endregion Export Format

            #endregion Action

            #region Register Data

            // Must run before ReportConnections is read just below, otherwise the count would be
            // stale.
            BuildConnections();

            // Connections are irrelevant when a rendered report is used, and the group hides when
            // the report has none.
            this.groupConnections.Visibility = (!GetCheckedState(this.checkUseRenderedReport) && ReportConnections.Count > 0).ToVisibility();
            this.panelConnectioOptions.Visibility = (GetPublishType() == StiPublishType.Code && !GetCheckedState(this.checkEmbedAllDataToResources)).ToVisibility();

            // Options for Reg Data
            this.panelRegData.Visibility = (GetCheckedState(this.radioConnectionsRegData)).ToVisibility();
            // Both RegData sub-options need the RegData panel shown and the Preview action; the
            // first also needs one of the listed .NET platforms.
            this.checkRegDataOnlyForPreview.Visibility = (panelRegData.Visibility == Visibility.Visible &&
                GetReportActionType() == StiReportActionType.Preview &&
                (GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.Console ||
                GetPlatformType() == StiPlatformType.Blazor)).ToVisibility();

            // Synchronization is hidden while registration is limited to preview.
            this.checkRegDataSynchronize.Visibility = (panelRegData.Visibility == Visibility.Visible &&
                GetReportActionType() == StiReportActionType.Preview &&
                !GetCheckedState(this.checkRegDataOnlyForPreview)).ToVisibility();

            // Business object registration is limited to the listed .NET platforms.
            this.itemRegDataBusinessObject.Visibility = (
                GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.Console ||
                GetPlatformType() == StiPlatformType.Blazor ||
                GetPlatformType() == StiPlatformType.WinForms).ToVisibility();

            // ServerSide, Python and Java cannot register data from code, so that radio button is
            // hidden for them.
            this.radioConnectionsRegData.Visibility = (
                GetPlatformType() != StiPlatformType.ServerSide &&
                GetPlatformType() != StiPlatformType.Python &&
                GetPlatformType() != StiPlatformType.Java).ToVisibility();

            // Hiding a checked radio would leave no visible choice, so the selection moves to
            // connections from the report.
            if (this.radioConnectionsRegData.Visibility == Visibility.Collapsed)
            {
                if (this.radioConnectionsRegData.IsChecked == true)
                    this.radioConnectionsFromReport.IsChecked = true;
            }
            // Runs after the radio fallback so the RegData panel selection reflects the final
            // connection mode.
            UpdatePanelSelection(this.panelRegData);

            UpdateConnectionsState();

            // The data adapter platform choice appears only for JavaScript with at least one SQL
            // connection and data not embedded in resources.
            this.panelDataAdapterPlatform.Visibility = (GetPlatformType() == StiPlatformType.JavaScript &&
                !GetCheckedState(this.checkEmbedAllDataToResources) && GetSqlConnectionsCount() > 0).ToVisibility();
            #endregion Register Data

            #region Parameters

            // Fills ReportParameters, which the group visibility below depends on.
            BuildParameters(report);

            // Parameters are shown only for generated code without a rendered report or continuous
            // preview, and only when the report has parameters.
            this.groupParameters.Visibility = (
                !GetCheckedState(this.checkUseRenderedReport) &&
                GetPublishType() == StiPublishType.Code &&
                GetReportActionType() != StiReportActionType.ContinuousPreview &&
                ReportParameters.Count > 0).ToVisibility();

            // Replacement on the server is an option only for PHP and Python.
            this.radioParametersReplaceServer.Visibility = (
                GetPlatformType() == StiPlatformType.Php ||
                GetPlatformType() == StiPlatformType.Python).ToVisibility();

            // Asking the user for parameters makes sense only for the Preview action.
            this.radioParametersRequestFromUser.Visibility = (GetReportActionType() == StiReportActionType.Preview).ToVisibility();

            // Both captions use the same localized format: the client-side one gets a JavaScript
            // prefix for PHP and Python and an empty prefix elsewhere, and the server-side one
            // gets PHP or Python.
            this.radioParametersReplace.Content = string.Format(StiLocalizationExt.Get("Publish", "ParametersReplace"), (
                    GetPlatformType() == StiPlatformType.Php || GetPlatformType() == StiPlatformType.Python ? "JavaScript " : string.Empty));
            // Any platform other than PHP gets the Python prefix, but this radio is visible only
            // for PHP and Python.
            this.radioParametersReplaceServer.Content = string.Format(StiLocalizationExt.Get("Publish", "ParametersReplace"), (GetPlatformType() == StiPlatformType.Php ? "PHP " : "Python "));

            UpdateParametersState();

            UpdatePanelSelection(this.panelParameters);

            #endregion Parameters

            #region License key

            // The product ident may be null; in that case the key is never treated as valid.
            var licProductIdent = GetProductIdent();
            var licKey = StiLicenseKeyValidator.GetLicenseKey();
            var licDate = GetProductDate();

            // A missing key or a key with no products counts as free.
            var licKeyFree = (licKey == null || licKey.Products.Count == 0);
            var licKeyValid = !licKeyFree && licProductIdent != null && StiLicenseKeyValidator.IsValid(licProductIdent.Value, licKey);
            // The key is expired when no product entry both matches and runs to licDate; an entry
            // matches when its Ident shares a bit with the product ident or equals
            // StiProductIdent.Stimulsoft, so a matching entry whose expiration date falls one day
            // before licDate counts as expired.
            var licKeyExpired = licKeyValid && !licKey.Products.Any(p =>
                (((int)p.Ident & (int)licProductIdent.Value) != 0 || p.Ident == StiProductIdent.Stimulsoft) && p.ExpirationDate.Date >= licDate);

            // The trial notice appears in every case except a valid key that has not expired.
            this.textTrial.Visibility = (licKeyFree || !licKeyValid || licKeyExpired).ToVisibility();
            // Free wins over expired; any other shown case, including an invalid key, uses
            // TrialVersionNotIncluded.
            this.textTrial.Text = StiLocalizationExt.Get("Publish", licKeyFree ? "TrialVersion" : licKeyExpired ? "TrialVersionHasExpired" : "TrialVersionNotIncluded");

            // Without a current key the option is disabled and forced unchecked, so the key type
            // panel below reads it as unchecked.
            this.checkIncludeLicenseKey.IsEnabled = StiLicense.Key != null;
            if (!this.checkIncludeLicenseKey.IsEnabled)
            {
                this.checkIncludeLicenseKey.IsChecked = false;
            }

            // The key type panel is hidden for standalone applications and Blazor WebAssembly even
            // when the key is included.
            this.panelLicenseKeyType.Visibility = (
                GetCheckedState(this.checkIncludeLicenseKey) && 
                GetPublishType() != StiPublishType.StandaloneApplication && 
                GetBlazorFrameworkType() != StiBlazorFrameworkType.WebAssembly).ToVisibility();

            #endregion License key

            #region Localization

            // Fills panelLocalization, whose child count decides whether the option below is
            // offered.
            BuildLocalization();

            // Needs at least one localization entry, and for the Designer action it is offered
            // only on WPF and WinForms.
            this.checkIncludeLocalization.Visibility = (panelLocalization.Children.Count > 0 && (GetPlatformType() == StiPlatformType.Wpf || GetPlatformType() == StiPlatformType.WinForms || GetReportActionType() != StiReportActionType.Designer)).ToVisibility();
            // The panel follows the IncludeLocalization builder option, not the checkbox's own
            // visibility.
            this.panelLocalization.Visibility = BuilderOptions.IncludeLocalization.ToVisibility();

            // The auto and default localization buttons are null-checked before use.
            if (this.buttonAutoLocalizaton != null)
            {
                this.buttonAutoLocalizaton.Visibility = (
                !BuilderOptions.IncludeStandaloneLibs &&
                GetPlatformType() != StiPlatformType.AspNetCore &&
                GetPlatformType() != StiPlatformType.ServerSide &&
                GetPlatformType() != StiPlatformType.Python &&
                GetPlatformType() != StiPlatformType.Java).ToVisibility();

                // As with the RegData radio, a hidden automatic choice is cleared and the default
                // choice is checked in its place.
                if (this.buttonAutoLocalizaton.Visibility == Visibility.Collapsed)
                {
                    if (this.buttonAutoLocalizaton.IsChecked == true)
                    {
                        this.buttonAutoLocalizaton.IsChecked = false;
                        if (this.buttonDefaultLocalizaton != null)
                            this.buttonDefaultLocalizaton.IsChecked = true;
                    }
                }
            }
            #endregion Localization

            #region UI Theme

            // The theme option appears for standalone applications and for both preview actions,
            // never for forms.
            this.checkIncludeUITheme.Visibility =
                (!report.ContainsForm && (GetPublishType() == StiPublishType.StandaloneApplication || GetReportActionType() == StiReportActionType.Preview || GetReportActionType() == StiReportActionType.ContinuousPreview)).ToVisibility();

            if (BuilderOptions.IncludeUITheme)
            {
                // Appearance settings apply to WPF, WinForms and Avalonia; accent color to WPF and
                // WinForms only.
                this.groupThemeAppearance.Visibility = 
                    (GetPlatformType() == StiPlatformType.Wpf || GetPlatformType() == StiPlatformType.WinForms || GetPlatformType() == StiPlatformType.Avalonia).ToVisibility();
                
                this.groupThemeAccentColor.Visibility = 
                    (this.groupThemeAppearance.Visibility == Visibility.Visible && (GetPlatformType() != StiPlatformType.Avalonia)).ToVisibility();

                // The chained assignment gives style and background the same value: shown exactly
                // when the appearance group is hidden.
                this.groupThemeStyle.Visibility = 
                    this.groupThemeBackground.Visibility = (this.groupThemeAppearance.Visibility != Visibility.Visible).ToVisibility();

                // The Auto theme item is for WPF and WinForms, and LightGray for WinForms only.
                this.comboBoxItemThemeAuto.Visibility = (GetPlatformType() == StiPlatformType.Wpf || GetPlatformType() == StiPlatformType.WinForms).ToVisibility();
                this.comboBoxItemThemeLightGray.Visibility = (GetPlatformType() == StiPlatformType.WinForms).ToVisibility();
            }
            else
            {
                // With the UI theme excluded, all four theme groups are collapsed whatever the
                // platform.
                this.groupThemeStyle.Visibility = Visibility.Collapsed;
                this.groupThemeBackground.Visibility = Visibility.Collapsed;
                this.groupThemeAppearance.Visibility = Visibility.Collapsed;
                this.groupThemeAccentColor.Visibility = Visibility.Collapsed;
            }
            #endregion UI Theme

            #region Compressed

            // && binds tighter than ||: shown for ServerSide or Python without server-side
            // processing, or for JavaScript when the framework is not Vue and the React project
            // type is not Create.
            this.checkUseCompressedScripts.Visibility =
                ((GetPlatformType() == StiPlatformType.ServerSide ||
                 GetPlatformType() == StiPlatformType.Python) && !GetCheckedState(this.checkServerSideReportProcessing) ||
                 GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() != StiJavaScriptFrameworkType.Vue &&
                 GetReactProjectType() != StiReactProjectType.Create).ToVisibility();
            #endregion Compressed

            #region Code


            // Precedence again groups each && pair, so JavaScript and Java count only with Vue,
            // and Python only with the HTML template checked.
            this.itemCodeHtml.Visibility = (GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.Console ||
                GetPlatformType() == StiPlatformType.Blazor ||
                GetPlatformType() == StiPlatformType.WinForms ||
                GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Vue ||
                GetPlatformType() == StiPlatformType.Java && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Vue ||
                GetPlatformType() == StiPlatformType.Php ||
                (GetPlatformType() == StiPlatformType.Python && GetCheckedState(this.checkUseHtmlTemplate))).ToVisibility();

            // Overrides the result above: form reports in Preview never offer the HTML item.
            if (report.ContainsForm && GetReportActionType() == StiReportActionType.Preview)
            {
                this.itemCodeHtml.Visibility = (false).ToVisibility();
            }

            // Code output covers the listed .NET platforms and JavaScript only when Angular is
            // chosen.
            this.itemCodeCode.Visibility = (
                GetPlatformType() == StiPlatformType.NetCore ||
                GetPlatformType() == StiPlatformType.AspNetCore ||
                GetPlatformType() == StiPlatformType.Console ||
                GetPlatformType() == StiPlatformType.Blazor ||
                GetPlatformType() == StiPlatformType.WinForms ||
                (GetPlatformType() == StiPlatformType.JavaScript &&
                GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Angular)).ToVisibility();

            // Script output covers ServerSide, Python and Java, and JavaScript with Vue or a React
            // project of type Create.
            this.itemCodeScript.Visibility = (GetPlatformType() == StiPlatformType.ServerSide ||
                GetPlatformType() == StiPlatformType.Python || GetPlatformType() == StiPlatformType.Java ||
                GetPlatformType() == StiPlatformType.JavaScript && (GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.Vue ||
                (GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.React && GetReactProjectType() == StiReactProjectType.Create))).ToVisibility();

            // Updates the code item selection after all three items have their final visibility.
            UpdatePanelSelection(this.panelCode);
            #endregion Code

            #region Language

            // The language choice needs a true IsNetFramework and one of NetCore, WPF, WinForms or
            // JavaScript with MVC.
            this.panelLanguage.Visibility = (
                this.IsNetFramework &&
                (GetPlatformType() == StiPlatformType.NetCore ||
                (GetPlatformType() == StiPlatformType.JavaScript && GetJavaScriptFrameworkType() == StiJavaScriptFrameworkType.MVC) ||
                GetPlatformType() == StiPlatformType.Wpf ||
                GetPlatformType() == StiPlatformType.WinForms)).ToVisibility();

            #endregion Langauge

            #region Code

            // Runs after every option is settled, so the generated code reflects this pass.
            BuildCode(report);

            // Warnings are checked last, against the same final state.
            CheckWarnings(report);
            #endregion Code
        }
		#endregion
    }
}
