/*
 * Fills several designer menus, builds the default paths of the designer's configuration files,
 * and handles designer events, including files dropped onto the design surface. The menu builders
 * clear their submenu and add it again on each call. Each format item's click handler sends a new
 * format service to StiActions.TextFormat.InvokeTextFormat, and its checked state compares against
 * the current page's text format. Each path getter returns a configured static path when one is
 * set; otherwise it returns a path under the local application data folder and creates that
 * folder. ProcessDropFiles either opens a dropped report file and stops, or, when a page view is
 * current, turns text, rich text and image files into components laid out in rows from the drop
 * point.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Wizards;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DockingTabItem = Stimulsoft.Controls.Wpf.ControlsV3.DockingTabItem;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiWpfDesignerControl.xaml.
    /// </summary>
    public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl
    {
        /// <summary>
        /// Rebuilds the language submenu: a Default item first, then, when the localization
        /// directory exists, a separator and one item for each XML file there that has a language
        /// name. Any exception ends the build silently and keeps the items added up to that point.
        /// </summary>
        private void BuildSelectLanguageMenuItem()
        {
            // With isLoadCustomerLocalization set, the submenu is left exactly as it was, not even
            // cleared.
            if (isLoadCustomerLocalization) return;

            // Clearing first stops repeated calls from duplicating items.
            biSelectLanguageMenuItem.Items.Clear();
            try
            {
                var mi = new StiMenuItem
                {
                    Header = StiLocalization.Get("FormOptions", "Default")
                };
                mi.Click += OnSelectLanguageClick;
                // The Default item is checked only when StiLocalization.Localization is an empty
                // string. It carries no Tag, unlike the file items.
                mi.IsChecked = StiLocalization.Localization == string.Empty;
                biSelectLanguageMenuItem.Items.Add(mi);

                var result = StiOptions.Localization.GetDirectory();
                var dir = new DirectoryInfo(result);
                // If the directory is missing, the submenu holds only the Default item, with no
                // separator.
                if (dir.Exists)
                {
                    var files = dir.GetFiles("*.xml");
                    // The separator is added whenever the directory exists, even if it holds no
                    // XML files.
                    biSelectLanguageMenuItem.Items.Add(new StiMenuItemSeparator());

                    var mItems = new List<StiMenuItem>();
                    var uCount = 0;
                    for (var index = 0; index < files.Length; index++)
                    {
                        var file = files[index];
                        // Names containing ".ext" or "server." anywhere in the name are skipped,
                        // not only when those are the extension.
                        if (!file.Name.Contains(".ext"))
                        {
                            if (!file.Name.Contains("server."))
                            {
                                // Only lName decides whether the file gets an item; localeName
                                // becomes the visible header.
                                StiLocalization.GetParam(file.FullName, out var lName, out var localeName, out var version, result);

                                if (!string.IsNullOrEmpty(lName))
                                {
                                    var biSelectLanguage = new StiMenuItem();
                                    biSelectLanguage.Header = localeName;
                                    // Localization is compared with the bare file name, not the
                                    // full path, so at most one file item matches it.
                                    biSelectLanguage.IsChecked = file.Name == StiLocalization.Localization;
                                    // The file name in Tag is what the shared click handler
                                    // receives for this item.
                                    biSelectLanguage.Tag = file.Name;
                                    biSelectLanguage.Click += OnSelectLanguageClick;
                                    mItems.Add(biSelectLanguage);

                                    uCount += 1;
                                }
                            }
                        }
                    }

                    foreach (var mIt in mItems.OrderBy(x => x.Name))
                    {
                        biSelectLanguageMenuItem.Items.Add(mIt);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Centers text in a TextBlock and, when the text has a space, breaks it into two lines at
        /// the first space. "Page Setup Options" becomes "Page", a line break, then "Setup
        /// Options".
        /// </summary>
        internal void TextToTextBlock(TextBlock textBlock, string text)
        {
            if (text.Contains(" "))
            {
                // Setting Text resets the content, so earlier inlines are not kept before the new
                // runs are added.
                textBlock.Text = string.Empty;
                // A count of 2 yields at most two parts, so exactly one line break is inserted. A
                // leading space gives an empty first run followed by the break.
                var arr = text.Split(new[] { ' ' }, 2);
                for (var index = 0; index < arr.Length; index++)
                {
                    textBlock.Inlines.Add(new Run(arr[index]));
                    if (index != arr.Length - 1) textBlock.Inlines.Add(new LineBreak());
                }
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.TextAlignment = TextAlignment.Center;
            }
            else
            {
                // Single-word text clears the inlines from an earlier two-line call and turns
                // wrapping off.
                textBlock.Inlines.Clear();
                textBlock.Text = text;
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.TextWrapping = TextWrapping.NoWrap;
            }
        }

        /// <summary>
        /// Rebuilds the currency submenu from five fixed symbols with display names. The current
        /// culture's symbol is put first when it is not already among them. The two lists stay
        /// parallel by index, so the header of item n pairs symbols[n] with names[n].
        /// </summary>
        private void InitCurrencySymbol()
        {
            biCurrencySymbolMenuItem.Items.Clear();

            var currencySymbols = new List<string>();
            var currencySymbolNames = new List<string>();

            currencySymbols.Add("$");
            currencySymbols.Add("£");
            currencySymbols.Add("€");
            currencySymbols.Add("¥");
            currencySymbols.Add("₣");

            currencySymbolNames.Add("English U.S.");
            currencySymbolNames.Add("English U.K.");
            currencySymbolNames.Add("Euro");
            currencySymbolNames.Add("Japanese");
            currencySymbolNames.Add("French(Switzerland)");

            var addRegionalSymbol = false;
            var regionalSymbol = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;

            // A plain equality check: a culture whose symbol is "$" adds nothing, while one with
            // any other symbol gets a sixth item at the top.
            foreach (var symbol in currencySymbols)
            {
                if (symbol == regionalSymbol)
                {
                    addRegionalSymbol = true;
                    break;
                }
            }

            if (!addRegionalSymbol)
            {
                // Both lists take the insert at index 0, so the index pairing still holds.
                currencySymbols.Insert(0, regionalSymbol);
                currencySymbolNames.Insert(0, System.Globalization.CultureInfo.CurrentCulture.NativeName);
            }

            // With no report, textFormat is null and no item is checked. An item is checked only
            // when the page's format is a currency format with the same symbol.
            var textFormat = Report?.GetCurrentPage().GetTextFormat();
            var currencyFormat = textFormat as StiCurrencyFormatService;

            var count = 0;
            foreach (var symbol in currencySymbols)
            {
                var mi = new StiMenuItem()
                {
                    Header = string.Format("{0} {1}", symbol, currencySymbolNames[count]),
                    Tag = symbol
                };
                // The handler reads the symbol from the clicked item's Tag. It builds a new
                // currency format with UseLocalSetting off, so the chosen symbol is used as is.
                mi.Click += (sender, e) =>
                {
                    var menuItem = sender as StiMenuItem;

                    var newCurrencyFormat = new StiCurrencyFormatService()
                    {
                        Symbol = menuItem.Tag as string,
                        UseLocalSetting = false
                    };
                    StiActions.TextFormat.InvokeTextFormat(this, newCurrencyFormat);
                };
                mi.IsChecked = currencyFormat != null && currencyFormat.Symbol == symbol;
                biCurrencySymbolMenuItem.Items.Add(mi);
                count++;
            }
        }

        /// <summary>
        /// Rebuilds the date/time submenu: twelve localized date patterns followed by five time
        /// patterns, with no separator. Each header shows the current time formatted with that
        /// pattern, so the menu previews the result rather than the pattern.
        /// </summary>
        private void InitDateTimeFormats()
        {
            biDateTimeFormatMenuItem.Items.Clear();

            #region DateTime Format Menu Items

            string[] dateStringFormats =
            {
                StiLocalization.Get("Formats", "date01"),
                StiLocalization.Get("Formats", "date02"),
                StiLocalization.Get("Formats", "date03"),
                StiLocalization.Get("Formats", "date04"),
                StiLocalization.Get("Formats", "date05"),
                StiLocalization.Get("Formats", "date06"),
                StiLocalization.Get("Formats", "date07"),
                StiLocalization.Get("Formats", "date08"),
                StiLocalization.Get("Formats", "date09"),
                StiLocalization.Get("Formats", "date10"),
                StiLocalization.Get("Formats", "date11"),
                StiLocalization.Get("Formats", "date12"),
            };

            // Only a StiDateFormatService counts here, so when the page uses a time format, none
            // of the date items are checked.
            var dateTimeFormat = Report?.GetCurrentPage().GetTextFormat() as StiDateFormatService;
            // One service instance is reused only to render the headers. Each pattern is applied
            // and formatted right away, before the next loop step changes it.
            var dateFormat = new StiDateFormatService();

            foreach (var format in dateStringFormats)
            {
                var mi = new StiMenuItem();
                dateFormat.StringFormat = format;
                mi.Header = dateFormat.Format(DateTime.Now);
                mi.Tag = format;
                // The click handler builds its own service from the item's Tag, so it does not
                // depend on the reused header instance.
                mi.Click += (sender, e) =>
                {
                    var menuItem = sender as StiMenuItem;
                    var dateFmt = new StiDateFormatService()
                    {
                        StringFormat = menuItem.Tag as string
                    };
                    StiActions.TextFormat.InvokeTextFormat(this, dateFmt);
                };
                mi.IsChecked = dateTimeFormat != null && dateTimeFormat.StringFormat == format;
                biDateTimeFormatMenuItem.Items.Add(mi);
            }

            string[] timeStringFormats =
            {
                StiLocalization.Get("Formats", "time01"),
                StiLocalization.Get("Formats", "time02"),
                StiLocalization.Get("Formats", "time03"),
                StiLocalization.Get("Formats", "time04"),
                StiLocalization.Get("Formats", "time06")
            };

            // Same check for time patterns: an item is checked only when the page format is a time
            // format with an equal pattern.
            var currentTimeFormat = Report?.GetCurrentPage().GetTextFormat() as StiTimeFormatService;
            var timeFormat = new StiTimeFormatService();

            var count = 0;
            foreach (var format in timeStringFormats)
            {
                var mi = new StiMenuItem();
                timeFormat.StringFormat = format;
                mi.Header = timeFormat.Format(DateTime.Now);
                mi.Tag = format;
                mi.Click += (sender, e) =>
                {
                    var menuItem = sender as StiMenuItem;
                    var timeFmt = new StiTimeFormatService()
                    {
                        StringFormat = menuItem.Tag as string
                    };
                    StiActions.TextFormat.InvokeTextFormat(this, timeFmt);
                };
                mi.IsChecked = currentTimeFormat != null && currentTimeFormat.StringFormat == format;
                biDateTimeFormatMenuItem.Items.Add(mi);
                count++;
            }
            #endregion
        }

        /// <summary>
        /// Gets a path to the Designer standard configuration file.
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultDesignerConfigPath()
        {
            // A non-empty configured path is returned as is, and its folder is not created.
            // Otherwise the result is "<local app
            // data>\Stimulsoft\Stimulsoft.Report.Design.config".
            var path = StiWpfDesigner.DefaultDesignerConfigPath;

            if (string.IsNullOrEmpty(path))
            {
                path = "Stimulsoft\\Stimulsoft.Report.Design.config";
                var specialPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // If the special folder resolves to an empty string, the path stays relative and
                // the "Stimulsoft" folder is created relative to the current directory.
                if (specialPath.Length > 0) path = Path.Combine(specialPath, path);

                specialPath = Path.GetDirectoryName(path);
                // The folder is created here so that a later save to this path has a folder to
                // write into.
                if (!Directory.Exists(specialPath)) Directory.CreateDirectory(specialPath);
            }

            return path;
        }

        /// <summary>
        /// Gets a path to the Designer panels configuration file.
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultDockingPanelsConfigPath()
        {
            // Same pattern as the designer config path, with DesignerDockingPanels.config as the
            // fallback file name.
            var path = StiWpfDesigner.DefaultDockingPanelsConfigPath;

            if (string.IsNullOrEmpty(path))
            {
                path = "Stimulsoft\\DesignerDockingPanels.config";
                var specialPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (specialPath.Length > 0) path = Path.Combine(specialPath, path);

                specialPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(specialPath)) Directory.CreateDirectory(specialPath);
            }

            return path;
        }

        /// <summary>
        /// Returns the ribbon docking panels config path: the configured StiWpfDesigner value when
        /// set, otherwise RibbonDesignerDockingPanels.config under the local application data
        /// Stimulsoft folder, which is created if missing.
        /// </summary>
        public static string GetDefaultRibbonDockingPanelsConfigPath()
        {
            var path = StiWpfDesigner.DefaultRibbonDesignerConfigPath;

            if (string.IsNullOrEmpty(path))
            {
                path = "Stimulsoft\\RibbonDesignerDockingPanels.config";
                var specialPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (specialPath.Length > 0) path = Path.Combine(specialPath, path);

                specialPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(specialPath)) Directory.CreateDirectory(specialPath);
            }

            return path;
        }

        /// <summary>
        /// Returns the ribbon quick access toolbar config path in the same way, with
        /// RibbonDesignerQat.config as the fallback file name.
        /// </summary>
        public static string GetDefaultRibbonQatConfigPath()
        {
            var path = StiWpfDesigner.DefaultRibbonDesignerQatConfigPath;

            if (string.IsNullOrEmpty(path))
            {
                path = "Stimulsoft\\RibbonDesignerQat.config";
                var specialPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (specialPath.Length > 0) path = Path.Combine(specialPath, path);

                specialPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(specialPath)) Directory.CreateDirectory(specialPath);
            }

            return path;
        }


        #region Methods.EventHandler
        /// <summary>
        /// Refreshes the update panel and login menu after any account change. If no user is left
        /// signed in, it asks for authorization and closes the host window when the window returns
        /// false.
        /// </summary>
        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            RefreshPanelUpdate();
            UpdateLoginMenu();

            if (StiAccountSettings.CurrentAccount.User == null)
            {
                // skipSaveReport stays raised for the whole authorization prompt and any window
                // close, and is reset afterwards.
                skipSaveReport = true;

                if (!((IStiLoginMenuControl)loginControl).ShowAuthorizationWindow(false))
                {
                    var window = Window.GetWindow(this);
                    window.Close();
                }

                skipSaveReport = false;
            }
        }

        /// <summary>
        /// Every size change stores the actual width of columnPanels, not of the tab control, under
        /// StiDesigner/DictionaryWidth. The settings are loaded before the value is set and saved.
        /// </summary>
        private void TabControlPanels_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "DictionaryWidth", columnPanels.ActualWidth);
            StiSettings.Save();
        }

        /// <summary>
        /// Checking the copy style button switches to the style tool; unchecking it returns to the
        /// select tool.
        /// </summary>
        private void BiCopyStyleChecked(object sender, RoutedEventArgs e)
        {
            designerControl.StyleTool.Activate();
        }

        private void BiCopyStyleUnchecked(object sender, RoutedEventArgs e)
        {
            designerControl.SelectTool.Activate();
        }

        /// <summary>
        /// Runs the report wizard stored in the clicked item's Tag, unless a
        /// CreatingReportInDesigner handler stops it. CreatedReportInDesigner is raised in the
        /// finally block, so it fires whether the wizard ran, was stopped or threw.
        /// </summary>
        private void BiWizardsReport_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;

            try
            {
                var broken = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(this);
                if (!broken)
                {
                    var mi = sender as StiMenuItem;
                    var wizardSevice = mi.Tag as StiWpfWizardService;
                    // oldReport becomes true only when a temporary report had to be made for the
                    // wizard to work on.
                    var oldReport = false;

                    var report = Report;
                    if (report == null)
                    {
                        oldReport = true;
                        report = new StiReport() { Designer = this };
                        Report = report;
                    }

                    // A non-null result is registered through the main menu service. A null result
                    // with a temporary report marks that report unmodified and then invokes the
                    // close action.
                    var newReport = wizardSevice.CreateReport(report);

                    if (newReport != null)
                    {
                        var mainMenuService = StiWpfMainMenuService.GetService(this);
                        if (mainMenuService != null)
                            mainMenuService.RegNewReport(newReport);
                    }
                    else
                    {
                        if (oldReport)
                        {
                            Report.IsModified = false;
                            StiActions.MainMenu.InvokeClose(this);
                        }
                    }
                }
            }
            finally
            {
                StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(this);
            }
        }

        /// <summary>
        /// Makes the selected tab's panel service the active one. A selection that is not a
        /// DockingTabItem clears the active service and returns before anything is activated.
        /// </summary>
        private void TabControlPanels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tabItem = tabControlPanels.SelectedItem as DockingTabItem;
            if (tabItem == null)
            {
                StiWpfPanelService.ActiveService = null;
                return;
            }

            StiWpfPanelService.ActiveService = tabItem.Tag as StiWpfPanelService;
            // The properties panel's IsActive flag follows whether the newly active service is a
            // properties panel service.
            StiWpfPropertiesPanelService.IsActive = StiWpfPanelService.ActiveService is StiWpfPropertiesPanelService;
            StiWpfPanelService.ActiveService.Activate();
        }


        /// <summary>
        /// Handles files dropped on the designer. Report files open the report and end the method.
        /// Other supported files become components on the current page, placed left to right from
        /// the drop point and wrapping to a new row. Refresh runs in the finally block, even after
        /// an early return.
        /// </summary>
        internal void ProcessDropFiles(DragEventArgs e)
        {
            var files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
            if (files == null) return;

            StiPage page = null;
            double destX = 0;
            double destY = 0;
            // destX/destY keep the grid-aligned drop point. x and y are the next placement spot,
            // and y2 is the bottom of the tallest component in the current row, which is where the
            // next row starts.
            double x = 0;
            double y = 0;
            double y2 = 0;

            // Without a current page view, page stays null, so only report files are handled.
            if (PageView.GetCurrentPageView() != null)
            {
                var pageVisual = PageView.GetCurrentPageView();
                var point = e.GetPosition(pageVisual.pageVisual);

                page = report.GetCurrentPage();
                var xx = XToPage((int)point.X);
                var yy = YToPage((int)point.Y);
                // The drop point is converted to page units and snapped to the page grid only when
                // the report's AlignToGrid setting asks for it.
                destX = StiAlignValue.AlignToGrid(xx, page.GridSize, report.Info.AlignToGrid);
                destY = StiAlignValue.AlignToGrid(yy, page.GridSize, report.Info.AlignToGrid);
                x = destX;
                y = destY;
                y2 = destY;
            }

            var countComponents = 0;
            try
            {
                foreach (var file in files)
                {
                    // The name is lowercased so that extension checks ignore case, e.g. "A.MRT"
                    // counts as a report.
                    var fileName = file.ToLowerInvariant();

                    if (fileName.EndsWith(".mrt", StringComparison.InvariantCulture) ||
                        fileName.EndsWith(".mrz", StringComparison.InvariantCulture) ||
                        fileName.EndsWith(".mrx", StringComparison.InvariantCulture))
                    {
                        // A report file opens and then ends the whole drop, so any files after it
                        // are ignored. A missing report file also ends it, without an error
                        // message.
                        if (!File.Exists(file)) return;

                        e.Handled = true;

                        var isOpened = false;
                        try
                        {
                            isOpened = StiWpfReportOpenDialog.OpenReport(this, file);
                        }
                        catch (Exception ex)
                        {
                            StiWpfExceptionProvider.Show(ex);
                        }
                        finally
                        {
                            // Whether or not opening succeeded, an existing report gets its
                            // dictionary reconnected and the designer, toolbox and rulers rebuilt.
                            // The loaded event is raised only on success.
                            if (Report != null)
                            {
                                Report.Dictionary.Connect(false, null, true);
                                Builder.BuildReport();
                                InvokeBuidingToolbox();
                                Builder.InvalidateRulers();
                            }
                        }

                        if (isOpened)
                            StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(this);

                        return;
                    }

                    if (page != null)
                    {
                        StiComponent component = null;
                        RectangleD rect = new RectangleD();

                        if (fileName.EndsWith(".rtf", StringComparison.InvariantCulture))
                        {
                            e.Handled = true;

                            string text = string.Empty;
                            try
                            {
                                text = File.ReadAllText(fileName);
                            }
                            catch (Exception ex)
                            {
                                StiWpfExceptionProvider.Show(ex);
                            }

                            // Text and rich text components get a fixed 2 by 1 size in page units.
                            // A read failure shows the error but still adds the component, with
                            // empty text.
                            rect = new RectangleD(0, 0, 2, 1);
                            component = new StiRichText(rect) { RtfText = text };
                        }

                        else if (fileName.EndsWith(".txt", StringComparison.InvariantCulture))
                        {
                            e.Handled = true;

                            string text = string.Empty;
                            try
                            {
                                text = File.ReadAllText(fileName);
                            }
                            catch (Exception ex)
                            {
                                StiWpfExceptionProvider.Show(ex);
                            }

                            rect = new RectangleD(0, 0, 2, 1);
                            component = new StiText(rect, text);
                        }
                        else if (fileName.EndsWith(".png", StringComparison.InvariantCulture) ||
                                 fileName.EndsWith(".jpg", StringComparison.InvariantCulture) ||
                                 fileName.EndsWith(".bmp", StringComparison.InvariantCulture))
                        {
                            e.Handled = true;

                            byte[] imageBuf = null;
                            try
                            {
                                // A file over 1048576 bytes, or one that fails to read, returns
                                // from the whole method. No later file in the drop is processed.
                                if (new FileInfo(fileName).Length > 1048576)
                                    return;

                                imageBuf = File.ReadAllBytes(fileName);
                            }
                            catch (Exception ex)
                            {
                                StiWpfExceptionProvider.Show(ex);
                                return;
                            }

                            var image = StiImageConverter.BytesToImage(imageBuf, 200, 200, true);
                            var bounds = page.GetPaintRectangle();

                            // Each side keeps the image size, converted with ConvertFromHInches,
                            // when it is smaller than the page paint rectangle. Otherwise it takes
                            // the full page width or height.
                            rect.Width = image.Width < bounds.Width ? page.Unit.ConvertFromHInches(image.Width) : page.Width;
                            rect.Height = image.Height < bounds.Height ? page.Unit.ConvertFromHInches(image.Height) : page.Height;

                            component = new StiImage();
                            ((StiImage)component).PutImage(image);
                        }

                        // Placement tries the current spot first, then the start of a new row at
                        // y2, then falls back to the drop point. Example: the first 2 by 1 text at
                        // drop point (1,1) gives x=3 and y2=2. If the next one is rejected at
                        // (3,1), it goes to (0,2), leaving x=2, y=2 and y2=3.
                        if (CheckAddComponent(new RectangleD(x, y, rect.Width, rect.Height), page.ClientRectangle))
                        {
                            rect.X = x;
                            rect.Y = y;

                            x += rect.Width;
                            if (y2 < y + rect.Height)
                                y2 = y + rect.Height;
                        }
                        else if (CheckAddComponent(new RectangleD(0, y2, rect.Width, rect.Height), page.ClientRectangle))
                        {
                            rect.X = 0;
                            rect.Y = y2;

                            x = rect.Width;
                            y = y2;

                            if (y2 < y + rect.Height)
                                y2 = y + rect.Height;
                        }
                        else
                        {
                            // When neither spot is accepted, the component goes at the drop point
                            // and the row state restarts from there, so components may overlap.
                            rect.X = destX;
                            rect.Y = destY;

                            x = destX;
                            y = destY;
                            y2 = destY;
                        }

                        // Files with other extensions leave component null and add nothing, but
                        // the placement step above still ran for them with an empty rectangle.
                        if (component != null)
                        {
                            component.ClientRectangle = rect;

                            // The undo snapshot is saved before the component is added, labelled
                            // with the localized "Create" text and the component's name.
                            UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + component.LocalizedName);
                            if (report.Info.UseLastFormat)
                                CurrentStyle.SetStyleToComponent(component);

                            page.Components.Add(component);
                            // Selection is reset before each add, so after a multi-file drop only
                            // the last component added is selected.
                            report.GetCurrentPage().ResetSelection();
                            component.Select();
                        }
                        
                        countComponents++;
                    }
                }
            }
            finally
            {
                Refresh();
            }
        }
        
        /// <summary>
        /// Ignores drops while the designer's own drag-drop is active, when the event has no data,
        /// or while the dictionary panel's drop-files wizard is active. Every other drop goes to
        /// ProcessDropFiles.
        /// </summary>
        private void Report_PreviewDrop(object sender, DragEventArgs e)
        {
            if (StiWpfDesignerDragDrop.ActivateDragDrop || e.Data == null)
                return;

            if (StiWpfDictionaryPanelService.GetService().IsDropFilesWizardActive)
                return;

            ProcessDropFiles(e);
        }
        #endregion
    }
}
