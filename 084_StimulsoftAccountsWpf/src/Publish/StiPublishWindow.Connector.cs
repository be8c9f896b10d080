using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;

namespace Stimulsoft.Accounts.Wpf.Publish
{
    /// <summary>
    /// Interaction logic for PublishWindow.xaml
    /// </summary>
    public partial class StiPublishWindow : StiWindow, IStiPublishWindow, IStiDialogCenterWindow, IStiDialogWindow, System.Windows.Markup.IComponentConnector
    {
        #region Controls

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.4.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((StiPublishWindow)(target)).Loaded += new System.Windows.RoutedEventHandler(this.This_Loaded);
                    ((StiPublishWindow)(target)).Closed += new System.EventHandler(this.This_Closed);
                    ((StiPublishWindow)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.This_KeyDown);
                    return;
                case 2:
                    this.gridPlatforms = ((System.Windows.Controls.Grid)(target));
                    return;
                case 3:
                    this.panelPlatforms = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 4:
                    this.textPlatform = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 5:
                    this.panelPlatform = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 6:
                    this.itemPlatformAspNet = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformAspNet)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 7:
                    this.itemPlatformMvc = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformMvc)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 8:
                    this.itemPlatformRazor = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformRazor)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 9:
                    this.itemPlatformWinForms = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformWinForms)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 10:
                    this.itemPlatformWpf = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformWpf)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 11:
                    this.itemPlatformBlazor = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformBlazor)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 12:
                    this.itemPlatformJavaScript = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformJavaScript)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 13:
                    this.itemPlatformPhp = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformPhp)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 14:
                    this.itemPlatformPython = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformPython)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 15:
                    this.itemPlatformJava = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformJava)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 16:
                    this.itemPlatformAvalonia = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPlatformAvalonia)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 17:
                    this.textTrial = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 18:
                    this.hyperlinkNuGet = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLinkButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.hyperlinkNuGet)).Click += new System.Windows.RoutedEventHandler(this.HyperlinkNuGet_Click);
                    return;
                case 19:
                    this.menuItemNuGetCopy = ((Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)(target));
                    ((System.Windows.Controls.MenuItem)(this.menuItemNuGetCopy)).Click += new System.Windows.RoutedEventHandler(this.MenuItemNuGetCopyClick);
                    return;
                case 20:
                    this.gridOptions = ((System.Windows.Controls.Grid)(target));
                    return;
                case 21:
                    this.groupPublishType = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 22:
                    this.textPublishType = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 23:
                    this.panelPublishType = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 24:
                    this.itemPublishTypeProject = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPublishTypeProject)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 25:
                    this.itemPublishTypeStandalone = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPublishTypeStandalone)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 26:
                    this.checkIncludeLibrariesToStandalone = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLibrariesToStandalone)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLibrariesToStandalone)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 27:
                    this.groupJavaScriptFramework = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 28:
                    this.textJavaScriptFramework = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 29:
                    this.panelJavaScriptFramework = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 30:
                    this.itemJavaScriptFrameworkJava = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkJava)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 31:
                    this.itemJavaScriptFrameworkMVC = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkMVC)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 32:
                    this.itemJavaScriptFrameworkJS = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkJS)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 33:
                    this.itemJavaScriptFrameworkAngular = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkAngular)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 34:
                    this.itemJavaScriptFrameworkNodeJs = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkNodeJs)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 35:
                    this.itemJavaScriptFrameworkVueJs = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkVueJs)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 36:
                    this.itemJavaScriptFrameworkReact = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemJavaScriptFrameworkReact)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 37:
                    this.panelAngularVersion = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 38:
                    this.labelAngularVersion = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 39:
                    this.comboAngularVersion = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)(target));
                    ((System.Windows.Controls.Primitives.Selector)(this.comboAngularVersion)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.AngularVersionSelectionChanged);
                    return;
                case 40:
                    this.panelReactProjectType = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 41:
                    this.labelReactProjectType = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 42:
                    this.itemReactProjectTypeJS = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemReactProjectTypeJS)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 43:
                    this.itemReactProjectTypeTypeScript = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemReactProjectTypeTypeScript)).Checked += new System.Windows.RoutedEventHandler(this.PlatformCheckedChanged);
                    return;
                case 44:
                    this.groupPythonFramework = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 45:
                    this.textPythonFramework = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 46:
                    this.panelPythonFramework = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 47:
                    this.itemPythonFrameworkDjango = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPythonFrameworkDjango)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 48:
                    this.itemPythonFrameworkFlask = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPythonFrameworkFlask)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 49:
                    this.itemPythonFrameworkTornado = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemPythonFrameworkTornado)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 50:
                    this.groupBlazorFramework = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 51:
                    this.textBlazorFramework = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 52:
                    this.panelBlazorFramework = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 53:
                    this.itemBlazorServerFramework = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemBlazorServerFramework)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 54:
                    this.itemBlazorWebAssemblyFramework = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemBlazorWebAssemblyFramework)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 55:
                    this.groupFrameworkVersion = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 56:
                    this.textFrameworkVersion = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 57:
                    this.panelFrameworkVersion = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 58:
                    this.itemFrameworkVersionNet452 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet452)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 59:
                    this.itemFrameworkVersionNet472 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet472)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 60:
                    this.itemFrameworkVersionNetCore31 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNetCore31)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 61:
                    this.itemFrameworkVersionNet50 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet50)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 62:
                    this.itemFrameworkVersionNet60 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet60)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 63:
                    this.itemFrameworkVersionNet70 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet70)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 64:
                    this.itemFrameworkVersionNet80 = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemFrameworkVersionNet80)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 65:
                    this.checkGetLibrariesFromNuGet = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkGetLibrariesFromNuGet)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkGetLibrariesFromNuGet)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 66:
                    this.checkServerSideReportProcessing = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkServerSideReportProcessing)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkServerSideReportProcessing)).Unchecked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 67:
                    this.groupLoadReport = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 68:
                    this.textLoadReport = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 69:
                    this.panelLoadReport = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 70:
                    this.itemLoadReportFile = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportFile)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 71:
                    this.itemLoadReportString = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportString)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 72:
                    this.itemLoadReportHyperlink = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportHyperlink)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 73:
                    this.itemLoadReportStream = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportStream)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 74:
                    this.itemLoadReportByteArray = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportByteArray)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 75:
                    this.itemLoadReportResource = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportResource)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 76:
                    this.itemLoadReportClass = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportClass)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 77:
                    this.itemLoadReportAssembly = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLoadReportAssembly)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 78:
                    this.buttonLoadReportShowMore = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishButtonMore)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonLoadReportShowMore)).Click += new System.Windows.RoutedEventHandler(this.ButtonShowMore_Click);
                    return;
                case 79:
                    this.checkIncludeReportPackedStringToCode = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeReportPackedStringToCode)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeReportPackedStringToCode)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 80:
                    this.checkLoadReportOnServerSide = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkLoadReportOnServerSide)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkLoadReportOnServerSide)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 81:
                    this.groupAction = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 82:
                    this.textAction = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 83:
                    this.panelAction = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 84:
                    this.itemActionShow = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemActionShow)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 85:
                    this.itemActionExport = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemActionExport)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 86:
                    this.itemActionDesign = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemActionDesign)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 87:
                    this.checkUseRenderedReport = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseRenderedReport)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseRenderedReport)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 88:
                    this.checkUseCompilationCache = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseCompilationCache)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseCompilationCache)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 89:
                    this.checkFullScreenViewer = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkFullScreenViewer)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkFullScreenViewer)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 90:
                    this.checkUseWpfDesignerV2 = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseWpfDesignerV2)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseWpfDesignerV2)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 91:
                    this.checkUseHtmlTemplate = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseHtmlTemplate)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseHtmlTemplate)).Unchecked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 92:
                    this.groupExportFormat = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 93:
                    this.textExportFormat = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 94:
                    this.panelExportFormat = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 95:
                    this.itemExportFormatPdf = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatPdf)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 96:
                    this.itemExportFormatExcel = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatExcel)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 97:
                    this.itemExportFormatWord = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatWord)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 98:
                    this.itemExportFormatHtml = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatHtml)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 99:
                    this.itemExportFormatText = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatText)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 100:
                    this.itemExportFormatRtf = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatRtf)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 101:
                    this.itemExportFormatData = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatData)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 102:
                    this.itemExportFormatImage = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImage)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 103:
                    this.itemExportFormatXps = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatXps)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 104:
                    this.itemExportFormatPpt = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatPpt)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 105:
                    this.itemExportFormatOdt = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatOdt)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 106:
                    this.itemExportFormatOds = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatOds)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 107:
                    this.buttonExportFormatShowMore = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishButtonMore)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonExportFormatShowMore)).Click += new System.Windows.RoutedEventHandler(this.ButtonShowMore_Click);
                    return;
                case 108:
                    this.groupExportFormatData = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 109:
                    this.textExportFormatData = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 110:
                    this.panelExportFormatData = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 111:
                    this.itemExportFormatDataCsv = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataCsv)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 112:
                    this.itemExportFormatDataDbf = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataDbf)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 113:
                    this.itemExportFormatDataXml = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataXml)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 114:
                    this.itemExportFormatDataJson = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataJson)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 115:
                    this.itemExportFormatDataDif = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataDif)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 116:
                    this.itemExportFormatDataSylk = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatDataSylk)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 117:
                    this.groupExportFormatImage = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 118:
                    this.textExportFormatImage = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 119:
                    this.panelExportFormatImage = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 120:
                    this.itemExportFormatImagePng = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImagePng)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 121:
                    this.itemExportFormatImageJpeg = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageJpeg)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 122:
                    this.itemExportFormatImageGif = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageGif)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 123:
                    this.itemExportFormatImageTiff = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageTiff)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 124:
                    this.itemExportFormatImageBmp = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageBmp)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 125:
                    this.itemExportFormatImagePcx = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImagePcx)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 126:
                    this.itemExportFormatImageEmf = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageEmf)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 127:
                    this.itemExportFormatImageSvg = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageSvg)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 128:
                    this.itemExportFormatImageSvgz = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemExportFormatImageSvgz)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 129:
                    this.checkSaveExportedPagesToArchive = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkSaveExportedPagesToArchive)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkSaveExportedPagesToArchive)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 130:
                    this.checkChangeExportSettings = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkChangeExportSettings)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkChangeExportSettings)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 131:
                    this.checkSaveExportedReportToFile = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkSaveExportedReportToFile)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkSaveExportedReportToFile)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 132:
                    this.groupConnections = ((Stimulsoft.Controls.Wpf.ControlsV3.StiGroupBox)(target));
                    return;
                case 133:
                    this.checkEmbedAllDataToResources = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkEmbedAllDataToResources)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkEmbedAllDataToResources)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 134:
                    this.panelConnectioOptions = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 135:
                    this.panelConnections = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 136:
                    this.radioConnectionsFromReport = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioConnectionsFromReport)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 137:
                    this.radioConnectionsReplace = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioConnectionsReplace)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 138:
                    this.radioConnectionsRegData = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioConnectionsRegData)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 139:
                    this.panelRegData = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 140:
                    this.itemRegDataXml = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemRegDataXml)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 141:
                    this.itemRegDataJson = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemRegDataJson)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 142:
                    this.itemRegDataBusinessObject = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemRegDataBusinessObject)).Checked += new System.Windows.RoutedEventHandler(this.ConnectionCheckedChanged);
                    return;
                case 143:
                    this.checkRegDataOnlyForPreview = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkRegDataOnlyForPreview)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkRegDataOnlyForPreview)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 144:
                    this.checkRegDataSynchronize = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkRegDataSynchronize)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkRegDataSynchronize)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 145:
                    this.panelDataAdapterPlatform = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 146:
                    this.textDataAdapterPlatform = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 147:
                    this.itemDataAdapterPlatformNodeJs = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformNodeJs)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 148:
                    this.itemDataAdapterPlatformPHP = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformPHP)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 149:
                    this.itemDataAdapterPlatformAspNet = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformAspNet)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 150:
                    this.itemDataAdapterPlatformNetCore = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformNetCore)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 151:
                    this.itemDataAdapterPlatformJava = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformJava)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 152:
                    this.itemDataAdapterPlatformPython = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemDataAdapterPlatformPython)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 153:
                    this.groupParameters = ((Stimulsoft.Controls.Wpf.ControlsV3.StiGroupBox)(target));
                    return;
                case 154:
                    this.panelParameters = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 155:
                    this.radioParametersFromReport = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioParametersFromReport)).Checked += new System.Windows.RoutedEventHandler(this.ParameterCheckedChanged);
                    return;
                case 156:
                    this.radioParametersReplace = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioParametersReplace)).Checked += new System.Windows.RoutedEventHandler(this.ParameterCheckedChanged);
                    return;
                case 157:
                    this.radioParametersReplaceServer = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioParametersReplaceServer)).Checked += new System.Windows.RoutedEventHandler(this.ParameterCheckedChanged);
                    return;
                case 158:
                    this.radioParametersRequestFromUser = ((Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.radioParametersRequestFromUser)).Checked += new System.Windows.RoutedEventHandler(this.ParameterCheckedChanged);
                    return;
                case 159:
                    this.groupAddons = ((Stimulsoft.Controls.Wpf.ControlsV3.StiGroupBox)(target));
                    return;
                case 160:
                    this.checkUseLatestVersion = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseLatestVersion)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseLatestVersion)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 161:
                    this.checkIncludeLicenseKey = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLicenseKey)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLicenseKey)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 162:
                    this.panelLicenseKeyType = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 163:
                    this.itemLicenseKeyTypeString = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLicenseKeyTypeString)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 164:
                    this.itemLicenseKeyTypeFile = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLicenseKeyTypeFile)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 165:
                    this.checkIncludeLocalization = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLocalization)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeLocalization)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 166:
                    this.panelLocalization = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 167:
                    this.checkIncludeUITheme = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeUITheme)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkIncludeUITheme)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 168:
                    this.groupThemeStyle = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 169:
                    this.textThemeStyle = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 170:
                    this.panelThemeStyle = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 171:
                    this.itemThemeStyleBlue = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleBlue)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 172:
                    this.itemThemeStyleCarmine = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleCarmine)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 173:
                    this.itemThemeStyleGreen = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleGreen)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 174:
                    this.itemThemeStyleOrange = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleOrange)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 175:
                    this.itemThemeStylePurple = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStylePurple)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 176:
                    this.itemThemeStyleTeal = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleTeal)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 177:
                    this.itemThemeStyleViolet = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeStyleViolet)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 178:
                    this.groupThemeBackground = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 179:
                    this.textThemeBackground = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 180:
                    this.panelThemeBackground = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 181:
                    this.itemThemeBackgroundWhite = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundWhite)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundWhite)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 182:
                    this.itemThemeBackgroundLightGray = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundLightGray)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundLightGray)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 183:
                    this.itemThemeBackgroundDarkGray = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundDarkGray)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundDarkGray)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 184:
                    this.itemThemeBackgroundBlack = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundBlack)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeBackgroundBlack)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 185:
                    this.groupThemeAppearance = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 186:
                    this.textThemeAppearance = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 187:
                    this.panelThemeAppearance = ((System.Windows.Controls.Grid)(target));
                    return;
                case 188:
                    this.comboBoxThemeAppearance = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox)(target));
                    ((System.Windows.Controls.Primitives.Selector)(this.comboBoxThemeAppearance)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxThemeAppearance_SelectionChanged);
                    return;
                case 189:
                    this.comboBoxItemThemeAuto = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem)(target));
                    return;
                case 190:
                    this.comboBoxItemThemeLight = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem)(target));
                    return;
                case 191:
                    this.comboBoxItemThemeLightGray = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem)(target));
                    return;
                case 192:
                    this.comboBoxItemThemeDark = ((Stimulsoft.Controls.Wpf.ControlsV3.StiComboBoxItem)(target));
                    return;
                case 193:
                    this.groupThemeAccentColor = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 194:
                    this.textThemeAccentColor = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 195:
                    this.panelThemeAccentColor = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 196:
                    this.itemThemeAccentColorAuto = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorAuto)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 197:
                    this.itemThemeAccentColorAutoBrush = ((System.Windows.Media.ImageBrush)(target));
                    return;
                case 198:
                    this.itemThemeAccentColorBlue = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorBlue)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 199:
                    this.itemThemeAccentColorCarmine = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorCarmine)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 200:
                    this.itemThemeAccentColorGreen = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorGreen)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 201:
                    this.itemThemeAccentColorOrange = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorOrange)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 202:
                    this.itemThemeAccentColorTeal = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorTeal)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 203:
                    this.itemThemeAccentColorViolet = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishThemeRadioButton)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemThemeAccentColorViolet)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 204:
                    this.checkUseCompressedScripts = ((Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseCompressedScripts)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.checkUseCompressedScripts)).Unchecked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 205:
                    this.splitterOptions = ((System.Windows.Controls.GridSplitter)(target));
                    return;
                case 206:
                    this.gridCode = ((System.Windows.Controls.Grid)(target));
                    return;
                case 207:
                    this.panelCode = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 208:
                    this.itemCodeHtml = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButtonCodeTab)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemCodeHtml)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 209:
                    this.itemCodeCode = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButtonCodeTab)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemCodeCode)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 210:
                    this.itemCodeScript = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButtonCodeTab)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemCodeScript)).Checked += new System.Windows.RoutedEventHandler(this.CheckedChanged);
                    return;
                case 211:
                    this.panelLanguage = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 212:
                    this.itemLanguageCSharp = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButtonLanguage)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLanguageCSharp)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 213:
                    this.itemLanguageVBNet = ((Stimulsoft.Controls.Wpf.ControlsV3.PublishRadioButtonLanguage)(target));
                    ((System.Windows.Controls.Primitives.ToggleButton)(this.itemLanguageVBNet)).Checked += new System.Windows.RoutedEventHandler(this.LanguageCheckedChanged);
                    return;
                case 214:
                    this.textBoxCode = ((Stimulsoft.Editor.Wpf.TextEditor)(target));
                    return;
                case 215:
                    this.menuItemCodeCopy = ((Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)(target));
                    ((System.Windows.Controls.MenuItem)(this.menuItemCodeCopy)).Click += new System.Windows.RoutedEventHandler(this.MenuItemCodeCopy_Click);
                    return;
                case 216:
                    this.panelCodeCopy = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 217:
                    this.buttonCodeCopy = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonCodeCopy)).Click += new System.Windows.RoutedEventHandler(this.MenuItemCodeCopy_Click);
                    return;
                case 218:
                    this.progressMain = ((Stimulsoft.Controls.Wpf.ControlsV3.BigProgressControl)(target));
                    return;
                case 219:
                    this.gridErrors = ((System.Windows.Controls.Grid)(target));
                    return;
                case 220:
                    this.labelErrors = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDescription)(target));
                    return;
                case 221:
                    this.buttonErrorsReadMore = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonErrorsReadMore)).Click += new System.Windows.RoutedEventHandler(this.ButtonErrorsReadMore_Click);
                    return;
                case 222:
                    this.panelFooter = ((Stimulsoft.Controls.Wpf.ControlsV3.StiChildFooter)(target));
                    return;
                case 223:
                    this.buttonShowHideOptions = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonShowHideOptions)).Click += new System.Windows.RoutedEventHandler(this.ButtonShowHideOptions_Click);
                    return;
                case 224:
                    this.panelWarning = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 225:
                    this.imageWarning = ((System.Windows.Controls.Image)(target));
                    return;
                case 226:
                    this.textWarning = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 227:
                    this.textProgress = ((Stimulsoft.Controls.Wpf.ControlsV3.StiLabelDefault)(target));
                    return;
                case 228:
                    this.progressPublish = ((Stimulsoft.Controls.Wpf.ControlsV3.ProgressWithoutDelayControl)(target));
                    return;
                case 229:
                    this.buttonPublish = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButtonColor)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonPublish)).Click += new System.Windows.RoutedEventHandler(this.ButtonPublish_Click);
                    return;
                case 230:
                    this.buttonClose = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonClose)).Click += new System.Windows.RoutedEventHandler(this.ButtonClose_Click);
                    return;
                case 231:
                    this.buttonCancel = ((Stimulsoft.Controls.Wpf.ControlsV3.StiButton)(target));
                    ((System.Windows.Controls.Primitives.ButtonBase)(this.buttonCancel)).Click += new System.Windows.RoutedEventHandler(this.ButtonCancel_Click);
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion
    }
}
