using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Publish;
using Stimulsoft.Report.Publish.Builders;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    /// <summary>
    /// The handlers of the publish window's elements and the getters that read its choices; Build (StiPublishWindow.2.xaml.cs)
    /// shows and hides the groups from them, GetBuilder picks the code builder of the chosen platform.
    /// </summary>
    public partial class StiPublishWindow
    {
        #region Fields
        private const string SettingsKey = "StiPublishWindow";
        private readonly List<Panel> panelsShownMore = new List<Panel>();
        #endregion

        #region Properties
        private bool IsNetFramework => true;

        private StiBuilderOptions BuilderOptions
        {
            get
            {
                if (this.builderOptions == null)
                    this.builderOptions = new StiBuilderOptions();

                this.builderOptions.ReportAction = GetReportActionType();
                this.builderOptions.LoadReportSource = GetLoadReportSource();
                this.builderOptions.ExportFormat = GetExportFormat();
                this.builderOptions.ChangeExportSettings = GetCheckedState(this.checkChangeExportSettings);
                this.builderOptions.FullScreenViewer = GetCheckedState(this.checkFullScreenViewer);
                this.builderOptions.IncludeLicenseKey = GetCheckedState(this.checkIncludeLicenseKey);
                this.builderOptions.IncludeLocalization = GetCheckedState(this.checkIncludeLocalization);
                this.builderOptions.AutoLocalization = GetCheckedState(this.buttonAutoLocalizaton);
                this.builderOptions.Localization = GetLocalization();
                this.builderOptions.IncludeUITheme = GetCheckedState(this.checkIncludeUITheme);
                this.builderOptions.ThemeStyle = GetCheckedName(this.panelThemeStyle, "itemThemeStyle", "Blue");
                this.builderOptions.ThemeBackground = GetCheckedName(this.panelThemeBackground, "itemThemeBackground", "White");
                this.builderOptions.IncludeStandaloneLibs = GetCheckedState(this.checkIncludeLibrariesToStandalone);
                this.builderOptions.Connections = this.ReportConnections;
                this.builderOptions.Parameters = this.ReportParameters;

                return this.builderOptions;
            }
        }

        private List<StiReportConnection> ReportConnections => this.reportConnections ?? (this.reportConnections = StiConnectionsHelper.GetFrom(report));

        private List<StiReportParameter> ReportParameters => this.reportParameters ?? (this.reportParameters = StiParametersHelper.GetFrom(report));
        #endregion

        #region Methods.Localization
        private void Localize()
        {
            this.Title = StiLocalization.Get("Buttons", "Publish");
            this.buttonShowHideOptions.Content = StiLocalizationExt.Get("Publish", "HideOptions");
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel");
            this.labelErrors.Text = StiLocalizationExt.Get("Publish", "ReportErrors");
        }

        private void DoScaling()
        {
            this.Width = StiScale.XXI(this.Width);
            this.Height = StiScale.YYI(this.Height);
        }
        #endregion

        #region Methods.Events
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.progressMain.IsActive = false;
            this.progressMain.Visibility = Visibility.Collapsed;

            // A report with errors cannot be published: the window offers to show them.
            if (report == null || new StiCheckEngine().CheckReport(report).Any(c => c.Status == StiCheckStatus.Error))
            {
                this.gridErrors.Visibility = Visibility.Visible;
                return;
            }

            StiSettings.Load();
            IsShowOptions = StiSettings.GetBool(SettingsKey, "IsShowOptions", true);
            BuildConnections();

            this.panelPlatforms.Visibility = Visibility.Visible;
            this.panelFooter.Visibility = Visibility.Visible;
            this.lockBuild = false;

            SetIndex(this.panelPlatform, StiSettings.GetInt(SettingsKey, "Platform", 0));
            SetIndex(this.panelAction, StiSettings.GetInt(SettingsKey, "Action", 0));
            Build();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            if (this.gridErrors.Visibility == Visibility.Visible) return;

            StiSettings.Load();
            StiSettings.Set(SettingsKey, "IsShowOptions", IsShowOptions);
            StiSettings.Set(SettingsKey, "Platform", GetIndex(this.panelPlatform));
            StiSettings.Set(SettingsKey, "Action", GetIndex(this.panelAction));
            StiSettings.Save();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) Close();
        }

        private void CheckedChanged(object sender, RoutedEventArgs e)
        {
            Build();
        }

        private void LanguageCheckedChanged(object sender, RoutedEventArgs e)
        {
            Build();
        }

        private void AngularVersionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PlatformCheckedChanged(sender, null);
        }

        private void ComboBoxThemeAppearance_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Build();
        }

        /// <summary>
        /// A new platform or framework shows its first code tab: the page, then the script, then the code.
        /// </summary>
        private void PlatformCheckedChanged(object sender, RoutedEventArgs e)
        {
            Build();
            if (lockBuild) return;

            if (this.itemCodeHtml.Visibility == Visibility.Visible) this.itemCodeHtml.IsChecked = true;
            else if (this.itemCodeScript.Visibility == Visibility.Visible) this.itemCodeScript.IsChecked = true;
            else this.itemCodeCode.IsChecked = true;
        }

        /// <summary>
        /// Gives the checked connection the usage of the checked option.
        /// </summary>
        private void ConnectionCheckedChanged(object sender, RoutedEventArgs e)
        {
            var connection = GetCheckedTag(this.panelConnections) as StiReportConnection;
            if (connection != null)
            {
                if (this.radioConnectionsFromReport.IsChecked == true) connection.Usage = StiConnectionUsageType.FromReport;
                if (this.radioConnectionsReplace.IsChecked == true) connection.Usage = StiConnectionUsageType.Replace;
                if (this.radioConnectionsRegData.IsChecked == true)
                {
                    connection.Usage = this.itemRegDataJson.IsChecked == true ? StiConnectionUsageType.Json :
                        this.itemRegDataBusinessObject.IsChecked == true ? StiConnectionUsageType.BusinessObject : StiConnectionUsageType.Xml;
                }
            }
            Build();
        }

        /// <summary>
        /// Gives the checked parameter the usage of the checked option.
        /// </summary>
        private void ParameterCheckedChanged(object sender, RoutedEventArgs e)
        {
            var parameter = GetCheckedTag(this.panelParameters) as StiReportParameter;
            if (parameter != null)
            {
                parameter.Usage = this.radioParametersReplace.IsChecked == true || this.radioParametersReplaceServer.IsChecked == true
                    ? StiParameterUsageType.Replace : StiParameterUsageType.Report;
            }
            Build();
        }

        /// <summary>
        /// Shows the rare items of the button's panel and takes the button away.
        /// </summary>
        private void ButtonShowMore_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var panel = button?.Parent as Panel;
            if (panel == null) return;

            panelsShownMore.Add(panel);
            foreach (UIElement child in panel.Children)
            {
                if (child is RadioButton) child.Visibility = Visibility.Visible;
            }
            panel.Children.Remove(button);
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
            this.buttonCancel.Visibility = Visibility.Collapsed;
        }

        private void ButtonErrorsReadMore_Click(object sender, RoutedEventArgs e)
        {
            IsNeedToCheck = true;
            Close();
        }

        private void HyperlinkNuGet_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(nuGetId))
                System.Diagnostics.Process.Start("https://www.nuget.org/packages/" + nuGetId);
        }

        private void MenuItemNuGetCopyClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(nuGetId))
                Clipboard.SetText(nuGetId);
        }

        private void MenuItemCodeCopy_Click(object sender, RoutedEventArgs e)
        {
            var text = this.textBoxCode.SelectedText;
            Clipboard.SetText(string.IsNullOrWhiteSpace(text) ? this.textBoxCode.Text : text);
        }

        /// <summary>
        /// Saves the code file of the chosen platform and, in its reports folder, the report that the code loads.
        /// </summary>
        private void ButtonPublish_Click(object sender, RoutedEventArgs e)
        {
            var codeBuilder = GetBuilder(report) as StiCodeBuilder;
            if (codeBuilder == null) return;

            var dialog = new SaveFileDialog
            {
                FileName = Path.GetFileName(codeBuilder.CodeFileName),
                Filter = "All files (*.*)|*.*"
            };
            if (dialog.ShowDialog(this) != true) return;

            File.WriteAllText(dialog.FileName, codeBuilder.BuildCode());

            var reportsFolder = Path.Combine(Path.GetDirectoryName(dialog.FileName), codeBuilder.ReportsFolder);
            Directory.CreateDirectory(reportsFolder);
            report.Save(Path.Combine(reportsFolder, codeBuilder.ReportFileName));
        }
        #endregion

        #region Methods.Getters
        private StiPublishType GetPublishType()
        {
            return GetCheckedState(this.itemPublishTypeStandalone) ? StiPublishType.StandaloneApplication : StiPublishType.Code;
        }

        /// <summary>
        /// The platform of the checked item; ASP.NET stands for ASP.NET Core, MVC for the .NET Core MVC application and Razor for
        /// the server-side pages.
        /// </summary>
        private StiPlatformType GetPlatformType()
        {
            if (this.itemPlatformAspNet.IsChecked == true) return StiPlatformType.AspNetCore;
            if (this.itemPlatformMvc.IsChecked == true) return StiPlatformType.NetCore;
            if (this.itemPlatformRazor.IsChecked == true) return StiPlatformType.ServerSide;
            if (this.itemPlatformWpf.IsChecked == true) return StiPlatformType.Wpf;
            if (this.itemPlatformBlazor.IsChecked == true) return StiPlatformType.Blazor;
            if (this.itemPlatformJavaScript.IsChecked == true) return StiPlatformType.JavaScript;
            if (this.itemPlatformPhp.IsChecked == true) return StiPlatformType.Php;
            if (this.itemPlatformPython.IsChecked == true) return StiPlatformType.Python;
            if (this.itemPlatformJava.IsChecked == true) return StiPlatformType.Java;
            if (this.itemPlatformAvalonia.IsChecked == true) return StiPlatformType.Avalonia;
            return StiPlatformType.WinForms;
        }

        private StiProductIdent? GetProductIdent()
        {
            switch (GetPlatformType())
            {
                case StiPlatformType.WinForms: return StiProductIdent.Net;
                case StiPlatformType.Wpf: return StiProductIdent.Wpf;
                case StiPlatformType.Avalonia: return StiProductIdent.Avalonia;
                case StiPlatformType.JavaScript: return StiProductIdent.Js;
                case StiPlatformType.Php: return StiProductIdent.Php;
                case StiPlatformType.Python: return StiProductIdent.Python;
                case StiPlatformType.Java: return StiProductIdent.Java;
                default: return StiProductIdent.Web;
            }
        }

        private DateTime GetProductDate()
        {
            return StiVersion.Created.Date;
        }

        private StiJavaScriptFrameworkType GetJavaScriptFrameworkType()
        {
            if (GetCheckedState(this.itemJavaScriptFrameworkJava)) return StiJavaScriptFrameworkType.Java;
            if (GetCheckedState(this.itemJavaScriptFrameworkMVC)) return StiJavaScriptFrameworkType.MVC;
            if (GetCheckedState(this.itemJavaScriptFrameworkAngular)) return StiJavaScriptFrameworkType.Angular;
            if (GetCheckedState(this.itemJavaScriptFrameworkNodeJs)) return StiJavaScriptFrameworkType.NodeJs;
            if (GetCheckedState(this.itemJavaScriptFrameworkVueJs)) return StiJavaScriptFrameworkType.Vue;
            if (GetCheckedState(this.itemJavaScriptFrameworkReact)) return StiJavaScriptFrameworkType.React;
            return StiJavaScriptFrameworkType.JS;
        }

        private StiReactProjectType GetReactProjectType()
        {
            return GetCheckedState(this.itemReactProjectTypeTypeScript) ? StiReactProjectType.TypeScript : StiReactProjectType.Create;
        }

        private StiBlazorFrameworkType GetBlazorFrameworkType()
        {
            return GetCheckedState(this.itemBlazorWebAssemblyFramework) ? StiBlazorFrameworkType.WebAssembly : StiBlazorFrameworkType.Server;
        }

        private StiReportSourceType GetLoadReportSource()
        {
            if (GetCheckedState(this.itemLoadReportString)) return GetCheckedState(this.checkIncludeReportPackedStringToCode) ? StiReportSourceType.PackedString : StiReportSourceType.String;
            if (GetCheckedState(this.itemLoadReportHyperlink)) return StiReportSourceType.Hyperlink;
            if (GetCheckedState(this.itemLoadReportStream)) return StiReportSourceType.Stream;
            if (GetCheckedState(this.itemLoadReportByteArray)) return StiReportSourceType.ByteArray;
            if (GetCheckedState(this.itemLoadReportResource)) return StiReportSourceType.Resource;
            if (GetCheckedState(this.itemLoadReportClass)) return StiReportSourceType.Class;
            if (GetCheckedState(this.itemLoadReportAssembly)) return StiReportSourceType.Assembly;
            return StiReportSourceType.File;
        }

        private StiReportActionType GetReportActionType()
        {
            if (this.itemActionExport.IsChecked == true) return StiReportActionType.Export;
            if (this.itemActionDesign.IsChecked == true) return StiReportActionType.Designer;
            return StiReportActionType.Preview;
        }

        private StiCodeType GetCodeType()
        {
            if (GetCheckedState(this.itemCodeHtml)) return StiCodeType.Html;
            if (GetCheckedState(this.itemCodeScript)) return StiCodeType.Script;
            return StiCodeType.Code;
        }

        private StiExportFormat GetExportFormat()
        {
            if (this.itemExportFormatExcel.IsChecked == true) return StiExportFormat.Excel2007;
            if (this.itemExportFormatWord.IsChecked == true) return StiExportFormat.Word2007;
            if (this.itemExportFormatHtml.IsChecked == true) return StiExportFormat.Html;
            if (this.itemExportFormatText.IsChecked == true) return StiExportFormat.Text;
            if (this.itemExportFormatRtf.IsChecked == true) return StiExportFormat.Rtf;
            if (this.itemExportFormatXps.IsChecked == true) return StiExportFormat.Xps;
            if (this.itemExportFormatPpt.IsChecked == true) return StiExportFormat.Ppt2007;
            if (this.itemExportFormatOdt.IsChecked == true) return StiExportFormat.Odt;
            if (this.itemExportFormatOds.IsChecked == true) return StiExportFormat.Ods;
            if (this.itemExportFormatData.IsChecked == true)
            {
                if (this.itemExportFormatDataDbf.IsChecked == true) return StiExportFormat.Dbf;
                if (this.itemExportFormatDataXml.IsChecked == true) return StiExportFormat.Xml;
                if (this.itemExportFormatDataJson.IsChecked == true) return StiExportFormat.Json;
                if (this.itemExportFormatDataDif.IsChecked == true) return StiExportFormat.Dif;
                if (this.itemExportFormatDataSylk.IsChecked == true) return StiExportFormat.Sylk;
                return StiExportFormat.Csv;
            }
            if (this.itemExportFormatImage.IsChecked == true)
            {
                if (this.itemExportFormatImageJpeg.IsChecked == true) return StiExportFormat.ImageJpeg;
                if (this.itemExportFormatImageGif.IsChecked == true) return StiExportFormat.ImageGif;
                if (this.itemExportFormatImageTiff.IsChecked == true) return StiExportFormat.ImageTiff;
                if (this.itemExportFormatImageBmp.IsChecked == true) return StiExportFormat.ImageBmp;
                if (this.itemExportFormatImagePcx.IsChecked == true) return StiExportFormat.ImagePcx;
                if (this.itemExportFormatImageEmf.IsChecked == true) return StiExportFormat.ImageEmf;
                if (this.itemExportFormatImageSvg.IsChecked == true) return StiExportFormat.ImageSvg;
                if (this.itemExportFormatImageSvgz.IsChecked == true) return StiExportFormat.ImageSvgz;
                return StiExportFormat.ImagePng;
            }
            return StiExportFormat.Pdf;
        }

        private string GetLocalization()
        {
            if (!GetCheckedState(this.checkIncludeLocalization)) return null;
            return GetCheckedTag(this.panelLocalization) as string;
        }

        private int GetSqlConnectionsCount()
        {
            return report.Dictionary.Databases.OfType<StiSqlDatabase>().Count();
        }

        private string GetPublishButtonContent()
        {
            return GetPublishType() == StiPublishType.StandaloneApplication
                ? StiLocalizationExt.Get("Publish", "SaveStandalonePackage")
                : StiLocalizationExt.Get("Publish", "SaveProjectPackage");
        }

        /// <summary>
        /// The code builder of the chosen platform, framework, code tab and language; kept while the choice stays the same.
        /// </summary>
        private StiBuilder GetBuilder(StiReport report)
        {
            var type = GetBuilderType();
            if (this.builder == null || this.builder.GetType() != type)
                this.builder = (StiBuilder)Activator.CreateInstance(type, report, BuilderOptions);

            return this.builder;
        }

        private Type GetBuilderType()
        {
            var code = GetCodeType();
            var vb = this.panelLanguage.Visibility == Visibility.Visible && this.itemLanguageVBNet.IsChecked == true;
            var framework = GetJavaScriptFrameworkType();

            switch (GetPlatformType())
            {
                case StiPlatformType.AspNetCore:
                    if (framework == StiJavaScriptFrameworkType.Angular)
                        return code == StiCodeType.Html ? typeof(StiNetCoreAngularCodeBuilder) : typeof(StiNetCoreAngularControllerCSharpCodeBuilder);
                    return code == StiCodeType.Html ? typeof(StiNetCoreViewCSharpCodeBuilder) : typeof(StiNetCoreControllerCSharpCodeBuilder);

                case StiPlatformType.NetCore:
                    if (code == StiCodeType.Html) return vb ? typeof(StiMvcViewVBNetCodeBuilder) : typeof(StiMvcViewCSharpCodeBuilder);
                    return vb ? typeof(StiMvcControllerVBNetCodeBuilder) : typeof(StiMvcControllerCSharpCodeBuilder);

                case StiPlatformType.ServerSide:
                    return typeof(StiRazorPageCodeBuilder);

                case StiPlatformType.Wpf:
                    return vb ? typeof(StiWpfVBNetCodeBuilder) : typeof(StiWpfCSharpCodeBuilder);

                case StiPlatformType.Avalonia:
                    return typeof(StiAvaloniaCodeBuilder);

                case StiPlatformType.Blazor:
                    return GetBlazorFrameworkType() == StiBlazorFrameworkType.WebAssembly
                        ? typeof(StiBlazorNet50WebAssemblyCodeBuilder) : typeof(StiBlazorNet50ServerCodeBuilder);

                case StiPlatformType.JavaScript:
                    switch (framework)
                    {
                        case StiJavaScriptFrameworkType.Angular:
                            return code == StiCodeType.Html ? typeof(StiJavaScriptAngularComponentCodeBuilder) : typeof(StiJavaScriptAngularCodeBuilder);
                        case StiJavaScriptFrameworkType.NodeJs:
                            return typeof(StiJavaScriptNodeJsCodeBuilder);
                        case StiJavaScriptFrameworkType.Vue:
                            return code == StiCodeType.Html ? typeof(StiJavaScriptVueJsIndexCodeBuilder) : typeof(StiJavaScriptVueJsCodeBuilder);
                        case StiJavaScriptFrameworkType.React:
                            return typeof(StiJavaScriptReactCodeBuilder);
                        default:
                            return typeof(StiJavaScriptCodeBuilder);
                    }

                case StiPlatformType.Php:
                    return code == StiCodeType.Html ? typeof(StiPhpHtmlCodeBuilder) : typeof(StiPhpCodeBuilder);

                case StiPlatformType.Python:
                    return typeof(StiPythonCodeBuilder);

                case StiPlatformType.Java:
                    return typeof(StiJavaCodeBuilder);

                default:
                    return vb ? typeof(StiWinFormsVBNetCodeBuilder) : typeof(StiWinFormsCSharpCodeBuilder);
            }
        }
        #endregion

        #region Methods.Panels
        private Visibility To(bool value)
        {
            return value ? Visibility.Visible : Visibility.Collapsed;
        }

        private bool GetCheckedState(ToggleButton button)
        {
            return GetCheckedState(button, true);
        }

        /// <summary>
        /// A toggle counts as on when it is checked and enabled, and neither it (when checkVisibility) nor its panel or the
        /// panel's parent is collapsed: choices of hidden groups fall back to their defaults.
        /// </summary>
        private bool GetCheckedState(ToggleButton button, bool checkVisibility)
        {
            if (button == null) return false;

            var parent = button.Parent as FrameworkElement;
            if (parent != null && parent.Visibility == Visibility.Collapsed) return false;

            parent = parent?.Parent as FrameworkElement;
            if (parent != null && parent.Visibility == Visibility.Collapsed) return false;

            if (checkVisibility && button.Visibility != Visibility.Visible) return false;

            return button.IsChecked == true && button.IsEnabled;
        }

        /// <summary>
        /// The tag of the checked radio button of the panel.
        /// </summary>
        private object GetCheckedTag(Panel panel)
        {
            return panel.Children.OfType<RadioButton>().FirstOrDefault(b => b.IsChecked == true)?.Tag;
        }

        /// <summary>
        /// The name of the checked radio button of the panel without its prefix.
        /// </summary>
        private string GetCheckedName(Panel panel, string prefix, string defaultName)
        {
            var button = panel.Children.OfType<RadioButton>().FirstOrDefault(b => b.IsChecked == true);
            return button != null ? button.Name.Substring(prefix.Length) : defaultName;
        }

        private int GetIndex(Panel panel)
        {
            var buttons = panel.Children.OfType<RadioButton>().ToList();
            return buttons.FindIndex(b => b.IsChecked == true);
        }

        private void SetIndex(Panel panel, int index)
        {
            var buttons = panel.Children.OfType<RadioButton>().ToList();
            if (index >= 0 && index < buttons.Count)
                buttons[index].IsChecked = true;
        }

        /// <summary>
        /// Shows the items of the panel (and of the panels in it), but those whose names end with one of the hidden names,
        /// unless they also end with one of the visible names; a checked item that is hidden loses its check, and the panel's
        /// selection then moves to its first visible item. "ShowMore" among the visible names keeps the show-more button;
        /// after it was clicked nothing of the panel is hidden.
        /// </summary>
        private void UpdatePanelItems(Panel panel, string[] hiddenItems, string[] visibleItems)
        {
            hiddenItems = hiddenItems ?? new string[0];
            visibleItems = visibleItems ?? new string[0];

            foreach (var child in panel.Children.OfType<FrameworkElement>().ToList())
            {
                if (child is Panel childPanel)
                {
                    UpdatePanelItems(childPanel, hiddenItems, visibleItems);
                    continue;
                }
                if (!(child is ButtonBase) || string.IsNullOrEmpty(child.Name)) continue;

                var isShowMore = child.Name.EndsWith("ShowMore");
                var isHidden = isShowMore
                    ? !visibleItems.Contains("ShowMore")
                    : !panelsShownMore.Contains(panel) && hiddenItems.Any(child.Name.EndsWith) && !visibleItems.Any(child.Name.EndsWith);

                child.Visibility = To(!isHidden);
                if (isHidden && child is RadioButton radio && radio.IsChecked == true)
                    radio.IsChecked = false;
            }
        }

        /// <summary>
        /// Checks the first visible and enabled radio button of the panel when none of them is checked.
        /// </summary>
        private void UpdatePanelSelection(Panel panel)
        {
            var buttons = panel.Children.OfType<RadioButton>().ToList();
            if (buttons.Any(b => b.IsChecked == true && b.IsEnabled && b.Visibility == Visibility.Visible)) return;

            var first = buttons.FirstOrDefault(b => b.IsEnabled && b.Visibility == Visibility.Visible);
            if (first != null) first.IsChecked = true;
        }

        /// <summary>
        /// Shows the usage of the checked connection in the option buttons.
        /// </summary>
        private void UpdateConnectionsState()
        {
            var connection = GetCheckedTag(this.panelConnections) as StiReportConnection;
            if (connection == null) return;

            switch (connection.Usage)
            {
                case StiConnectionUsageType.FromReport:
                    this.radioConnectionsFromReport.IsChecked = true;
                    break;

                case StiConnectionUsageType.Replace:
                    this.radioConnectionsReplace.IsChecked = true;
                    break;

                default:
                    this.radioConnectionsRegData.IsChecked = true;
                    this.itemRegDataXml.IsChecked = connection.Usage == StiConnectionUsageType.Xml;
                    this.itemRegDataJson.IsChecked = connection.Usage == StiConnectionUsageType.Json;
                    this.itemRegDataBusinessObject.IsChecked = connection.Usage == StiConnectionUsageType.BusinessObject;
                    break;
            }
        }

        /// <summary>
        /// Shows the usage of the checked parameter in the option buttons.
        /// </summary>
        private void UpdateParametersState()
        {
            var parameter = GetCheckedTag(this.panelParameters) as StiReportParameter;
            if (parameter == null) return;

            if (parameter.Usage == StiParameterUsageType.Replace)
                this.radioParametersReplace.IsChecked = true;
            else
                this.radioParametersFromReport.IsChecked = true;
        }
        #endregion
    }
}
