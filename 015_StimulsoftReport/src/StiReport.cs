using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The report: its pages with their components, its dictionary of data, its styles and the
    /// description of the template (name, alias, author, units, culture). Templates are saved and
    /// loaded as .mrt (XML), .mrz (packed), .mrx (encrypted with a password) and JSON.
    /// </summary>
    [ToolboxItem(true)]
    public partial class StiReport :
        Component,
        ICloneable,
        IStiReport
    {
        #region Fields
        private StiPagesCollection pages;
        private StiDictionary dictionary;
        private StiStylesCollection styles;
        #endregion

        #region IStiReport
        IEnumerable<IStiReportPage> IStiReport.FetchPages()
        {
            return Pages.ToList().OfType<IStiReportPage>();
        }
        #endregion

        #region IStiApp
        IStiAppDictionary IStiApp.GetDictionary()
        {
            return Dictionary;
        }
        #endregion

        #region IStiAppCell
        string IStiAppCell.GetKey()
        {
            return Key;
        }

        void IStiAppCell.SetKey(string key)
        {
            Key = key;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Returns a copy of the report made from its saved template, so the copy shares no
        /// page, component, style or dictionary object with this report. Registered data is
        /// shared, as the data belongs to the application, not to the template.
        /// </summary>
        public object Clone()
        {
            var report = new StiReport();
            report.LoadFromString(SaveToString());
            report.ReportFile = ReportFile;
            report.Password = Password;
            report.RegData(DataStore);
            report.IsModified = IsModified;

            return report;
        }
        #endregion

        #region Properties.Template
        /// <summary>
        /// Gets or sets the key of the report; a new report gets a new key.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the name of the report; it names the class of the report in code.
        /// </summary>
        [StiSerializable]
        [DefaultValue("Report")]
        [Category("Report")]
        public string ReportName { get; set; } = "Report";

        /// <summary>
        /// Gets or sets the name of the report shown to the user.
        /// </summary>
        [StiSerializable]
        [DefaultValue("Report")]
        [Category("Report")]
        public string ReportAlias { get; set; } = "Report";

        [StiSerializable]
        [DefaultValue("")]
        [Category("Report")]
        public string ReportAuthor { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the report's icon (the bytes of an image file), which the designers edit in its own row.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public byte[] ReportIcon { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [Category("Report")]
        public string ReportDescription { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the picture of the report that the report server shows as its thumbnail (none by default).
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Image ReportImage { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier of the template; it changes on each save.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string ReportGuid { get; set; }

        /// <summary>
        /// Gets or sets the time the template was created.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public DateTime ReportCreated { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the time the template was last saved.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public DateTime ReportChanged { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the version of the program that saved the template.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string ReportVersion { get; set; }

        /// <summary>
        /// Gets or sets the path of the file the template was loaded from or saved to.
        /// </summary>
        [Browsable(false)]
        public string ReportFile { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the format the template was opened in or last saved in by the designer;
        /// null for a report that was neither.
        /// </summary>
        [Browsable(false)]
        public SaveLoad.StiReportSaveFormatId? SaveFormat { get; set; }

        /// <summary>
        /// Gets or sets the password of the last encrypted template loaded or saved.
        /// </summary>
        [Browsable(false)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the unit of the report in which positions and sizes are given.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiReportUnitType.Centimeters)]
        [Category("Report")]
        public StiReportUnitType ReportUnit
        {
            get
            {
                return reportUnit;
            }
            set
            {
                if (reportUnit == value) return;

                // Outside loading, the positions and sizes of the components are converted to the
                // new unit, so the layout stays the same.
                var oldUnit = Unit;
                reportUnit = value;

                if (!IsSerializing && pages != null)
                {
                    var newUnit = Unit;
                    foreach (StiPage page in pages)
                    {
                        page.Convert(oldUnit, newUnit);
                    }
                }
            }
        }
        private StiReportUnitType reportUnit = StiReportUnitType.Centimeters;

        /// <summary>
        /// Gets or sets the unit object for the report unit (the shared instances of StiUnit, compared by reference).
        /// </summary>
        [Browsable(false)]
        public StiUnit Unit
        {
            get
            {
                switch (ReportUnit)
                {
                    case StiReportUnitType.HundredthsOfInch:
                        return StiUnit.HundredthsOfInch;

                    case StiReportUnitType.Inches:
                        return StiUnit.Inches;

                    case StiReportUnitType.Millimeters:
                        return StiUnit.Millimeters;

                    default:
                        return StiUnit.Centimeters;
                }
            }
            set
            {
                if (value is StiHundredthsOfInchUnit) ReportUnit = StiReportUnitType.HundredthsOfInch;
                else if (value is StiInchesUnit) ReportUnit = StiReportUnitType.Inches;
                else if (value is StiMillimetersUnit) ReportUnit = StiReportUnitType.Millimeters;
                else ReportUnit = StiReportUnitType.Centimeters;
            }
        }

        /// <summary>
        /// Gets or sets the culture of the report: the name of a culture, or empty for the
        /// culture of the current thread.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Category("Globalization")]
        public string Culture { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the language of the report code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiReportLanguageType.CSharp)]
        [Category("Engine")]
        public StiReportLanguageType ScriptLanguage { get; set; } = StiReportLanguageType.CSharp;

        /// <summary>
        /// Gets or sets whether the report's code is written in the language of the platform that runs it (the
        /// designer's "Platform" choice of the script language; ScriptLanguage is then C#, the language here).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Category("Engine")]
        [Browsable(false)]
        public bool UsePlatformDependentScript { get; set; }

        /// <summary>
        /// Gets or sets whether expressions are compiled or interpreted.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiCalculationMode.Compilation)]
        [Category("Engine")]
        public StiCalculationMode CalculationMode { get; set; } = StiCalculationMode.Compilation;

        /// <summary>
        /// Sets how the report's expressions are calculated (the designers' calculation mode rows).
        /// </summary>
        public void SetCalculationMode(StiCalculationMode mode)
        {
            this.CalculationMode = mode;
        }

        [StiSerializable]
        [DefaultValue(StiEngineVersion.EngineV2)]
        [Category("Engine")]
        public StiEngineVersion EngineVersion { get; set; } = StiEngineVersion.EngineV2;

        /// <summary>
        /// Gets or sets the number of passes the engine makes to render the report.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiNumberOfPass.SinglePass)]
        [Category("Engine")]
        public StiNumberOfPass NumberOfPass { get; set; } = StiNumberOfPass.SinglePass;

        /// <summary>
        /// Gets or sets whether images are kept in the report resources.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Category("Engine")]
        public bool StoreImagesInResources { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the rendered pages are kept in a cache on disk.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiReportCacheMode.Off)]
        [Category("Engine")]
        public StiReportCacheMode ReportCacheMode { get; set; } = StiReportCacheMode.Off;

        /// <summary>
        /// Gets or sets whether all data is loaded at the start of the rendering.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Category("Engine")]
        public bool CacheAllData { get; set; }

        /// <summary>
        /// Gets or sets the number of pages after which the rendering stops (0: all pages are rendered); the share
        /// window renders one page for its thumbnail.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Category("Engine")]
        public int StopBeforePage { get; set; }

        /// <summary>
        /// Gets or sets whether a null value of data is taken as the empty value of its type.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Category("Engine")]
        public bool ConvertNulls { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the values of the variables are asked from the user before the
        /// rendering.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Category("Engine")]
        public bool RequestParameters { get; set; }

        /// <summary>
        /// Gets or sets where the viewer shows the parameters (request-from-user variables) of the report.
        /// </summary>
        [DefaultValue(StiParametersDisplayMode.Panel)]
        public StiParametersDisplayMode ParametersDisplayMode { get; set; } = StiParametersDisplayMode.Panel;

        /// <summary>
        /// Gets or sets the alignment of the values in the parameters panel of the viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiHorAlignment.Left)]
        [Category("Parameters")]
        public StiHorAlignment ParameterAlignment { get; set; } = StiHorAlignment.Left;

        /// <summary>
        /// Gets or sets the width of the editors in the parameters panel of the viewer; 0 takes
        /// the width of the viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Category("Parameters")]
        public int ParameterWidth { get; set; }

        /// <summary>
        /// Gets or sets whether the texts of the report are localized to the culture of the
        /// report before it is rendered.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Category("Globalization")]
        public bool AutoLocalizeReportOnRun { get; set; }

        /// <summary>
        /// Gets or sets the elements the viewer shows for this report, as the flags of
        /// StiPreviewSettings; all 28 flags are on by default.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0x0FFFFFFF)]
        [Category("Preview")]
        public int PreviewSettings { get; set; } = 0x0FFFFFFF;

        /// <summary>
        /// Gets or sets the buttons and menus that the dashboard viewer shows for this report.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDashboardViewerSettings.Default)]
        [Category("Preview")]
        public StiDashboardViewerSettings DashboardViewerSettings { get; set; } = StiDashboardViewerSettings.Default;

        private StiReportDataSourceCollection reportDataSources;
        /// <summary>
        /// Gets the data sources chosen for the report in the Visual Studio designer (kept in the code of the form).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("Stimulsoft.Report.Design.StiReportDataSourcesEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Data")]
        public StiReportDataSourceCollection ReportDataSources => reportDataSources ?? (reportDataSources = new StiReportDataSourceCollection(this));

        /// <summary>
        /// Gets the options of the toolbar of the viewer for this report.
        /// </summary>
        [Category("Preview")]
        public StiPreviewToolBarOptions PreviewToolBarOptions { get; } = new StiPreviewToolBarOptions();

        /// <summary>
        /// Gets or sets whether the viewer offers the standard view, the dot-matrix view or both.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPreviewMode.Standard)]
        [Category("Preview")]
        public StiPreviewMode PreviewMode { get; set; } = StiPreviewMode.Standard;

        /// <summary>
        /// Gets or sets how the web viewer lays out the pages of the report in HTML.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiHtmlPreviewMode.Div)]
        [Category("Preview")]
        public StiHtmlPreviewMode HtmlPreviewMode { get; set; } = StiHtmlPreviewMode.Div;

        /// <summary>
        /// Gets or sets the export settings that the report names: the viewers offer only their
        /// exports when PreviewSettings asks them to.
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Report.Export.StiExportSettingsList ExportSettings { get; set; } = new Stimulsoft.Report.Export.StiExportSettingsList();

        /// <summary>
        /// Gets or sets the export settings of the report as the JSON text that the report file keeps (the form
        /// of StiExportSettingsList.SaveToFile); empty when the report names none.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string ExportSettingsString
        {
            get
            {
                return ExportSettings == null || ExportSettings.Count == 0 ? string.Empty : ExportSettings.ToJsonString();
            }
            set
            {
                ExportSettings = new Stimulsoft.Report.Export.StiExportSettingsList();
                if (!string.IsNullOrWhiteSpace(value))
                    ExportSettings.AddRange(Stimulsoft.Report.Export.StiExportSettingsList.FromJsonString(value));
            }
        }

        /// <summary>
        /// Gets or sets the printer settings of the report.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Category("Print")]
        public StiPrinterSettings PrinterSettings { get; set; } = new StiPrinterSettings();

        /// <summary>
        /// Gets or sets the source code of the report.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue("")]
        public string Script { get; set; } = string.Empty;
        #endregion

        #region Properties.Content
        /// <summary>
        /// Gets or sets the pages of the report.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToAllExceptDocument)]
        [Browsable(false)]
        public StiPagesCollection Pages
        {
            get
            {
                return pages;
            }
            set
            {
                pages = value;
            }
        }

        /// <summary>
        /// Gets or sets the dictionary of the report: its data sources, relations, variables
        /// and resources.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class, StiSerializeTypes.SerializeToAllExceptDocument)]
        [Browsable(false)]
        public StiDictionary Dictionary
        {
            get
            {
                return dictionary;
            }
            set
            {
                dictionary = value;
                if (dictionary != null) dictionary.Report = this;
            }
        }

        /// <summary>
        /// Gets or sets the styles of the report.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiStylesCollection Styles
        {
            get
            {
                return styles;
            }
            set
            {
                styles = value;
            }
        }

        /// <summary>
        /// Gets or sets the localized strings of the report, one container for each culture.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiGlobalizationContainerCollection GlobalizationStrings
        {
            get
            {
                return globalizationStrings ?? (globalizationStrings = new StiGlobalizationContainerCollection(this));
            }
            set
            {
                globalizationStrings = value;
            }
        }

        /// <summary>
        /// Sets the strings of the report to those of the culture kept in GlobalizationStrings.
        /// </summary>
        public void LocalizeReport(string cultureName)
        {
            GlobalizationStrings.LocalizeReport(cultureName);
        }

        /// <summary>
        /// Gives the components of the report the styles of the style collection, by the styles' conditions.
        /// </summary>
        public void ApplyStyleCollection(string collectionName)
        {
            StiStyleConditionHelper.ApplyStyleCollection(this, collectionName);
        }
        private StiGlobalizationContainerCollection globalizationStrings;

        /// <summary>
        /// Gets the data registered in the report, through the dictionary.
        /// </summary>
        [Browsable(false)]
        public StiDataCollection DataStore => Dictionary.DataStore;

        /// <summary>
        /// Gets the data sources of the dictionary.
        /// </summary>
        [Browsable(false)]
        public StiDataSourcesCollection DataSources => Dictionary.DataSources;

        /// <summary>
        /// Gets or sets the packed template kept in a compiled report, from which the report
        /// compiled.
        /// </summary>
        [Browsable(false)]
        public string ReportSource { get; set; }

        /// <summary>
        /// Gets or sets whether the report, put on a form in the Visual Studio designer, keeps its template in the
        /// form (as ReportSource, which its IDE designer sets) rather than in a file.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Category("Design")]
        public bool SaveReportInResources { get; set; }

        /// <summary>
        /// Sets the packed template that the report keeps (ReportSource).
        /// </summary>
        public void SetReportSource(string reportSource)
        {
            ReportSource = reportSource;
        }

        /// <summary>
        /// Gets or sets any object the application keeps with the report.
        /// </summary>
        [Browsable(false)]
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets the pages made by rendering the report; rendered documents hold them.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public StiPagesCollection RenderedPages { get; set; }

        /// <summary>
        /// Gets or sets the report compiled from this template, which is the one rendered.
        /// </summary>
        [Browsable(false)]
        public StiReport CompiledReport { get; set; }

        /// <summary>
        /// Gets or sets the values of totals that are filled in later, by the name of their
        /// component.
        /// </summary>
        [Browsable(false)]
        public Hashtable Totals { get; set; } = new Hashtable();

        /// <summary>
        /// Gets or sets the messages written while the report was rendered, or null when none was.
        /// </summary>
        [Browsable(false)]
        public StringCollection ReportRenderingMessages { get; set; }

        /// <summary>
        /// Gets or sets the values of the variables while the report runs, by name.
        /// </summary>
        [Browsable(false)]
        public Hashtable Variables { get; set; } = new Hashtable();

        /// <summary>
        /// The variables whose values the user changed in the viewer (their parameters), by name.
        /// </summary>
        [Browsable(false)]
        public Hashtable ModifiedVariables { get; set; } = new Hashtable();

        /// <summary>
        /// The viewer control that shows the report (set by the viewer; null where none shows it).
        /// </summary>
        [Browsable(false)]
        public object ViewerControl { get; set; }

        /// <summary>
        /// Seconds after which the dashboard viewer goes to the next dashboard (0: it does not).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int ScrollTime { get; set; }

        /// <summary>
        /// Seconds after which the viewer refreshes the report's data (0: it does not).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int RefreshTime { get; set; }

        /// <summary>
        /// Localizes the report to its culture (the current one where it names none) when AutoLocalizeReportOnRun is set.
        /// </summary>
        public void ProcessAutoLocalizeReportOnRun()
        {
            if (AutoLocalizeReportOnRun)
                LocalizeReport(string.IsNullOrEmpty(GetParsedCulture()) ? CultureInfo.CurrentCulture.Name : GetParsedCulture());
        }

        /// <summary>
        /// Gets or sets the value of the variable with the given name while the report runs; a variable of the
        /// dictionary that holds no such value gives its own (its expression's value when it is given by one).
        /// </summary>
        public object this[string name]
        {
            get
            {
                if (Variables.ContainsKey(name)) return Variables[name];

                // An expression which does not evaluate gives no value, as an unset variable: callers read null so.
                try
                {
                    return Dictionary?.Variables[name]?.Eval(this);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                Variables[name] = value;
            }
        }

        /// <summary>
        /// Gets or sets the manager that gives the report its texts in other languages; the
        /// null manager gives none.
        /// </summary>
        [Browsable(false)]
        public IStiGlobalizationManager GlobalizationManager { get; set; } = new StiNullGlobalizationManager();
        #endregion

        #region Properties.States
        /// <summary>
        /// Gets or sets whether the rendered report was changed in a viewer (pages added, removed or
        /// resized, texts edited).
        /// </summary>
        [Browsable(false)]
        public bool IsEditedInViewer { get; set; }

        /// <summary>
        /// Gets or sets whether the report is being rendered again for an interaction of a viewer.
        /// </summary>
        [Browsable(false)]
        public bool IsInteractionRendering { get; set; }

        /// <summary>
        /// Gets or sets whether the report is being rendered again with the values that a viewer's parameters panel submitted.
        /// </summary>
        [Browsable(false)]
        public bool IsReportRenderingAfterSubmit { get; set; }

        /// <summary>
        /// Gets or sets the root of the bookmarks of the rendered report.
        /// </summary>
        [Browsable(false)]
        public StiBookmark Bookmark { get; set; } = new StiBookmark();

        /// <summary>
        /// Gets or sets how the viewers place the inputs of the report's parameters: in a row across the
        /// top of the view (Horizontal) or in a column at its side.
        /// </summary>
        public StiOrientation ParametersOrientation { get; set; } = StiOrientation.Horizontal;
        /// <summary>
        /// Gets or sets the collapsing states that the viewers set by the interactions of the bands:
        /// for each band (its collapsing tree path and name) a table of the collapsing index and
        /// whether that rendered band is collapsed.
        /// </summary>
        [Browsable(false)]
        public Hashtable InteractionCollapsingStates { get; set; }

        /// <summary>
        /// Gets or sets the settings of the designer for the report.
        /// </summary>
        [Browsable(false)]
        public StiDesignerInfo Info { get; set; }

        /// <summary>
        /// Gets or sets whether the template changed since it was loaded or saved.
        /// </summary>
        [Browsable(false)]
        public bool IsModified { get; set; }

        /// <summary>
        /// Gets or sets whether the report is open in a designer.
        /// </summary>
        [Browsable(false)]
        public bool IsDesigning { get; set; }

        /// <summary>
        /// Gets or sets the designer the report is open in; null when none.
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Report.Design.IStiDesigner Designer { get; set; }

        /// <summary>
        /// Gets or sets whether the report is being rendered.
        /// </summary>
        [Browsable(false)]
        public bool IsRendering { get; set; }

        /// <summary>
        /// Gets or sets whether the report was rendered.
        /// </summary>
        [Browsable(false)]
        public bool IsRendered { get; set; }

        /// <summary>
        /// Gets or sets whether the designer shows one page of the report only.
        /// </summary>
        [Browsable(false)]
        public bool IsPageDesigner { get; set; }

        /// <summary>
        /// Gets or sets the index of the page shown in the designer.
        /// </summary>
        [Browsable(false)]
        public int CurrentPage { get; set; }

        /// <summary>
        /// Gets or sets the progress window shown while the report renders (handed on to the copy the designer
        /// previews); this engine renders without one.
        /// </summary>
        [Browsable(false)]
        public object Progress { get; set; }

        /// <summary>
        /// Gets how far the rendering has come, in percent (of the template pages rendered); 100 when it is done.
        /// </summary>
        [Browsable(false)]
        public int ProgressOfRendering { get; internal set; }

        /// <summary>
        /// Gets or sets the parameters that the report server hands the report (by name), or null.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Hashtable ServerParameters { get; set; }

        /// <summary>
        /// Gets or sets the helper that links the components of a report read from JSON (set while the designer
        /// takes or restores such a copy).
        /// </summary>
        [Browsable(false)]
        public StiReportJsonLoaderHelper JsonLoaderHelper { get; set; }

        /// <summary>
        /// Gets or sets the index of the page being printed.
        /// </summary>
        [Browsable(false)]
        public int CurrentPrintPage { get; set; }

        /// <summary>
        /// Gets or sets the text that tells what the engine does now.
        /// </summary>
        [Browsable(false)]
        public string StatusString { get; set; } = string.Empty;

        /// <summary>
        /// Gets whether the report holds a dashboard page.
        /// </summary>
        [Browsable(false)]
        public bool ContainsDashboard => Pages.ContainsDashboards;

        /// <summary>
        /// Gets or sets whether the report is being printed.
        /// </summary>
        [Browsable(false)]
        public bool IsPrinting { get; set; }

        /// <summary>
        /// Gets or sets whether the report is being exported.
        /// </summary>
        [Browsable(false)]
        public bool IsExporting { get; set; }

        /// <summary>
        /// Gets or sets whether the report is being saved or loaded.
        /// </summary>
        [Browsable(false)]
        public bool IsSerializing { get; set; }

        /// <summary>
        /// Gets or sets whether the rendering was stopped.
        /// </summary>
        [Browsable(false)]
        public bool IsStopped { get; set; }

        /// <summary>
        /// Gets or sets whether the WPF designer renders the report in a thread beside its progress window.
        /// </summary>
        [Browsable(false)]
        public bool UseProgressInThread { get; set; }
        #endregion

        #region Methods.Static
        private static Graphics globalMeasureGraphics;

        /// <summary>
        /// Gets the graphics on which texts are measured when no other graphics is at hand.
        /// </summary>
        public static Graphics GlobalMeasureGraphics
        {
            get
            {
                if (globalMeasureGraphics == null)
                    globalMeasureGraphics = Graphics.FromImage(new Bitmap(1, 1));

                return globalMeasureGraphics;
            }
        }

        /// <summary>
        /// Returns a new report with one empty page.
        /// </summary>
        public static StiReport CreateNewReport()
        {
            return new StiReport();
        }

        /// <summary>
        /// Gets or sets the number from which a wizard that rebuilds the pages counts the names of the new ones.
        /// </summary>
        public int IndexName { get; set; }

        /// <summary>
        /// Returns a new report whose only page is an empty form container, the report of a new form of the forms designer.
        /// </summary>
        public static StiReport CreateNewForm()
        {
            var report = new StiReport();
            report.Pages.Clear();
            report.Pages.Add(new Design.Forms.StiFormContainer(report));
            return report;
        }

        /// <summary>
        /// Returns a new report whose only page is an empty form, for the wizard of a new form.
        /// </summary>
        public static StiReport CreateNewFormUI()
        {
            var report = new StiReport();
            report.Pages.Clear();
            report.Pages.Add(new Dialogs.StiForm(report));
            return report;
        }

        /// <summary>
        /// Returns a new report whose only page is an empty dashboard; throws
        /// StiDashboardNotSupportedException where the dashboards' assembly is not found.
        /// </summary>
        public static StiReport CreateNewDashboard()
        {
            var report = new StiReport();
            var dashboard = Dashboard.StiDashboardCreator.CreateDashboard(report) as StiPage;
            if (dashboard == null)
                throw new StiDashboardNotSupportedException();

            report.Pages.Clear();
            dashboard.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(dashboard));
            report.Pages.Add(dashboard);
            return report;
        }

        /// <summary>
        /// Returns a new report with one empty page, for wizards that build a report.
        /// </summary>
        public static StiReport GetReport()
        {
            return CreateNewReport();
        }

        /// <summary>
        /// Converts the value to the type; with convertNulls, null and DBNull give the empty
        /// value of the type (an empty string, zero, false) instead of null.
        /// </summary>
        public static object ChangeType(object value, Type conversionType, bool convertNulls)
        {
            if (value == null || value == DBNull.Value)
            {
                if (!convertNulls || conversionType == null) return null;
                if (conversionType == typeof(string)) return string.Empty;

                return conversionType.IsValueType && Nullable.GetUnderlyingType(conversionType) == null
                    ? Activator.CreateInstance(conversionType)
                    : null;
            }

            return StiConvert.ChangeType(value, conversionType);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the number of the first printed page of the rendered page at the index: the pages
        /// before it count each of their segments.
        /// </summary>
        public int GetPageNumber(int pageIndex)
        {
            var number = 1;
            for (var index = 0; index < pageIndex && index < RenderedPages.Count; index++)
            {
                var page = RenderedPages[index];
                number += Math.Max(1, page.SegmentPerWidth) * Math.Max(1, page.SegmentPerHeight);
            }
            return number;
        }

        /// <summary>
        /// Returns all components of all pages, containers before their content.
        /// </summary>
        public StiComponentsCollection GetComponents()
        {
            var comps = new StiComponentsCollection();
            foreach (StiPage page in Pages)
            {
                comps.Add(page);
                page.GetComponents(ref comps);
            }
            return comps;
        }

        /// <summary>
        /// Returns the components of the type on the rendered pages, containers before their content.
        /// </summary>
        public List<T> GetRenderedComponents<T>() where T : StiComponent
        {
            var comps = new StiComponentsCollection();
            foreach (StiPage page in RenderedPages)
                page.GetComponents(ref comps);
            return comps.OfType<T>().ToList();
        }

        /// <summary>
        /// Unselects all components of the report.
        /// </summary>
        public void ResetSelection()
        {
            IsSelected = false;
            foreach (StiComponent comp in GetComponents())
            {
                comp.IsSelected = false;
            }
        }

        /// <summary>
        /// Gets whether the report itself is selected in the designer (its properties are shown).
        /// </summary>
        [Browsable(false)]
        public bool IsSelected { get; private set; }

        /// <summary>
        /// Selects the report itself in the designer.
        /// </summary>
        public void Select()
        {
            IsSelected = true;
        }

        /// <summary>
        /// Returns the page shown in the designer (the one CurrentPage points at), or null when there is none.
        /// </summary>
        public StiPage GetCurrentPage()
        {
            return CurrentPage >= 0 && CurrentPage < Pages.Count ? Pages[CurrentPage] : null;
        }

        /// <summary>
        /// Forgets the result of an earlier rendering, before the report is checked and rendered again.
        /// </summary>
        public void ResetRenderedState()
        {
            IsRendered = false;
            IsStopped = false;
        }

        /// <summary>
        /// Returns the number of components of all pages, the pages included.
        /// </summary>
        public int GetComponentsCount()
        {
            return GetComponents().Count;
        }

        /// <summary>
        /// Returns the component with the given name, or null when the report holds none.
        /// </summary>
        public StiComponent GetComponentByName(string componentName)
        {
            foreach (StiComponent comp in GetComponents())
            {
                if (comp.Name == componentName) return comp;
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the culture of the report, or empty for the current culture.
        /// </summary>
        public string GetParsedCulture()
        {
            return Culture == null ? string.Empty : Culture.Trim();
        }

        /// <summary>
        /// Makes the report empty: no pages, an empty dictionary and no styles. When
        /// clearDataStore is false, the registered data stays.
        /// </summary>
        public void Clear(bool clearDataStore)
        {
            var prevDataStore = Dictionary?.DataStore;

            Pages = new StiPagesCollection(this);
            RenderedPages = new StiPagesCollection(this);
            Variables = new Hashtable();
            PrinterSettings = new StiPrinterSettings();
            Totals = new Hashtable();
            ReportRenderingMessages = null;
            Styles = new StiStylesCollection();
            Dictionary = new StiDictionary();

            if (!clearDataStore) RegData(prevDataStore);

            ReportName = "Report";
            ReportAlias = "Report";
            ReportAuthor = string.Empty;
            ReportDescription = string.Empty;
            ReportGuid = Guid.NewGuid().ToString("N");
            Key = StiKeyHelper.GenerateKey();
            reportUnit = StiReportUnitType.Centimeters;
            Culture = string.Empty;
            Script = string.Empty;
            ReportCreated = DateTime.Now;
            ReportChanged = DateTime.Now;
            IsModified = false;
            IsRendered = false;
            IsDocument = false;
        }

        /// <summary>
        /// Makes the report empty and keeps the registered data, as the designer does before
        /// it restores a report from its undo list.
        /// </summary>
        public void Clear()
        {
            Clear(false);
        }

        /// <summary>
        /// Adds a message to the messages of the rendering.
        /// </summary>
        public void WriteToReportRenderingMessages(string message)
        {
            if (ReportRenderingMessages == null) ReportRenderingMessages = new StringCollection();

            ReportRenderingMessages.Add(message);
        }

        /// <summary>
        /// Returns the number of rendered pages.
        /// </summary>
        public int GetTotalRenderedPageCount()
        {
            return RenderedPages.Count;
        }

        public override string ToString()
        {
            return ReportAlias;
        }
        #endregion

        #region Methods.Data
        /// <summary>
        /// Registers data under the given name; data of the same name is replaced.
        /// </summary>
        public void RegData(string name, object data)
        {
            RegData(name, name, data);
        }

        /// <summary>
        /// Registers data under the given name and alias; data of the same name is replaced.
        /// </summary>
        public void RegData(string name, string alias, object data)
        {
            DataStore.RegData(name, alias, data);
        }

        /// <summary>
        /// Registers the data sources chosen in the Visual Studio designer (ReportDataSources) as the data of the report.
        /// </summary>
        public void RegReportDataSources()
        {
            foreach (StiReportDataSource dataSource in ReportDataSources)
                RegData(dataSource.Name, dataSource.Item);
        }

        /// <summary>
        /// Registers data under its own name: the name of a DataSet, a DataTable or the table
        /// of a DataView, else the name of its class. A data collection registers each of its
        /// items.
        /// </summary>
        public void RegData(object data)
        {
            var datas = data as StiDataCollection;
            if (datas != null)
            {
                RegData(datas);
                return;
            }

            string name;
            if (data is DataSet)
                name = ((DataSet)data).DataSetName;

            else if (data is DataTable)
                name = ((DataTable)data).TableName;

            else if (data is DataView)
                name = ((DataView)data).Table?.TableName;

            else
                name = data?.GetType().Name;

            RegData(name, data);
        }

        /// <summary>
        /// Registers each item of the data collection under its name and alias; a business object stays a business object.
        /// </summary>
        public void RegData(StiDataCollection datas)
        {
            DataStore.RegData(datas);
        }

        /// <summary>
        /// Registers each item of the data collection, and with synchronize brings the dictionary in line with it.
        /// </summary>
        public void RegData(StiDataCollection datas, bool synchronize)
        {
            RegData(datas);
            if (synchronize)
                Dictionary.Synchronize();
        }

        /// <summary>
        /// Registers the DataSet under its name, and with synchronize brings the dictionary in line with it.
        /// </summary>
        public void RegData(DataSet dataSet, bool synchronize)
        {
            RegData(dataSet);
            if (synchronize)
                Dictionary.Synchronize();
        }

        /// <summary>
        /// Gets the business objects registered in the report: the data of its data store which are business objects.
        /// </summary>
        [Browsable(false)]
        public StiDataCollection BusinessObjectsStore
        {
            get
            {
                var store = new StiDataCollection();
                foreach (var data in DataStore.ToList().Where(d => d.IsBusinessObjectData))
                {
                    store.Add(data);
                }
                return store;
            }
        }

        /// <summary>
        /// Registers an object (or a list of objects) as a business object of the dictionary.
        /// </summary>
        public void RegBusinessObject(string name, object value)
        {
            Dictionary.RegBusinessObject(name, value);
        }

        /// <summary>
        /// Registers each business object of the collection under its name and alias.
        /// </summary>
        public void RegBusinessObject(StiDataCollection businessObjects)
        {
            foreach (var data in businessObjects.ToList())
            {
                var category = Dictionary.BusinessObjects[data.Name]?.Category ?? string.Empty;
                Dictionary.RegBusinessObject(category, data.Name, data.Alias, data.Data);
            }
        }

        /// <summary>
        /// Registers each business object of the collection; with clearBeforeRegistering the business objects
        /// registered before are removed first.
        /// </summary>
        public void RegBusinessObject(StiDataCollection businessObjects, bool clearBeforeRegistering)
        {
            if (clearBeforeRegistering)
            {
                foreach (var data in BusinessObjectsStore.ToList())
                    DataStore.Remove(data);
            }
            RegBusinessObject(businessObjects);
        }
        #endregion

        #region Methods.Styles
        /// <summary>
        /// Applies the styles of the report to all components that name one.
        /// </summary>
        public void ApplyStyles()
        {
            // A component takes the settings of the report's style that its ComponentStyle names (IStiApplyStyle is
            // the viewer control's look, which no component has).
            foreach (var comp in GetComponents().ToList())
            {
                if (string.IsNullOrEmpty(comp.ComponentStyle)) continue;
                Styles[comp.ComponentStyle]?.SetStyleToComponent(comp);
            }
        }
        #endregion

        #region Constructors
        public StiReport()
        {
            Info = new StiDesignerInfo(this);
            Clear(true);

            // A new report starts with one empty page, named as the designer names a new page (Page1).
            var page = new StiPage(this);
            page.Name = StiNameCreation.CreateName(this, StiNameCreation.GenerateName(page));
            Pages.Add(page);
        }

        public StiReport(IContainer container) : this()
        {
            container?.Add(this);
        }
        #endregion
    }
}
