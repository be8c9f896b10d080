/*
 * Hosts the report designer page and configures it from a web server. LoadConfiguration posts the
 * ReportGuid to WebUri + "LoadConfiguration", and the decoded reply is read as XML. Each child
 * element of the reply is dispatched to a builder for languages, database services, main menu,
 * viewer, dictionary or restrictions, and most of these builders just switch static options. All
 * builders share one XmlReader passed by ref and must leave it on the next sibling, because the
 * dispatch loop goes on from wherever the reader stops. Afterwards GetReportFromServer requests
 * the report, and its reply replaces the designer's report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.Xml;
using System.IO;
using Stimulsoft.Base;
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
using System.Collections.Generic;
using Stimulsoft.Report.SLDesign;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Globalization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Base.Services;

namespace Designer.SL
{
    public sealed partial class MainPage : UserControl
    {
        #region Methods.ThemeName
        /// <summary>
        /// Sets the shared window theme and turns off the default theme, so the chosen theme is
        /// used instead.
        /// </summary>
        internal static void SetThemeName(StiSilverlightThemes theme)
        {
            StiWindowInternalHelper.Options.CurrentTheme = theme;
            StiOptions.Silverlight.Themes.UseDefaultTheme = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Identifies the report on the server. It is posted raw with LoadConfiguration and encoded
        /// with GetReport, where a value of one character or fewer is replaced by a single space.
        /// </summary>
        internal string ReportGuid;

        private bool _autoMaximize;
        /// <summary>
        /// Changing the value calls ContentResized at once, so turning it on sizes the page to the
        /// host content immediately, while turning it off keeps the last size.
        /// </summary>
        public bool AutoMaximize
        {
            get
            {
                return _autoMaximize;
            }
            set
            {
                if (_autoMaximize != value)
                {
                    _autoMaximize = value;
                    ContentResized(null, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Handlers.ItemLanguageClick
        private void ItemLanguageClick(object sender, RoutedEventArgs e)
        {
            // Every language menu item carries its language code in Tag; the first item carries
            // "Default".
            string language = (string)((FrameworkElement)sender).Tag;
            this.LoadLanguage(language);
        }
        #endregion

        #region Methods.LoadLanguage
        /// <summary>
        /// Null or empty input does nothing. "default" and "en" in any case restore the built-in
        /// strings at once. Any other code is loaded only in web mode: it is encoded and posted to
        /// WebUri + "LoadLanguage", and the reply is applied in LanguageUploadStringCompleted.
        /// Outside web mode such a code is ignored.
        /// </summary>
        private void LoadLanguage(string language)
        {
            if (string.IsNullOrEmpty(language)) return;
            language = language.ToLower();

            if ((language == "default") || (language == "en"))
            {
                StiLocalization.LoadDefaultLocalization();
                this.designer.Localize();
                return;
            }

            if (this.designer.IsWeb())
            {
                var webClient = new WebClient();
                webClient.UploadStringCompleted += this.LanguageUploadStringCompleted;
                webClient.UploadStringAsync(new Uri(this.designer.WebUri + "LoadLanguage"), StiParseResultsHelper.EncodeString(language));
            }
        }
        #endregion

        #region Method.LanguageUploadStringCompleted
        private void LanguageUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // A failed request or an empty reply keeps the current language; otherwise the reply
            // text is loaded as localization and the designer relocalizes its UI.
            if ((e.Error != null) || (string.IsNullOrEmpty(e.Result))) return;
            StiLocalization.Load(e.Result);
            this.designer.Localize();
        }
        #endregion

        #region Methods.BuildListLanguages
        /// <summary>
        /// Called with the reader on the Localizations start tag. Fills the language drop-down with
        /// a checked Default item, a separator, then one check item per child element, all with
        /// GroupIndex 1.
        /// </summary>
        private void BuildListLanguages(ref XmlReader tr)
        {
            StiMenuEx menuLanguage = this.designer.ButtonLanguage;
            if (menuLanguage != null)
            {
                menuLanguage.IsEnabled = true;
            }

            // A new drop-down is built on every call, so a later Localizations section replaces
            // the earlier list.
            var drop = new StiTopMenuItemEx { FirstColumnWidth = 24d, MinWidth = 180d };

            var item = new StiMenuItemEx { IsCheckBoxButton = true, AutoCollapseOnChecked = true, GroupIndex = 1, IsChecked = true, Tag = "Default" };
            item.Click += this.ItemLanguageClick;
            item.Content = new TextBlock { Text = "Default", Margin = new Thickness(28, 0, 0, 0) };
            drop.Items.Add(item);

            var sep = new RibbonHorizontalSeparator
            {
                Margin = new Thickness(26, 0, 0, 0)
            };
            drop.Items.Add(sep);

            // Moves to the first child, whose depth becomes the loop level.
            // ReadElementContentAsString reads a child's text and moves past it, so the loop stops
            // once the reader reaches the Localizations end tag at a lower depth.
            tr.Read();
            int level = tr.Depth;
            while (tr.Depth >= level)
            {
                var item1 = new StiMenuItemEx { GroupIndex = 1, IsCheckBoxButton = true, AutoCollapseOnChecked = true };
                // The element name becomes the visible label and its text the Tag. For example,
                // <English_x0020__x0028_UK_x0029_>en-GB</English_x0020__x0028_UK_x0029_> shows
                // "English (UK)" and loads "en-GB".
                item1.Content = new TextBlock { Margin = new Thickness(28, 0, 0, 0), Text = CheckName(tr.Name) };
                item1.Tag = tr.ReadElementContentAsString();
                item1.Click += this.ItemLanguageClick;
                drop.Items.Add(item1);
            }
            // Steps past the Localizations end tag so the dispatch loop sees the next section.
            tr.Read();

            // Linked both ways: the menu button shows the drop-down, and the drop-down refers back
            // to its button.
            menuLanguage.DropDownContent = drop;
            drop.DropDownButton = menuLanguage;
        }

        private static string CheckName(string name)
        {
            // Undoes XML name escaping for only three characters: _x0028_ becomes "(", _x0029_
            // becomes ")" and _x0020_ becomes a space; other escapes are left as written.
            return name.Replace("_x0028_", "(").Replace("_x0029_", ")").Replace("_x0020_", " ");
        }

        #endregion

        #region Methods.LoadConfiguration
        internal void LoadConfiguration()
        {
            // Outside web mode neither the configuration nor the report is requested.
            if (!this.designer.IsWeb()) return;

            // This progress display is closed later by one of the completion handlers.
            this.designer.StartProgressInformation(StiLocalization.Get("DesignerFx", "LoadingConfiguration"), Visibility.Collapsed, false);

            var webClient = new WebClient();
            webClient.UploadStringCompleted += this.WebClientLoadConfigurationUploadStringCompleted;
            webClient.UploadStringAsync(new Uri(this.designer.WebUri + "LoadConfiguration"), ReportGuid);
        }
        #endregion

        #region Methods.UploadStringCompleted
        private void WebClientLoadConfigurationUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // On success the reply is decoded and parsed, then the report is requested. On error
            // or an empty reply, IsSilverlight40 defaults to true, progress is closed and no
            // report is requested.
            if ((e.Error == null) && (!string.IsNullOrEmpty(e.Result)))
            {
                var cultureInfo = Thread.CurrentThread.CurrentCulture;
                // The user's culture is saved and replaced by en-US for the whole parse, then
                // restored before the report request.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                var sr = new StringReader(StiParseResultsHelper.DecodeString(e.Result));
                var tr = XmlReader.Create(sr);
                tr.Read();

                // Only a root named XmlResult is processed; any other root just closes the reader
                // and still goes on to request the report.
                if (tr.Name == "XmlResult")
                {
                    tr.Read();

                    int level = tr.Depth;
                    // Each case must leave the reader on the next sibling.
                    // ReadElementContentAsString moves past simple elements, and each Build method
                    // consumes its whole section, end tag included.
                    while (tr.Depth >= level)
                    {
                        switch (tr.Name)
                        {
                            case "IsSilverlight40":
                                // Only the text "1" means true. When it is true and a report is
                                // already loaded, the designer's label demo is updated.
                                StiConfig.IsSilverlight40 = ParseBoolValue(tr.ReadElementContentAsString());
                                if ((StiConfig.IsSilverlight40 == true) && (this.designer.Report != null))
                                {
                                    StiSLUpdater.UpdateLabelDemo(this.designer);
                                }
                                break;
                            case "Localization":
                                // For a code other than default or en, this starts another
                                // asynchronous request, which may complete after the report
                                // request made below.
                                this.LoadLanguage(tr.ReadElementContentAsString());
                                break;
                            case "Localizations":
                                this.BuildListLanguages(ref tr);
                                break;
                            case "Databases":
                                BuildDatabases(ref tr);
                                break;
                            case "MainMenu":
                                this.BuildMainMenuConfiguration(ref tr);
                                break;
                            case "Viewer":
                                this.BuildViewerConfiguration(ref tr);
                                break;
                            case "Dictionary":
                                BuildDictionaryConfiguration(ref tr);
                                break;
                            case "Restrictions":
                                this.BuildRestrictions(ref tr);
                                break;
                        }
                    }
                }

                tr.Close();
                sr.Close();
                sr.Dispose();

                Thread.CurrentThread.CurrentCulture = cultureInfo;
                // The report is requested only after the whole configuration has been applied, so
                // menu, viewer, dictionary and restriction options are already set.
                this.GetReportFromServer();
            }
            else
            {
                StiConfig.IsSilverlight40 = true;
                this.designer.CloseProgressInformation();
            }
        }
        #endregion

        #region Methods.BuildDatabases
        /// <summary>
        /// Expects the reader on a Databases element whose first attribute is the count of its
        /// children. Each child's element name is the full type name of a database service to keep
        /// enabled.
        /// </summary>
        private static void BuildDatabases(ref XmlReader tr)
        {
            int count = int.Parse(tr.GetAttribute(0));
            var databases = new string[count];

            tr.Read();
            int index = -1;
            // One Read per child moves from element to element. For example, a count of 2 with
            // children <A.B/><C.D/> fills databases with "A.B" and "C.D".
            while (++index < count)
            {
                databases[index] = tr.Name;
                tr.Read();
            }
            // Steps past the Databases end tag.
            tr.Read();

            List<StiService> services = StiConfig.GetServices(StiLoadServiceType.DatabaseList);
            List<StiService> adapters = StiConfig.GetServices(StiLoadServiceType.AdapterService);

            // All database services except StiUndefinedDatabase are disabled first, so only the
            // listed ones end up enabled.
            foreach (PriviVel database in services)
            {
                if (!(database is StiUndefinedDatabase))
                    database.ServiceEnabled = false;
            }

            index = -1;
            while (++index < count)
            {
                // For each listed name, the first service whose type name matches exactly is
                // enabled, and the search stops there. Names that match no service are ignored.
                foreach (PriviVel database in services)
                {
                    if (database.GetType().FullName == databases[index])
                    {
                        database.ServiceEnabled = true;
                        var sqlDatabase = database as StiSqlDatabase;
                        // Non-SQL databases and base SQL databases need no adapter.
                        if (sqlDatabase == null || sqlDatabase.IsBaseDatabase) break;

                        // The adapter is created from the database's DataAdapterType name,
                        // qualified with the Stimulsoft.Report.SL assembly, and added to the
                        // adapter services only if it is a StiSqlAdapterService.
                        var adapterObject = StiActivator.CreateObject(sqlDatabase.DataAdapterType + ", Stimulsoft.Report.SL, Version=2015.3.0.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
                        var adapter = adapterObject as StiSqlAdapterService;
                        if (adapter == null) break;

                        adapters.Add(adapter);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Methods.MainMenuConfiguration
        /// <summary>
        /// Called on the MainMenu start tag; an empty section is stepped over and returns without
        /// applying anything. For most children only the element's presence matters: its text is
        /// not read, and the value written in the case is set.
        /// </summary>
        private void BuildMainMenuConfiguration(ref XmlReader tr)
        {
            tr.Read();
            if (tr.NodeType == XmlNodeType.EndElement)
            {
                tr.Read();
                return;
            }

            int level = tr.Depth;
            while (tr.Depth >= level)
            {
                // Cases that read the element's content have already moved past it, so they clear
                // this flag; otherwise the two Reads below would skip part of the next sibling.
                bool necessaryAdvance = true;
                switch (tr.Name)
                {
                    case "ExitUrl":
                        StiDesignerSLOptions.MainMenu.ExitUrl = tr.ReadElementContentAsString();
                        necessaryAdvance = false;
                        break;

                    case "CodeTabVisible":
                        // CodeTabVisible turns the code tab option off, while the three
                        // EventAttached elements switch their server options on.
                        StiOptions.Designer.CodeTabVisible = false;
                        break;

                    case "OpenReportEventAttached":
                        StiServerOptions.OpenReportEventAttached = true;
                        break;

                    case "SaveReportEventAttached":
                        StiServerOptions.SaveReportEventAttached = true;
                        break;

                    case "SaveReportAsEventAttached":
                        StiServerOptions.SaveReportAsEventAttached = true;
                        break;

                    case "AutoMaximize":
                        // Set through the property, so the page is sized to the host content at
                        // once.
                        this.AutoMaximize = true;
                        break;

                    #region MainMenu
                    case "NewEnabled":
                        StiDesignerSLOptions.MainMenu.NewEnabled = false;
                        break;

                    case "ReportEnabled":
                        StiDesignerSLOptions.MainMenu.ReportEnabled = false;
                        break;

                    case "PageEnabled":
                        StiDesignerSLOptions.MainMenu.PageEnabled = false;
                        break;

                    case "DesignerEnabled":
                        StiDesignerSLOptions.MainMenu.DesignerEnabled = false;
                        break;

                    case "SaveReportEnabled":
                        StiDesignerSLOptions.MainMenu.SaveReportEnabled = false;
                        break;

                    case "SaveReportAsEnabled":
                        StiDesignerSLOptions.MainMenu.SaveReportAsEnabled = false;
                        break;

                    case "OpenReportFromGoogleDocsEnabled":
                        StiDesignerSLOptions.MainMenu.OpenReportFromGoogleDocsEnabled = true;
                        break;

                    case "SaveReportAsToGoogleDocsEnabled":
                        StiDesignerSLOptions.MainMenu.SaveReportAsToGoogleDocs = true;
                        break;

                    case "OpenReportEnabled":
                        StiDesignerSLOptions.MainMenu.OpenReportEnabled = false;
                        break;

                    case "CloseEnabled":
                        StiDesignerSLOptions.MainMenu.CloseEnabled = false;
                        break;

                    case "SavePageAsEnabled":
                        StiDesignerSLOptions.MainMenu.SavePageAsEnabled = false;
                        break;

                    case "OpenPageEnabled":
                        StiDesignerSLOptions.MainMenu.OpenPageEnabled = false;
                        break;

                    case "DeletePageEnabled":
                        StiDesignerSLOptions.MainMenu.DeletePageEnabled = false;
                        break;

                    case "OptionsEnabled":
                        StiDesignerSLOptions.MainMenu.OptionsEnabled = false;
                        break;

                    case "CheckIssuesEnabled":
                        StiDesignerSLOptions.MainMenu.CheckIssuesEnabled = false;
                        break;

                    case "ExitEnabled":
                        StiDesignerSLOptions.MainMenu.ExitEnabled = false;
                        break;

                    case "PageLoadingMode":
                        // The element text is an integer cast to StiPageLoadingMode.
                        this.designer.PageLoadingMode = (StiPageLoadingMode)tr.ReadElementContentAsInt();
                        necessaryAdvance = false;
                        break;
                        #endregion
                }
                if (necessaryAdvance)
                {
                    // The two Reads step over a flag element's start tag and its end tag.
                    tr.Read();
                    tr.Read();
                }
            }

            // Applied once, after every flag is set; the following Read steps past the MainMenu
            // end tag.
            this.designer.ApplyMainMenuConfiguration();
            tr.Read();
        }
        #endregion

        #region Methods.ViewerConfiguration
        /// <summary>
        /// Uses the same pattern as the main menu. Flag elements hide viewer elements and
        /// save-format buttons, while SaveMode, ZoomMode and Zoom read their text.
        /// </summary>
        private void BuildViewerConfiguration(ref XmlReader tr)
        {
            tr.Read();
            if (tr.NodeType == XmlNodeType.EndElement)
            {
                tr.Read();
                return;
            }

            int level = tr.Depth;
            while (tr.Depth >= level)
            {
                bool necessaryAdvance = true;
                switch (tr.Name)
                {
                    #region Viewer
                    case "ShowReportPrintButton":
                        StiOptions.Viewer.Elements.ShowReportPrintButton = false;
                        break;

                    case "ShowReportPrintToPrinterButton":
                        StiOptions.Viewer.Elements.ShowReportPrintToPrinterButton = false;
                        break;

                    case "ShowReportPrintToPdfButton":
                        StiOptions.Viewer.Elements.ShowReportPrintToPdfButton = false;
                        break;

                    case "ShowReportPrintToXpsButton":
                        StiOptions.Viewer.Elements.ShowReportPrintToXpsButton = false;
                        break;

                    case "ShowReportOpenButton":
                        StiOptions.Viewer.Elements.ShowReportOpenButton = false;
                        break;

                    case "ShowReportSaveButton":
                        StiOptions.Viewer.Elements.ShowReportSaveButton = false;
                        break;

                    case "ShowPageNewButton":
                        StiOptions.Viewer.Elements.ShowPageNewButton = false;
                        break;

                    case "ShowPageDeleteButton":
                        StiOptions.Viewer.Elements.ShowPageDeleteButton = false;
                        break;

                    case "ShowPageDesignButton":
                        StiOptions.Viewer.Elements.ShowPageDesignButton = false;
                        break;

                    case "ShowPageSizeButton":
                        StiOptions.Viewer.Elements.ShowPageSizeButton = false;
                        break;

                    case "ShowPageFirstButton":
                        StiOptions.Viewer.Elements.ShowPageFirstButton = false;
                        break;

                    case "ShowPagePreviousButton":
                        StiOptions.Viewer.Elements.ShowPagePreviousButton = false;
                        break;

                    case "ShowPageGoToButton":
                        StiOptions.Viewer.Elements.ShowPageGoToButton = false;
                        break;

                    case "ShowPageNextButton":
                        StiOptions.Viewer.Elements.ShowPageNextButton = false;
                        break;

                    case "ShowPageLastButton":
                        StiOptions.Viewer.Elements.ShowPageLastButton = false;
                        break;

                    case "ShowBookmarksPanel":
                        StiOptions.Viewer.Elements.ShowBookmarksPanel = false;
                        break;

                    case "ShowToolFindButton":
                        StiOptions.Viewer.Elements.ShowToolFindButton = false;
                        break;

                    case "ShowToolEditorButton":
                        StiOptions.Viewer.Elements.ShowToolEditorButton = false;
                        break;

                    case "ShowFullScreenButton":
                        StiOptions.Viewer.Elements.ShowFullScreenButton = false;
                        break;

                    case "ShowZoomOnePageButton":
                        StiOptions.Viewer.Elements.ShowZoomOnePageButton = false;
                        break;

                    case "ShowZoomTwoPagesButton":
                        StiOptions.Viewer.Elements.ShowZoomTwoPagesButton = false;
                        break;

                    case "ShowZoomPageWidthButton":
                        StiOptions.Viewer.Elements.ShowZoomPageWidthButton = false;
                        break;

                    case "ShowSliderZoomControl":
                        StiOptions.Viewer.Elements.ShowSliderZoomControl = false;
                        break;

                    case "ShowPageViewSingleModeButton":
                        StiOptions.Viewer.Elements.ShowPageViewSingleModeButton = false;
                        break;

                    case "ShowPageViewContinuousModeButton":
                        StiOptions.Viewer.Elements.ShowPageViewContinuousModeButton = false;
                        break;

                    case "ShowPageViewMultipleModeButton":
                        StiOptions.Viewer.Elements.ShowPageViewMultipleModeButton = false;
                        break;

                    case "ShowMainToolBar":
                        StiOptions.Viewer.Elements.ShowMainToolBar = false;
                        break;
                    #endregion

                    #region All
                    case "ShowDocumentButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowDocumentButton = false;
                        break;

                    case "ShowPdfButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowPdfButton = false;
                        break;

                    case "ShowXpsButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowXpsButton = false;
                        break;

                    case "ShowPpt2007Button":
                        StiOptions.Viewer.SaveReportsButtons.ShowPpt2007Button = false;
                        break;

                    case "ShowHtmlButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowHtmlButton = false;
                        break;

                    case "ShowHtml5Button":
                        StiOptions.Viewer.SaveReportsButtons.ShowHtml5Button = false;
                        break;

                    case "ShowMhtButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowMhtButton = false;
                        break;

                    case "ShowTextButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowTextButton = false;
                        break;

                    case "ShowRtfButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowRtfButton = false;
                        break;

                    case "ShowWord2007Button":
                        StiOptions.Viewer.SaveReportsButtons.ShowWord2007Button = false;
                        break;

                    case "ShowExcelButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowExcelButton = false;
                        break;

                    case "ShowExcelXmlButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowExcelXmlButton = false;
                        break;

                    case "ShowExcel2007":
                        StiOptions.Viewer.SaveReportsButtons.ShowExcel2007Button = false;
                        break;

                    case "ShowCsvButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowCsvButton = false;
                        break;

                    case "ShowDbfButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowDbfButton = false;
                        break;

                    case "ShowXmlButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowXmlButton = false;
                        break;

                    case "ShowDifButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowDifButton = false;
                        break;

                    case "ShowSylkButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowSylkButton = false;
                        break;

                    case "ShowBmpButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowBmpButton = false;
                        break;

                    case "ShowGifButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowGifButton = false;
                        break;

                    case "ShowPcxButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowPcxButton = false;
                        break;

                    case "ShowJpegButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowJpegButton = false;
                        break;

                    case "ShowPngButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowPngButton = false;
                        break;

                    case "ShowTiffButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowTiffButton = false;
                        break;

                    case "ShowMetafile":
                        StiOptions.Viewer.SaveReportsButtons.ShowMetafileButton = false;
                        break;

                    case "ShowSvgButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowSvgButton = false;
                        break;

                    case "ShowSvgzButton":
                        StiOptions.Viewer.SaveReportsButtons.ShowSvgzButton = false;
                        break;

                    case "SaveMode":
                        StiOptions.Viewer.SaveReportsButtons.IsClientSaveMode =
                            (tr.ReadElementContentAsString() == "Client");
                        necessaryAdvance = false;
                        break;
                    #endregion

                    case "ZoomMode":
                        // OnePage, TwoPages and PageWidth map to 1, 2 and 3 on the preview
                        // control. Any other text leaves initInvokeZoom unchanged but still
                        // consumes the element.
                        switch (tr.ReadElementContentAsString())
                        {
                            case "OnePage":
                                this.designer.DesignerPreviewControl.initInvokeZoom = 1;
                                break;

                            case "TwoPages":
                                this.designer.DesignerPreviewControl.initInvokeZoom = 2;
                                break;

                            case "PageWidth":
                                this.designer.DesignerPreviewControl.initInvokeZoom = 3;
                                break;
                        }
                        necessaryAdvance = false;
                        break;

                    case "Zoom":
                        // The element text is read as a double and passed to the preview control.
                        this.designer.DesignerPreviewControl.initZoom = tr.ReadElementContentAsDouble();
                        necessaryAdvance = false;
                        break;
                }
                if (necessaryAdvance)
                {
                    tr.Read();
                    tr.Read();
                }
            }
            // Steps past the Viewer end tag.
            tr.Read();
        }
        #endregion

        #region Methods.DictionaryConfiguration
        /// <summary>
        /// Uses the same pattern with two flags. No child's content is read here, so every child is
        /// stepped over with two Reads.
        /// </summary>
        private static void BuildDictionaryConfiguration(ref XmlReader tr)
        {
            tr.Read();
            if (tr.NodeType == XmlNodeType.EndElement)
            {
                tr.Read();
                return;
            }

            int level = tr.Depth;
            while (tr.Depth >= level)
            {
                switch (tr.Name)
                {
                    case "AllowModifyConnections":
                        StiDesignerSLOptions.Dictionary.AllowModifyConnections = false;
                        break;

                    case "AllowModifyDataSources":
                        StiDesignerSLOptions.Dictionary.AllowModifyDataSources = false;
                        break;
                }
                tr.Read();
                tr.Read();
            }
            // Steps past the Dictionary end tag.
            tr.Read();
        }
        #endregion

        #region Methods.BuildRestrictions
        /// <summary>
        /// Each r element holds three children, read in order: the restricted name, a StiDataType
        /// integer and a StiRestrictionTypes integer. Their element names are not checked. For
        /// example,
        /// &lt;r&gt;&lt;n&gt;Data&lt;/n&gt;&lt;t&gt;2&lt;/t&gt;&lt;f&gt;1&lt;/f&gt;&lt;/r&gt; adds
        /// ("Data", (StiDataType)2, (StiRestrictionTypes)1).
        /// </summary>
        private void BuildRestrictions(ref XmlReader tr)
        {
            var restrictions = new StiRestrictions();

            tr.Read();
            int level = tr.Depth;
            while (tr.Depth >= level)
            {
                if (tr.Name != "r") continue;
                // Moves from the r start tag to its first child; the Read after the three values
                // steps past the r end tag.
                tr.Read();
                string text = tr.ReadElementContentAsString();
                var type = (StiDataType)tr.ReadElementContentAsInt();
                var flag = (StiRestrictionTypes)tr.ReadElementContentAsInt();
                restrictions.Add(text, type, flag);
                tr.Read();
            }

            // Steps past the Restrictions end tag.
            tr.Read();

            // The newly built set replaces any restrictions the designer had before.
            this.designer.Restrictions = restrictions;
        }
        #endregion

        #region Methods.ParseBoolValue
        private static bool ParseBoolValue(string value)
        {
            // Only the exact text "1" counts as true; "true", "True" or "yes" give false.
            return value == "1";
        }
        #endregion

        #region Methods.GetReportFromServer
        private void GetReportFromServer()
        {
            if (!this.designer.IsWeb()) return;

            this.designer.SetLabelProgress(StiLocalization.Get("DesignerFx", "LoadingReport"));
            var webClient = new WebClient();
            webClient.UploadStringCompleted += this.WebClientLoadReportUploadStringCompleted;
            // A null, empty or one-character guid is sent as an encoded single space instead.
            if (!string.IsNullOrEmpty(ReportGuid) && ReportGuid.Length > 1)
            {
                webClient.UploadStringAsync(new Uri(this.designer.WebUri + "GetReport"), StiParseResultsHelper.EncodeString(ReportGuid));
            }
            else
            {
                webClient.UploadStringAsync(new Uri(this.designer.WebUri + "GetReport"), StiParseResultsHelper.EncodeString(" "));
            }
        }
        #endregion

        #region Methods.WebClientLoadReportUploadStringCompleted
        private void WebClientLoadReportUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // A reply longer than two characters is treated as Base64 report data, loaded into a
            // new StiReport and set on the designer. An error or a shorter reply keeps the current
            // report.
            if ((e.Error == null) && (e.Result != null) && (e.Result.Length > 2))
            {
                var report = new StiReport();
                report.Load(Convert.FromBase64String(e.Result));
                this.designer.Report = report;
            }

            // Progress is closed whether or not a report was loaded.
            this.designer.CloseProgressInformation();
        }
        #endregion

        #region Method.ContentResized
        private void ContentResized(object sender, EventArgs e)
        {
            // Runs on every host resize and whenever AutoMaximize changes, but sizes the page only
            // while AutoMaximize is true.
            if (!this.AutoMaximize) return;

            this.Width = Application.Current.Host.Content.ActualWidth;
            this.Height = Application.Current.Host.Content.ActualHeight;
        }
        #endregion

        public MainPage()
        {
            // Resize events are received from construction on, but the handler changes nothing
            // until AutoMaximize is turned on.
            Application.Current.Host.Content.Resized += this.ContentResized;
            this.InitializeComponent();
        }
    }
}
