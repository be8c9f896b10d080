/*
 * Provides a window for editing a report's translated strings per culture. Three list boxes
 * cascade: picking a culture rebuilds the component groups, picking a group rebuilds its property
 * list, and picking a property loads its text into whichever editor suits it. Edits are written
 * straight back to the selected StiGlobalizationItem by the editors' change or leave handlers. The
 * report, the culture lookup table, the current grouping and a re-entrancy flag are shared across
 * these steps. On close the window stores the auto-localize choice, drops unlocalized items and
 * persists its layout; dictionary items dragged onto the expression editor are appended as braced
 * expressions.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Animation;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Globalization;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using WinFormsHost = System.Windows.Forms.Integration.WindowsFormsHost;
using WinFormsControls = System.Windows.Forms;
using StiNoCultureControl = Stimulsoft.Report.WpfDesign.Globalization.StiNoCultureControl;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiGlobalizationEditorWindow.xaml
    /// </summary>
    public partial class StiGlobalizationEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Created on first use by UpdateNoCultureState and kept for the window's lifetime; shown
        /// only while there are no cultures.
        /// </summary>
        private StiNoCultureControl noCultureControl;

        /// <summary>
        /// Set while a culture is being removed so the culture selection handler skips rebuilding
        /// the component list, leaving that to the caller.
        /// </summary>
        private bool locked;
        private StiReport report;
        /// <summary>
        /// Maps a culture name such as "de-DE" to its CultureInfo; BuildCultures uses it to show
        /// display names, and names missing from it are shown raw.
        /// </summary>
        private Hashtable cultures;
        /// <summary>
        /// The current culture's items grouped by component key, in display order; the component
        /// selection handler looks groups up here by key.
        /// </summary>
        private List<IGrouping<string, StiGlobalizationItem>> componentKeys;
        private StiGdiRichTextBox richTextBoxEditor;
        /// <summary>
        /// Buffers RTF passed to SetRtfText before OnLoaded has created the rich text editor;
        /// OnLoaded applies it in preference to the plain buffer.
        /// </summary>
        private string textRtf;
        /// <summary>
        /// Plain-text counterpart of textRtf, applied by OnLoaded only when no RTF was buffered.
        /// </summary>
        private string text;
        private Point codeEditorOldCurrentPosition;

        /// <summary>
        /// Last text dropped into the expression editor; cleared when the designer reports the drag
        /// as complete.
        /// </summary>
        private string textDrag;

        /// <summary>
        /// Drag feedback adorner over the expression editor, or null when none is shown.
        /// </summary>
        private StiWpfStringAdorner stringAdorner;
        #endregion

        #region Properties
        /// <summary>
        /// Relies on listBoxCultures listing GlobalizationStrings in the same order, so the list
        /// index doubles as the collection index; null when nothing is selected.
        /// </summary>
        private StiGlobalizationContainer SelectedCulture
        {
            get
            {
                if (listBoxCultures.SelectedIndex == -1)
                    return null;

                return report.GlobalizationStrings[listBoxCultures.SelectedIndex];
            }
        }
        /// <summary>
        /// Null when no property is selected, so every editor handler checks it before writing.
        /// </summary>
        private StiGlobalizationItem SelectedProperty
        {
            get
            {
                var item = listBoxProperties.SelectedItem as StiGlobalizationItemEx;
                return item?.Item;
            }
        }
        private string SelectedComponent
        {
            get { return listBoxComponents.SelectedItem as string; }
        }

        /// <summary>
        /// Wraps an item so the properties list box shows its PropertyName through ToString while
        /// keeping the item itself reachable.
        /// </summary>
        private class StiGlobalizationItemEx
        {
            public StiGlobalizationItemEx(StiGlobalizationItem item)
            {
                this.Item = item;
            }

            public StiGlobalizationItem Item { get; set; }

            public override string ToString()
            {
                return this.Item.PropertyName;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ampersands are removed from the add-culture caption, since a WPF button would not treat
        /// them as access-key markers.
        /// </summary>
        private void Localize()
        {
            Title = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "title");
            buttonAddCulture.Content = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "AddCulture").Replace("&", "");
            buttonAutoLocalizeReportOnRun.Content = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "AutoLocalizeReportOnRun");
            buttonSetCulture.ToolTip = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "SetCulture");
            buttonGetCulture.ToolTip = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "GetCulture");

            labelCulture.Text = Base.Localization.Loc.GetMain("Culture");
            labelComponents.Text = Base.Localization.Loc.Get("Report", "Components");
            labelProperties.Text = Base.Localization.Loc.GetCleaned("FormCrossTabDesigner", "Properties");
            labelEditor.Text = Base.Localization.Loc.Get("FormViewer", "Editor");
        }
        private void DoScaling()
        {
            buttonGetCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.GetCulture());
            buttonSetCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SetCulture());
            buttonRemoveCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
        }

        /// <summary>
        /// Rebuilds the culture list in GlobalizationStrings order while trying to keep the
        /// previous selection. Example: with index 3 selected and only 2 cultures left, the
        /// selection clamps to 1; with nothing selected, the first entry is chosen.
        /// </summary>
        private void BuildCultures()
        {
            // Read before Clear, because clearing the items drops the selection.
            int index = listBoxCultures.SelectedIndex;
            listBoxCultures.Items.Clear();
            foreach (StiGlobalizationContainer globalizationString in this.report.GlobalizationStrings)
            {
                CultureInfo info = this.cultures[globalizationString.CultureName] as CultureInfo;
                if (info != null)
                    listBoxCultures.Items.Add(info.DisplayName + " (" + globalizationString.CultureName + ")");
                else
                    listBoxCultures.Items.Add(globalizationString.CultureName);
            }
            // Selecting the first entry here makes SelectedCulture non-null for the sort and
            // BuildComponents below.
            if (listBoxCultures.Items.Count > 0 && listBoxCultures.SelectedIndex == -1)
                listBoxCultures.SelectedIndex = 0;

            panelSettings.Visibility = (listBoxCultures.Items.Count > 0).ToVisibility();
            UpdateNoCultureState();

            // Sorts the selected culture's items in place, so the groups built next come from
            // sorted data.
            SelectedCulture?.Items.Sort();

            this.BuildComponents();

            if (listBoxCultures.Items.Count > 0 && index == -1)
                index = 0;

            if (listBoxCultures.Items.Count <= index)
                index = listBoxCultures.Items.Count - 1;

            listBoxCultures.SelectedIndex = index;
        }
        /// <summary>
        /// Same preserve-and-clamp selection rule as BuildCultures; if no culture is selected,
        /// componentKeys is null and the list stays empty with index -1.
        /// </summary>
        private void BuildComponents()
        {
            int index = listBoxComponents.SelectedIndex;
            listBoxComponents.Items.Clear();

            componentKeys = GetComponentKeys();

            if (componentKeys != null)
            {
                foreach (var group in componentKeys)
                {
                    listBoxComponents.Items.Add(group.Key);
                }
            }

            if (listBoxComponents.Items.Count > 0 && index == -1)
                index = 0;

            if (listBoxComponents.Items.Count <= index) 
                index = listBoxComponents.Items.Count - 1;

            listBoxComponents.SelectedIndex = index;
        }
        /// <summary>
        /// Groups items alphabetically by key, then moves "Report" to the front and "Common" to the
        /// end. Example: keys Common, Report, Text1 become Report, Text1, Common.
        /// </summary>
        private List<IGrouping<string, StiGlobalizationItem>> GetComponentKeys()
        {
            if (SelectedCulture == null)
                return null;

            // ToList snapshots the items so the groups do not change if the collection is edited
            // later.
            var groups = SelectedCulture.Items.ToList().GroupBy(r => GetComponentKey(r.PropertyName)).OrderBy(c => c.Key).ToList();

            //changing the order of "Report" and "Common" entries
            var reportGroup = groups.FirstOrDefault(g => g.Key == "Report");
            if (reportGroup != null)
            {
                groups.Remove(reportGroup);

                groups.Insert(0, reportGroup);
            }

            var commonGroup = groups.FirstOrDefault(g => g.Key == "Common");
            if (commonGroup != null)
            {
                groups.Remove(commonGroup);

                groups.Add(commonGroup);
            }

            return groups;
        }
        /// <summary>
        /// Examples: "ReportAuthor" gives "Report", "Text1.Text" gives "Text1", "Title" gives
        /// "Common". The prefix test runs first, so a name starting with "Report" is grouped under
        /// "Report" even when it contains a dot.
        /// </summary>
        private string GetComponentKey(string propertyName)
        {
            if (propertyName.StartsWith("Report"))
                return "Report";

            if (propertyName.Contains("."))
                return propertyName.Substring(0, propertyName.IndexOf(".", StringComparison.Ordinal));

            return "Common";
        }

        /// <summary>
        /// The overlay is added to rootGrid once, on first call; later calls only toggle whether it
        /// is visible.
        /// </summary>
        private void UpdateNoCultureState()
        {
            if (noCultureControl == null)
            {
                noCultureControl = new StiNoCultureControl(this)
                {
                    Visibility = Visibility.Collapsed
                };
                rootGrid.Children.Add(noCultureControl);
            }

            noCultureControl.Visibility = (listBoxCultures.Items.Count == 0).ToVisibility();
        }
        /// <summary>
        /// The order of steps matters: the layout and editors are set up first, the culture table
        /// is built before BuildCultures needs display names, and the report's items are filled
        /// before the lists are built.
        /// </summary>
        public StiGlobalizationEditorWindow(StiReport report)
        {
            this.InitializeComponent();
            // In the XAML designer no report exists, so everything after the generated layout is
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Designer.GlobalizationEditor;

            this.report = report;

            // 720 by 443 is the default window size, matched by SaveStateWindow in Window_Closed.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(720, 443), true);
            StiSettings.Load();
            // Splitter sizes are saved in Window_Closed as whole-pixel widths and heights; -1
            // means none were saved. They are restored as star weights, so they act as
            // proportions.
            int spl1 = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl1", -1);
            if (spl1 != -1) this.columnCultureAndGroups.Width = new GridLength(spl1, GridUnitType.Star);

            int spl2 = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl2", -1);
            if (spl2 != -1) this.columnProperties.Width = new GridLength(spl2, GridUnitType.Star);

            int spl3 = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl3", -1);
            if (spl3 != -1) this.rowCulture.Height = new GridLength(spl3, GridUnitType.Star);

            this.expressionCodeEditor.Init(report, StiCodeEditorMode.EditorExpression);
            this.expressionCodeEditor.dictionaryControl.Build(report, false);

            Localize();
            DoScaling();

            this.buttonAutoLocalizeReportOnRun.IsChecked = report.AutoLocalizeReportOnRun;

            this.expressionCodeEditor.Report = report;
            this.expressionCodeEditor.Init(report, StiCodeEditorMode.EditorExpression);
            this.expressionCodeEditor.editor.TextChanged += this.CodeEditorExpression_TextChanged;

            StiWpfDesignerDragDrop.DragDropComplete += WindowDragDropComplete;
            this.expressionCodeEditor.PreviewDragOver += this.EditorPreviewDragOver;
            this.expressionCodeEditor.PreviewDragEnter += this.EditorPreviewDragOver;
            this.expressionCodeEditor.PreviewDrop += this.EditorPreviewDrop;

            // An application may supply its own culture list through the designer options;
            // otherwise every specific culture known to .NET is offered.
            CultureInfo[] infoArray = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor();
            if (infoArray == null)
                infoArray = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

            this.cultures = new Hashtable();
            foreach (CultureInfo info in infoArray)
            {
                // Cultures with an empty name, such as the invariant culture, are left out of the
                // lookup.
                if (info.Name.Length > 0)
                {
                    this.cultures[info.Name] = info;

                    // When the neutral "no" culture is listed, entries for "nn-NO" and "nb-NO" are
                    // added from StiCultureInfo so those names also get display names.
                    if (info.Name == "no")
                    {
                        this.cultures["nn-NO"] = StiCultureInfo.GetNN(true);
                        this.cultures["nb-NO"] = StiCultureInfo.GetNB(true);
                    }
                }
            }

            // Brings every culture's items in line with the report's current localizable
            // properties before they are listed.
            this.report.GlobalizationStrings.FillItemsFromReport();

            this.BuildCultures();
            // The buttons start disabled; the direct call below re-enables them if a culture ended
            // up selected.
            this.buttonGetCulture.IsEnabled = false;
            this.buttonSetCulture.IsEnabled = false;
            this.ListBoxCultures_SelectedIndexChanged(null, null);
        }      
        /// <summary>
        /// Builds the WinForms rich text editor only once the window has loaded, hosting it in a
        /// WindowsFormsHost.
        /// </summary>
        [SecuritySafeCritical]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes this run only on the first Loaded event, so the host is never
            // created twice.
            this.Loaded -= OnLoaded;

            this.richTextBoxEditor = new StiGdiRichTextBox
            {
                Dock = WinFormsControls.DockStyle.Fill,
                BorderStyle = WinFormsControls.BorderStyle.None,
                HideSelection = false,
                SelectionAlignment = StiRtfSelectionAlign.Left
            };

            this.richTextBoxEditor.Leave += RichTextBoxEditor_Leave;

            var windowsFormsHost = new WinFormsHost
            {
                Margin = new Thickness(4, 0, 4, 4),
                MinWidth = 150,
                MinHeight = 150,
                Child = this.richTextBoxEditor
            };
            Grid.SetRow(windowsFormsHost, 2);
            this.richBoxEditorPresenter.Content = windowsFormsHost;

            // Applies any text that SetRtfText buffered before the editor existed; buffered RTF
            // wins over plain text.
            if (this.textRtf != null) this.richTextBoxEditor.Rtf = this.textRtf;
            else if (this.text != null) this.richTextBoxEditor.Text = this.text;
        }

        internal void ProcessAddCultureClick()
        {
            this.ButtonAddCulture_Click(null, null);
        }

        /// <summary>
        /// Treats the value as RTF when "rtf1" appears anywhere in it, case-insensitively;
        /// otherwise it loads as plain text. Before OnLoaded the value is only buffered. Exceptions
        /// are swallowed, leaving the previous contents in place.
        /// </summary>
        private void SetRtfText(string value)
        {
            try
            {
                if (value.TrimStart().ToLowerInvariant().IndexOf("rtf1") != -1)
                {
                    if (this.richTextBoxEditor == null)
                        this.textRtf = value;
                    else
                        this.richTextBoxEditor.Rtf = value;
                }
                else
                {
                    if (this.richTextBoxEditor == null)
                        this.text = value;
                    else
                        this.richTextBoxEditor.Text = value;
                }
            }
            catch
            {
                //because when exception it doesn't matter
            }
        }

        /// <summary>
        /// Reads the live editor, so it can only be used after OnLoaded has created it.
        /// </summary>
        public string GetRtfText()
        {
            return this.richTextBoxEditor.Rtf;
        }

        #region Dashboard Text Element: "Component.Text"
        /// <summary>
        /// True only for a key of exactly two dot-separated parts whose second part is "Text" and
        /// whose first part names a report component implementing IStiTextElement. Example:
        /// "TextElement1.Text" can match; "Table1.Col.Text" and "Text1.Value" cannot.
        /// </summary>
        private bool IsDashboardTextElementTextKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key) || !key.Contains("."))
                return false;

            var keys = key.Split('.');

            if (keys.Length != 2 || string.IsNullOrWhiteSpace(keys[0]) || keys[1] != "Text")
                return false;

            return report.GetComponents().ToList().Any(c => c != null && c.Name == keys[0] && c is IStiTextElement);
        }
        #endregion

        /// <summary>
        /// Keeps the previous selection where possible. Example: index 5 with only 3 new items
        /// becomes 2; no previous selection picks 0; an empty list leaves -1.
        /// </summary>
        private void BuildProperties(List<StiGlobalizationItem> items)
        {
            int index = listBoxProperties.SelectedIndex;
            this.listBoxProperties.Items.Clear();
            foreach (StiGlobalizationItem item in items)
            {
                this.listBoxProperties.Items.Add(new StiGlobalizationEditorWindow.StiGlobalizationItemEx(item));
            }
            if (this.listBoxProperties.Items.Count > 0 && index == -1)
                index = 0;

            if (this.listBoxProperties.Items.Count <= index)
                index = this.listBoxProperties.Items.Count - 1;

            this.listBoxProperties.SelectedIndex = index;
        }


        #endregion

        #region Handlers
        /// <summary>
        /// Detaching from the static DragDropComplete event stops it from keeping this window alive
        /// after it closes.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete -= WindowDragDropComplete;
            this.expressionCodeEditor.PreviewDragOver -= this.EditorPreviewDragOver;
            this.expressionCodeEditor.PreviewDragEnter -= this.EditorPreviewDragOver;
            this.expressionCodeEditor.PreviewDrop -= this.EditorPreviewDrop;

            report.AutoLocalizeReportOnRun = this.buttonAutoLocalizeReportOnRun.IsChecked.GetValueOrDefault();
            // Removes unlocalized items from the report before the window goes away.
            this.report.GlobalizationStrings.RemoveUnlocalizedItemsFromReport();

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(720, 443));
            StiSettings.Load();
            // Actual pixel sizes are stored as integers; the constructor reads them back as star
            // weights.
            StiSettings.Set("StiGlobalizationEditorWindow", "Spl1", ((int) this.columnCultureAndGroups.ActualWidth), false);
            StiSettings.Set("StiGlobalizationEditorWindow", "Spl2", ((int) this.columnProperties.ActualWidth), false);
            StiSettings.Set("StiGlobalizationEditorWindow", "Spl3", ((int) this.rowCulture.ActualHeight), false);
            StiSettings.Save();
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        /// <summary>
        /// Called directly from the constructor with null arguments, so it must not rely on sender
        /// or e.
        /// </summary>
        private void ListBoxCultures_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Under the lock (set by culture removal) the component list is not rebuilt here; the
            // caller rebuilds it itself.
            if (!this.locked)
            {
                this.locked = true;
                BuildComponents();
                this.locked = false;
            }
            // Remove, get and set all act on the selected culture, so they are enabled only while
            // one is selected.
            bool flag = this.listBoxCultures.Items.Count > 0 && this.listBoxCultures.SelectedIndex != -1;
            this.buttonRemoveCulture.IsEnabled = flag;
            this.buttonGetCulture.IsEnabled = flag;
            this.buttonSetCulture.IsEnabled = flag;

            if (this.SelectedProperty != null)
                this.textBoxEditor.Text = this.SelectedProperty.Text;
        }
        /// <summary>
        /// An empty component list, for example right after a rebuild or with no cultures, raises
        /// this with nothing selected; the early return avoids looking up a group that does not
        /// exist.
        /// </summary>
        private void ListBoxComponents_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.listBoxComponents.SelectedItem == null)
            {
                return;
            }
            var group = componentKeys.FirstOrDefault(g => g.Key == SelectedComponent);
            // Properties are shown in name order within the chosen group.
            BuildProperties((from c in @group orderby c.PropertyName select c).ToList());
        }
        /// <summary>
        /// Chooses one editor for the selected property, in this order: the plain text box when the
        /// simple-editor option is on, the HTML editor for dashboard text element "Text" keys, the
        /// rich text editor for values starting with "__LP__", and otherwise the expression editor.
        /// Each branch hides the other editors.
        /// </summary>
        private void ListBoxProperties_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.listBoxProperties.SelectedIndex == -1)
            {
                return;
            }

            if (StiOptions.Designer.UseSimpleGlobalizationEditor)
            {
                this.textBoxEditor.Visibility = Visibility.Visible;
                // The rich text editor exists only after OnLoaded, hence the null checks in every
                // branch.
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = false;
                this.expressionCodeEditor.Visibility = Visibility.Collapsed;
                this.htmlTextEditor.Visibility = Visibility.Collapsed;

                this.textBoxEditor.Text = this.SelectedProperty.Text;
                return;
            }

            if (IsDashboardTextElementTextKey(this.SelectedProperty.PropertyName))
            {
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = false;

                this.textBoxEditor.Visibility = Visibility.Collapsed;
                this.expressionCodeEditor.Visibility = Visibility.Collapsed;
                this.htmlTextEditor.Visibility = Visibility.Visible;

                this.htmlTextEditor.Text = this.SelectedProperty.Text;

                return;
            }
            
            if (this.SelectedProperty.Text.StartsWith("__LP__"))
            {
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = true;

                this.textBoxEditor.Visibility = Visibility.Collapsed;
                this.expressionCodeEditor.Visibility = Visibility.Collapsed;
                this.htmlTextEditor.Visibility = Visibility.Collapsed;

                // Reverses the encoding applied in RichTextBoxEditor_Leave: the name is
                // XML-decoded first, then the RTF is unpacked.
                this.SetRtfText(StiRichText.UnpackRtf(XmlConvert.DecodeName(this.SelectedProperty.Text)));
            }
            else
            {
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = false;

                this.textBoxEditor.Visibility = Visibility.Collapsed;
                this.expressionCodeEditor.Visibility = Visibility.Visible;
                this.htmlTextEditor.Visibility = Visibility.Collapsed;

                this.expressionCodeEditor.Text = this.SelectedProperty.Text;
            }
        }

        /// <summary>
        /// The new culture is filled from the report's current values and appended to
        /// GlobalizationStrings. Because BuildCultures lists cultures in collection order, the last
        /// list entry is the new one.
        /// </summary>
        private void ButtonAddCulture_Click(object sender, RoutedEventArgs e)
        {
            StiAddCultureWindow window = new StiAddCultureWindow
            {
                Owner = StiWindowHelper.FindWindow(this.report.Designer.DesignerControl as StiWpfDesignerControl)
            };
            if (window.ShowDialog().GetValueOrDefault())
            {
                StiGlobalizationContainer item = new StiGlobalizationContainer (window.SelectedCultureName);
                item.FillItemsFromReport(this.report);
                this.report.GlobalizationStrings.Add(item);
                this.BuildCultures();
                this.listBoxCultures.SelectedIndex = this.listBoxCultures.Items.Count - 1;
                panelSettings.Visibility = Visibility.Visible;
                UpdateNoCultureState();
            }
            // Returns focus to this window after the modal dialog closes, whether or not a culture
            // was added.
            this.Activate();
        }
        /// <summary>
        /// After a confirmed removal the selection moves to the previous culture. Examples:
        /// removing index 2 of 4 selects 1; removing index 0 of 3 selects 0; removing the only
        /// culture leaves -1.
        /// </summary>
        private void ButtonRemoveCulture_Click(object sender, RoutedEventArgs e)
        {
            if (this.listBoxCultures.SelectedIndex != -1)
            {
                if (StiMessageBox.Show(this, StiLocalization.Get("Questions", "qnRemove"), Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Blocks the selection handler's rebuild while the list and collection are
                    // changed; BuildComponents is then called once, explicitly.
                    this.locked = true;
                    int index = this.listBoxCultures.SelectedIndex;
                    this.report.GlobalizationStrings.RemoveAt(index);
                    // Removing from the list and from the collection at the same index keeps the
                    // two aligned, which SelectedCulture depends on.
                    this.listBoxCultures.Items.RemoveAt(index);
                    if (index > 0)
                        index--;

                    if (index >= this.listBoxCultures.Items.Count)
                        index = this.listBoxCultures.Items.Count - 1;

                    this.BuildCultures();
                    this.listBoxCultures.SelectedIndex = index;
                    this.BuildComponents();
                    this.locked = false;
                }
                this.Activate();
            }
        }
        /// <summary>
        /// After confirmation, discards the selected culture's stored strings and refills them from
        /// the report's current property values, then reselects the same culture.
        /// </summary>
        private void ButtonGetCulture_Click(object sender, RoutedEventArgs e)
        {
            if (StiMessageBox.Show(this, StiLocalization.Get("FormGlobalizationEditor", "qnGetCulture"), Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                int selectedIndex = this.listBoxCultures.SelectedIndex;
                var globItem = this.SelectedCulture;
                globItem.Items.Clear();
                globItem.FillItemsFromReport(report);
                this.BuildCultures();
                this.listBoxCultures.SelectedIndex = selectedIndex;
            }
        }
        /// <summary>
        /// After confirmation, applies the selected culture's strings to the report itself, then
        /// refreshes the stored items from the newly localized report. The button is enabled only
        /// with a culture selected, so SelectedCulture is set here.
        /// </summary>
        private void ButtonSetCulture_Click(object sender, RoutedEventArgs e)
        {
            if (StiMessageBox.Show(this, StiLocalization.Get("FormGlobalizationEditor", "qnSetCulture"), Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.report.LocalizeReport(this.SelectedCulture.CultureName);
                this.report.GlobalizationStrings.FillItemsFromReport();
            }
        }
        /// <summary>
        /// Every keystroke in the expression editor is unpacked and stored immediately, so there is
        /// no separate save step.
        /// </summary>
        private void CodeEditorExpression_TextChanged(object sender, EventArgs e)
        {
            if (SelectedProperty != null)
            {
                SelectedProperty.Text = StiExpressionPacker.UnPackExpression(this.expressionCodeEditor.Text, this.report.Designer, false);
            }
        }
        /// <summary>
        /// RTF changes are stored only when focus leaves the rich text editor, packed and then
        /// XML-encoded so ListBoxProperties_SelectedIndexChanged can recognize and reverse them.
        /// </summary>
        private void RichTextBoxEditor_Leave(object sender, EventArgs e)
        {
            if (SelectedProperty != null)
            {
                SelectedProperty.Text = XmlConvert.EncodeName(StiRichText.PackRtf(this.richTextBoxEditor.Rtf));
            }
        }
        /// <summary>
        /// Stores the raw text on every change; TextBoxEditor_Leave later replaces it with the
        /// unpacked expression.
        /// </summary>
        private void TextBoxEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedProperty != null)
            {
                SelectedProperty.Text = this.textBoxEditor.Text;
            }
        }
        private void TextBoxEditor_Leave(object sender, MouseEventArgs e)
        {
            if (SelectedProperty != null)
            {
                SelectedProperty.Text = StiExpressionPacker.UnPackExpression(this.textBoxEditor.Text, this.report.Designer, false);
            }
        }
        #endregion

        #region Subscribe Drag Text On Expression Editor
        /// <summary>
        /// Safe to call repeatedly: it does nothing when no adorner is shown and always clears the
        /// field.
        /// </summary>
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (adornerLayer != null)
                {
                    adornerLayer.Remove(this.stringAdorner);
                }
                this.stringAdorner = null;
            }
        }
        /// <summary>
        /// The adorner is made non-hit-testable so drag and drop events still reach the editor
        /// under it.
        /// </summary>
        private void StringDragAnimationStarted(double height)
        {
            this.stringAdorner = new StiWpfStringAdorner(this.expressionCodeEditor.editor, height)
            {
                IsHitTestVisible = false
            };
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.expressionCodeEditor.editor);
            adornerLayer.Add(this.stringAdorner);
        }
        /// <summary>
        /// Turns the dragged dictionary node's tag into expression text; later type checks override
        /// earlier ones. Text without a brace is wrapped in braces with "IDENT" removed, and a
        /// leading brace causes the first and last characters to be stripped. Example: column path
        /// Products.Name becomes "{Products.Name}" and then "Products.Name"; an unrecognized tag
        /// yields an empty string.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string dragDropText = null;
            if (treeItem.Tag is string)
            {
                dragDropText = treeItem.Tag.ToString();
            }

            if (treeItem.Tag is StiDataColumn)
            {
                dragDropText = "{" + StiWpfDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";
            }
            if (treeItem.Tag is StiDataParameter)
            {
                dragDropText = StiWpfDataBuilderEx.GetParameterPathFromNode(treeItem);
            }
            if (treeItem.Tag is PropertyInfo)
            {
                dragDropText = StiWpfDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }
            StiAggregateFunctionService aggregateFunctionService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateFunctionService != null)
            {
                dragDropText = aggregateFunctionService.ServiceName + "()";
            }
            StiVariable variable = treeItem.Tag as StiVariable;
            if (variable != null)
            {
                dragDropText = StiVariable.GetExpressionString(variable);
            }
            StiFunction stiFunction = treeItem.Tag as StiFunction;
            if (stiFunction != null)
            {
                // One comma fewer than the argument count. Example: a function Sum with three
                // argument names gives "Sum(,,)".
                dragDropText = string.Format("{0}({1})", stiFunction.FunctionName, ((stiFunction.ArgumentNames == null || stiFunction.ArgumentNames.Length == 0) ? string.Empty : new string(',', stiFunction.ArgumentNames.Length - 1)));
            }
            StiFormatService formatService = treeItem.Tag as StiFormatService;
            if (formatService != null)
            {
                dragDropText = "Format(\"" + formatService.NativeFormatString + "\", \"\")";
            }
            if (dragDropText == null)
            {
                return string.Empty;
            }
            if (dragDropText.Length > 0 && dragDropText.IndexOf("{", StringComparison.InvariantCulture) == -1)
            {
                dragDropText = "{" + dragDropText.Replace("IDENT", "") + "}";
            }
            if (dragDropText[0] == '{')
            {
                dragDropText = dragDropText.Substring(1, dragDropText.Length - 2);
            }
            return dragDropText;
        }
        private void WindowDragDropComplete(object sender, EventArgs e)
        {
            this.StringDragAnimationStop();
            this.textDrag = null;
        }
        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {
            // Accepting every drag as Move and marking it handled stops the code editor's own drag
            // handling from running.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
            Point position = e.GetPosition(this.expressionCodeEditor.editor);
            if (position != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = position;
            }
        }
        /// <summary>
        /// Acts only while the designer reports an active dictionary drag. The resolved text is
        /// wrapped in braces, appended at the end of the editor text and selected. Example:
        /// "Products.Name" appends "{Products.Name}", 15 characters, selected from Length - 15.
        /// </summary>
        internal void EditorPreviewDrop(object sender, DragEventArgs e)
        {
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                return;
            }
            e.Handled = true;
            this.textDrag = this.GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(this.textDrag))
            {
                return;
            }
            this.textDrag = "{" + this.textDrag + "}";
            this.expressionCodeEditor.editor.Text += this.textDrag;
            int length = this.textDrag.Length;
            this.expressionCodeEditor.editor.Select(this.expressionCodeEditor.editor.Text.Length - length, length);
        }


        #endregion
    }
}
