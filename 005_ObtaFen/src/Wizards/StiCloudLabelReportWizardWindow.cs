/*
 * Builds a new label report for a designer through a two-page wizard: the first page picks a data
 * source or business object of the designer's report, the second page sets the label geometry. The
 * constructor fills the data-source panel, a label catalogue (option entries plus an embedded
 * semicolon-separated resource), a paper list and a drop-down tree of label types. Double-clicking
 * a catalogue entry writes its sizes, stored in inches, into the text boxes in the chosen unit and
 * enables the inputs. From then on the text boxes hold every value and `latestUnit` records which
 * unit they are in, so a unit change converts them in place. The preview panel is drawn by
 * `panelPreview_Render`, and Finish parses the same text boxes into a new report's page, data
 * band, child band and panel. The chosen unit index is saved to `StiSettings` on close and
 * restored on the next open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing.Design;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Events;
using ObtaFen.Helpers;

using KCL = System.ComponentModel;
using SCLD = System.Collections.Specialized;
using STRE = System.Text.RegularExpressions;
using ControlsV2 = Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Labels;

namespace ObtaFen.Wizards
{
    /// <summary>
    /// Interaction logic for StiCloudLabelReportWizardWindow.xaml
    /// </summary>
    public partial class StiCloudLabelReportWizardWindow
    {
        #region Fields
        /// <summary>
        /// Designer whose report supplies the dictionary and data, and which receives the created
        /// report when Finish is clicked.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// One instance per unit. `SelectedUnit` returns one of these four, and the code tests the
        /// unit kind with `is` checks.
        /// </summary>
        private StiUnit cmUnit = new StiCentimetersUnit();
        private StiUnit mmUnit = new StiMillimetersUnit();
        private StiUnit inUnit = new StiInchesUnit();
        private StiUnit hiUnit = new StiHundredthsOfInchUnit();
        /// <summary>
        /// Data sources of the source report, listed in `pnAvailableDataSources` together with the
        /// business objects below.
        /// </summary>
        private StiDataSourcesCollection availableDataSources;

        private StiBusinessObjectsCollection availableBusinessObjects;
        /// <summary>
        /// Unit the size text boxes are currently written in. `ConvertUnit` converts from it, so it
        /// must be updated only after the text boxes have been converted.
        /// </summary>
        private StiUnit latestUnit;
        /// <summary>
        /// Drop-down tree of label types built from `labels`; its leaf items carry a `StiLabelInfo`
        /// in `Tag`.
        /// </summary>
        private readonly ControlsV2.StiTreeView treeViewTypes;
        /// <summary>
        /// Catalogue of `StiLabelInfo` entries: clones of the option labels first, then the entries
        /// parsed from the embedded resource.
        /// </summary>
        private ArrayList labels = new ArrayList();
        private StiReport report;
        /// <summary>
        /// Report assembled by `FinishButtonClick`; it replaces the designer's report.
        /// </summary>
        private StiReport createdReport;
        private StiLabelInfo selectedLabel;
        /// <summary>
        /// Remembers which tree nodes are expanded. It is passed to the tree fill helper and
        /// updated on every double-click.
        /// </summary>
        private Stimulsoft.Report.WpfDesign.StiWpfNodesMemory NodesMemory = new Stimulsoft.Report.WpfDesign.StiWpfNodesMemory();
        #endregion

        #region Properties
        /// <summary>
        /// The setter writes every dimension of the label into the text boxes, converted from
        /// inches to the selected unit, and copies the counts into the numeric controls. The value
        /// must not be null because each property is read from it. The setter then sets
        /// `latestUnit`, so a later unit change converts from the unit just written.
        /// </summary>
        private StiLabelInfo SelectedLabel
        {
            get
            {
                return this.selectedLabel;
            }
            set
            {
                this.selectedLabel = value;
                this.textBoxWidth.Text = this.ConvertFromInch(value.LabelWidth);
                this.textBoxHeight.Text = this.ConvertFromInch(value.LabelHeight);
                this.textBoxLeft.Text = this.ConvertFromInch(value.LeftMargin);
                this.textBoxTop.Text = this.ConvertFromInch(value.TopMargin);
                this.textBoxHorizontal.Text = this.ConvertFromInch(value.HorizontalGap);
                this.textBoxVertical.Text = this.ConvertFromInch(value.VerticalGap);
                this.textBoxPageWidth.Text = this.ConvertFromInch(value.PaperWidth);
                this.textBoxPageHeight.Text = this.ConvertFromInch(value.PaperHeight);
                this.numericNumberOfColumns.Value = Convert.ToInt32(value.NumberOfColumns);
                this.numericNumberOfRows.Value = Convert.ToInt32(value.NumberOfRows);
                this.latestUnit = this.SelectedUnit;
            }
        }

        /// <summary>
        /// Maps the unit combo index in the order `Localize` adds the items: 0 is centimeters, 1
        /// millimeters, 2 inches. Any other index, including 3 and -1 when nothing is selected,
        /// gives hundredths of an inch.
        /// </summary>
        private StiUnit SelectedUnit
        {
            get
            {
                if (this.comboBoxUnit.SelectedIndex == 0) return this.cmUnit;
                if (this.comboBoxUnit.SelectedIndex == 1) return this.mmUnit;
                if (this.comboBoxUnit.SelectedIndex == 2) return this.inUnit;

                return this.hiUnit;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Setup order matters: `Localize` fills the unit combo and selects an index before
        /// `BuildLabels` and `BuildPapers` read `SelectedUnit`.
        /// </summary>
        public StiCloudLabelReportWizardWindow(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            // Inside the XAML designer the constructor stops here, so no report, catalogue or tree
            // is built.
            if (KCL.DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/reports_designer_creating_reports_in_designer_overview_label_report_wizard.htm";
            this.designerControl = designerControl;
            this.report = this.designerControl.Report;
            this.availableDataSources = this.report.DataSources;
            this.availableBusinessObjects = this.report.Dictionary.BusinessObjects;
            this.Localize();
            this.BuildDataSources();
            this.BuildLabels();
            this.BuildPapers();

            // The tree is built from the finished catalogue, so `BuildLabels` must run before this
            // line.
            this.treeViewTypes = StiCloudTreeViewBoxLabelTypeHelper.TreeNodesFill(this.labels, NodesMemory);
            this.treeViewBoxLabelType.DropDownContent = this.treeViewTypes;
            this.treeViewTypes.BorderThickness = new Thickness(0);
            this.treeViewTypes.Width = 400;
            this.treeViewTypes.Height = 300;
            this.treeViewTypes.Tag = this.treeViewBoxLabelType;
            // A double-click is the only way to pick a label type; it applies the entry and
            // enables the inputs.
            this.treeViewTypes.MouseDoubleClick += treeViewTypesMouseDoubleClick;

            // Gives the preview panel a reference to this window; the drawing itself is done by
            // the internal `panelPreview_Render` below.
            this.panelPreview.LabelReportWizardWindow = this;

            // Finish and all geometry inputs stay disabled until a label type has been chosen.
            this.FinishButton.IsEnabled = false;
            this.NextButton.Focus();
            this.SetEnabledGroupLineLabelSize(false);
            this.SetEnabledGroupLineNumbers(false);
            this.SetEnabledGroupLinePaper(false);

            StiSettings.Load();

            // Restores the stored unit index. The default is 0 (centimeters) for metric regions
            // and 2 (inches) otherwise, which overrides the index set in `Localize`.
            this.comboBoxUnit.SelectedIndex = StiSettings.GetInt("Wizard", "Unit", RegionInfo.CurrentRegion.IsMetric ? 0 : 2, false);
        }


        /// <summary>
        /// Fills captions from localization; ampersands are stripped from button texts and colons
        /// from field captions. Unit items are appended without clearing the list, so each extra
        /// call would add four more.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Wizards", "title");
            this.BackButton.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", string.Empty);
            this.NextButton.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.FinishButton.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);

            this.tabDataSource.Text = StiLocalization.Get("Wizards", "DataSource");
            this.tabLabel.Text = StiLocalization.Get("Wizards", "LabelSettings").Replace(":", "");

            this.wpDataSource.Tag = StiLocalization.Get("Wizards", "infoDataSource");
            this.wpLabel.Tag = StiLocalization.Get("Wizards", "infoLabelSettings");

            // The order of these four items is the index mapping used by `SelectedUnit`.
            this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters"));
            this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters"));
            this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches"));
            this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch"));
            this.comboBoxUnit.SelectedIndex = RegionInfo.CurrentRegion.IsMetric ? 0 : 2;

            this.labelNumberOfColumns.Text = StiLocalization.Get("Wizards", "LabelNumberOfColumns").Replace(":", "");
            this.labelNumberOfRows.Text = StiLocalization.Get("Wizards", "LabelNumberOfRows").Replace(":", "");
            this.labelWidth.Text = StiLocalization.Get("Wizards", "LabelWidth").Replace(":", "");
            this.labelHeight.Text = StiLocalization.Get("Wizards", "LabelHeight").Replace(":", "");
            this.labelSize.Text = StiLocalization.Get("Wizards", "LabelSize").Replace(":", "");
            this.labelPageWidth.Text = StiLocalization.Get("Wizards", "LabelPageWidth").Replace(":", "");
            this.labelPageHeight.Text = StiLocalization.Get("Wizards", "LabelPageHeight").Replace(":", "");
            this.labelHorizontal.Text = StiLocalization.Get("Wizards", "LabelHorizontalGap").Replace(":", "");
            this.labelVertical.Text = StiLocalization.Get("Wizards", "LabelVerticalGap").Replace(":", "");
            this.labelLeftMargin.Text = StiLocalization.Get("Wizards", "LabelLeftMargin").Replace(":", "");
            this.labelTopMargin.Text = StiLocalization.Get("Wizards", "LabelTopMargin").Replace(":", "");
            this.labelLabelType.Text = StiLocalization.Get("Wizards", "LabelLabelType").Replace(":", "");
            this.labelTopMargin.Text = StiLocalization.Get("Wizards", "LabelTopMargin").Replace(":", "");
            this.labelDirection.Text = StiLocalization.Get("Wizards", "LabelDirection").Replace(":", "");
            this.comboBoxDirection.Items.Clear();
            // Index 0 is across-then-down and index 1 is down-then-across; both the preview and
            // Finish test for index 0.
            this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown"));
            this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionDownThenAcross"));
            this.comboBoxDirection.Text = StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown");

            this.groupBoxPreview.Header = StiLocalization.Get("Wizards", "Preview");
        }

        /// <summary>
        /// Data sources and business objects go into the same panel; Finish checks the selected
        /// data source first and the business object only when no data source is selected.
        /// </summary>
        private void BuildDataSources()
        {
            this.pnAvailableDataSources.Build(this.availableDataSources, this.report);
            this.pnAvailableDataSources.Build(this.availableBusinessObjects, this.report);
        }

        /// <summary>
        /// The option paper sizes are cloned, so setting `Unit` on the items here and on unit
        /// changes does not alter the shared option list.
        /// </summary>
        private void BuildPapers()
        {
            this.comboBoxPapers.Items.Clear();
            foreach (StiPaperLabelInfo pi in StiOptions.Designer.Wizards.LabelPageSizes) this.comboBoxPapers.Items.Add(pi.Clone());

            // The Custom entry has zero width and height; `comboBoxPapers_SelectedIndexChanged`
            // skips zero sizes, so selecting it keeps the page size already typed.
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo(StiLocalization.Get("Wizards", "Custom"), StiPageOrientation.Portrait, 0, 0));
            // Width comes before height, and each landscape entry swaps the portrait pair.
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A4", StiPageOrientation.Portrait, 21, 29.7));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A4", StiPageOrientation.Landscape, 29.7, 21));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A5", StiPageOrientation.Portrait, 14.8, 21));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A5", StiPageOrientation.Landscape, 21, 14.8));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Letter", StiPageOrientation.Portrait, 21.59, 27.94));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Letter", StiPageOrientation.Landscape, 27.94, 21.59));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B5", StiPageOrientation.Portrait, 18.2, 25.7));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B5", StiPageOrientation.Landscape, 25.7, 18.2));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Mini", StiPageOrientation.Portrait, 10.795, 12.7));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Vertical Half Sheet", StiPageOrientation.Portrait, 10.795, 25.4));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Vertical Half Sheet", StiPageOrientation.Landscape, 25.4, 10.795));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Hagaki", StiPageOrientation.Portrait, 10, 14.8));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Hagaki", StiPageOrientation.Landscape, 14.8, 10));
            this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B4 JIS", StiPageOrientation.Portrait, 25.7, 36.4));

            // Each paper item is given the current unit; `comboBoxUnit_SelectedIndexChanged` keeps
            // this in step afterwards.
            foreach (StiPaperLabelInfo pi in this.comboBoxPapers.Items)
            {
                pi.Unit = this.SelectedUnit;
            }
            // Selects the first option paper size if any were configured, otherwise the Custom
            // entry.
            this.comboBoxPapers.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills `labels` with cloned option entries followed by the lines of the embedded
        /// resource, then gives every entry the current unit.
        /// </summary>
        private void BuildLabels()
        {
            var stream = typeof(StiReport).Assembly.GetManifestResourceStream("Stimulsoft.Report.Labels.Labels.data");
            var reader = new StreamReader(stream);
            // The first line of the resource is skipped and never parsed.
            reader.ReadLine();

            this.labels.Clear();

            foreach (StiLabelInfo eli in StiOptions.Designer.Wizards.Labels)
                labels.Add(eli.Clone());

            // `Application.CurrentCulture` reads and sets the culture of the current thread, which
            // `double.Parse` uses. The resource is therefore parsed with en-US rules, and the
            // previous culture is restored in `finally`. For example, "8.5" reads as eight and a
            // half even when the user's culture uses a comma as its decimal separator.
            var cultureInfo = System.Windows.Forms.Application.CurrentCulture;

            try
            {
                System.Windows.Forms.Application.CurrentCulture = new CultureInfo("en-US", false);

                while (true)
                {
                    try
                    {
                        // The loop ends only when the reader returns null at the end of the
                        // stream.
                        var str = reader.ReadLine();
                        if (str == null)
                            break;

                        // Field order in each line: type, producer, paper width, paper height,
                        // horizontal gap, vertical gap, rows, columns, top margin, left margin,
                        // label width, label height.
                        var parts = str.Split(';');

                        var lType = parts[0];
                        var lProducer = parts[1];
                        var lPaperWidth = double.Parse(parts[2]);
                        var lPaperHeight = double.Parse(parts[3]);
                        var lHorizontalGap = double.Parse(parts[4]);
                        var lVerticalGap = double.Parse(parts[5]);
                        var lNumberOfRows = int.Parse(parts[6]);
                        var lNumberOfColumns = int.Parse(parts[7]);
                        var lTopMargin = double.Parse(parts[8]);
                        var lLeftMargin = double.Parse(parts[9]);
                        var lLabelWidth = double.Parse(parts[10]);
                        var lLabelHeight = double.Parse(parts[11]);

                        // The constructor takes its arguments in a different order than the line
                        // stores them: margins before the label size, and columns before rows.
                        labels.Add(new StiLabelInfo(lType, lProducer,
                            lPaperWidth, lPaperHeight,
                            lTopMargin, lLeftMargin,
                            lLabelWidth, lLabelHeight,
                            lHorizontalGap, lVerticalGap,
                            lNumberOfColumns, lNumberOfRows));
                    }
                    catch { }
                }
                stream.Close();
            }
            finally
            {
                System.Windows.Forms.Application.CurrentCulture = cultureInfo;
            }

            // Every catalogue entry is given the current unit, as
            // `comboBoxUnit_SelectedIndexChanged` does later.
            foreach (StiLabelInfo labelInfo in labels)
            {
                labelInfo.Unit = this.SelectedUnit;
            }

            foreach (StiLabelInfo labelInfo in this.labels)
            {
                labelInfo.Unit = this.SelectedUnit;
            }
        }

        /// <summary>
        /// Turns a value in inches into text in the selected unit by passing it through hundredths
        /// of an inch, then rounds it to two decimals. Example with centimeters: 1 becomes 100
        /// hundredths, which becomes 2.54 and is returned as "2.54". `ToString` uses the current
        /// culture, the same culture the `double.Parse` calls elsewhere read with.
        /// </summary>
        private string ConvertFromInch(double value)
        {
            if (!(this.SelectedUnit is StiInchesUnit))
            {
                value = this.inUnit.ConvertToHInches(value);
                value = this.SelectedUnit.ConvertFromHInches(value);
            }
            value = Math.Round(value, 2);

            return value.ToString();
        }

        /// <summary>
        /// The reverse of `ConvertFromInch`: selected unit to hundredths of an inch to inches,
        /// rounded to two decimals. Example with millimeters: 5 becomes about 0.197 inch and is
        /// returned as 0.2, so the preview can be off by up to half a hundredth of an inch.
        /// </summary>
        private double ConvertToInch(double value)
        {

            if (!(this.SelectedUnit is StiInchesUnit))
            {
                value = this.SelectedUnit.ConvertToHInches(value);
                value = this.inUnit.ConvertFromHInches(value);
            }
            value = Math.Round(value, 2);

            return value;
        }

        /// <summary>
        /// Re-expresses the text from `latestUnit` in `SelectedUnit`, rounded to two decimals.
        /// Example: with `latestUnit` in centimeters and millimeters selected, "2.54" becomes
        /// "25.4". Empty text is returned as it is, and text that cannot be parsed becomes "0".
        /// </summary>
        private string ConvertUnit(string str)
        {
            //no changes, while text property empty
            if (string.IsNullOrEmpty(str)) return str;

            try
            {
                double value = double.Parse(str);
                value = this.latestUnit.ConvertToHInches(value);
                double result = Math.Round(this.SelectedUnit.ConvertFromHInches(value), 2);

                return result.ToString();
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Enables or disables the label width, label height and both gaps, each with its unit
        /// caption.
        /// </summary>
        private void SetEnabledGroupLineLabelSize(bool isEnabled)
        {
            this.labelWidth.IsEnabled = isEnabled;
            this.textBoxWidth.IsEnabled = isEnabled;
            this.labelUnit0.IsEnabled = isEnabled;
            this.labelHeight.IsEnabled = isEnabled;
            this.textBoxHeight.IsEnabled = isEnabled;
            this.labelUnit1.IsEnabled = isEnabled;
            this.labelHorizontal.IsEnabled = isEnabled;
            this.textBoxHorizontal.IsEnabled = isEnabled;
            this.labelUnit2.IsEnabled = isEnabled;
            this.labelVertical.IsEnabled = isEnabled;
            this.textBoxVertical.IsEnabled = isEnabled;
            this.labelUnit3.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Enables or disables the column count, row count and fill direction.
        /// </summary>
        private void SetEnabledGroupLineNumbers(bool isEnabled)
        {
            this.labelNumberOfColumns.IsEnabled = isEnabled;
            this.numericNumberOfColumns.IsEnabled = isEnabled;
            this.labelNumberOfRows.IsEnabled = isEnabled;
            this.numericNumberOfRows.IsEnabled = isEnabled;
            this.labelDirection.IsEnabled = isEnabled;
            this.comboBoxDirection.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Enables or disables the paper combo, the page size and both margins.
        /// </summary>
        private void SetEnabledGroupLinePaper(bool isEnabled)
        {
            this.labelSize.IsEnabled = isEnabled;
            this.comboBoxPapers.IsEnabled = isEnabled;
            this.labelPageWidth.IsEnabled = isEnabled;
            this.textBoxPageWidth.IsEnabled = isEnabled;
            this.labelUnit6.IsEnabled = isEnabled;
            this.labelPageHeight.IsEnabled = isEnabled;
            this.textBoxPageHeight.IsEnabled = isEnabled;
            this.labelUnit7.IsEnabled = isEnabled;
            this.labelLeftMargin.IsEnabled = isEnabled;
            this.textBoxLeft.IsEnabled = isEnabled;
            this.labelUnit4.IsEnabled = isEnabled;
            this.labelTopMargin.IsEnabled = isEnabled;
            this.textBoxTop.IsEnabled = isEnabled;
            this.labelUnit5.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Keeps the two wizard pages in step with the selected index. Only the current tab is
        /// enabled, so the user moves between pages only with Back and Next. Index 0 is the
        /// data-source page and any other index is treated as the label page. The header text comes
        /// from the tab caption and the description from the Tag text set in `Localize`.
        /// </summary>
        public void UpdateWizardState()
        {
            if (this.Wizard.SelectedIndex == 0)
            {
                this.BackButton.IsEnabled = false;
                this.NextButton.IsEnabled = true;
                ((ControlsV2.VerticalTabItem)this.Wizard.Items[0]).IsEnabled = true;
                ((ControlsV2.VerticalTabItem)this.Wizard.Items[1]).IsEnabled = false;
                this.tbText.Text = this.tabDataSource.Text;
                this.tbDescription.Text = this.wpDataSource.Tag.ToString();
            }
            else
            {
                this.NextButton.IsEnabled = false;
                this.BackButton.IsEnabled = true;
                ((ControlsV2.VerticalTabItem)this.Wizard.Items[0]).IsEnabled = false;
                ((ControlsV2.VerticalTabItem)this.Wizard.Items[1]).IsEnabled = true;
                this.tbText.Text = this.tabLabel.Text;
                this.tbDescription.Text = this.wpLabel.Tag.ToString();
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Editing a size means the values no longer match a catalogue entry, so the type header
        /// switches to Custom and the preview is redrawn.
        /// </summary>
        private void textBoxHeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
            this.panelPreview.InvalidateVisual();
        }

        /// <summary>
        /// A change in row or column count also turns the type header to Custom and redraws the
        /// preview.
        /// </summary>
        private void NumericUpDown_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
            this.panelPreview.InvalidateVisual();
        }

        private void comboBoxDirection_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.panelPreview.InvalidateVisual();
        }

        /// <summary>
        /// Draws the page and a numbered rectangle for each label, scaled to the panel. All eight
        /// fields are read in the selected unit and converted to inches, so the picture does not
        /// depend on the unit. An empty or unparsable field stops the drawing silently, and any
        /// exception is shown through the exception provider.
        /// </summary>
        internal void panelPreview_Render(DrawingContext drawingContext)
        {
            var renderRect = new Rect(this.panelPreview.RenderSize);
            try
            {
                #region Checking that all textBoxes no 00 values
                // Any blank field means nothing is drawn at all.
                if (this.textBoxWidth.Text.Trim().Length == 0) return;
                if (this.textBoxHeight.Text.Trim().Length == 0) return;
                if (this.textBoxLeft.Text.Trim().Length == 0) return;
                if (this.textBoxTop.Text.Trim().Length == 0) return;
                if (this.textBoxHorizontal.Text.Trim().Length == 0) return;
                if (this.textBoxVertical.Text.Trim().Length == 0) return;
                if (this.textBoxPageWidth.Text.Trim().Length == 0) return;
                if (this.textBoxPageHeight.Text.Trim().Length == 0) return;
                #endregion

                double value;
                if (!double.TryParse(this.textBoxWidth.Text, out value)) return;
                var width = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxHeight.Text, out value)) return;
                var height = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxLeft.Text, out value)) return;
                var left = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxTop.Text, out value)) return;
                var top = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxHorizontal.Text, out value)) return;
                var horizontalGap = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxVertical.Text, out value)) return;
                var verticalGap = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxPageWidth.Text, out value)) return;
                var pageWidth = this.ConvertToInch(value);

                if (!double.TryParse(this.textBoxPageHeight.Text, out value)) return;
                var pageHeight = this.ConvertToInch(value);

                // Zero page size would make the scale infinite, and zero label height would give a
                // zero font size, so both cases stop the drawing here.
                var maxSize = Math.Max(pageWidth, pageHeight);
                if (maxSize == 0 || height == 0) return;

                // A 5 px margin is kept on each side of the panel.
                var renderWidth = renderRect.Width - 10;
                var renderHeight = renderRect.Height - 10;

                // The scale depends only on the panel width and the longer page side. Example: a
                // panel 210 px wide gives 200 px; an 8.5 × 11 inch page gives a scale of 200 / 11
                // ≈ 18.18 px per inch, a page about 154.5 px wide and `pageLeft` = (200 − 154.5) /
                // 2 + 5 ≈ 27.7.
                var scale = renderWidth / maxSize;

                var pageLeft = (renderWidth - pageWidth * scale) / 2 + 5;
                var pageTop = (renderHeight - pageHeight * scale) / 2 + 5;

                //подгонка прямоугольника
                var pageRect = new Rect(pageLeft, pageTop, pageWidth * scale, pageHeight * scale);
                // The size goes up by one and back down, so it stays the same; `Offset` then
                // shifts the page one pixel right and down.
                pageRect.Width++;
                pageRect.Height++;
                pageRect.Width--;
                pageRect.Height--;
                pageRect.Offset(1, 1);

                var borderPen = new Pen(Brushes.DimGray, 1);
                drawingContext.DrawRectangle(Brushes.White, borderPen, pageRect);

                // The label cursor starts at the margins; its positions are in inches and are
                // scaled when each rectangle is built.
                var cLeft = left;
                var cTop = top;

                var pGeometry = new RectangleGeometry(pageRect);
                // Clips to the page, so labels that reach past the paper edge are cut off instead
                // of drawn outside it.
                drawingContext.PushClip(pGeometry);

                var count = 1;

                // The number inside each label is a third of the scaled label height.
                var fontSize = height * scale / 3;

                #region Direction packing

                // Across then down: each row is filled left to right. With 2 rows and 3 columns,
                // the top row shows 1, 2, 3 and the second row 4, 5, 6.
                if (this.comboBoxDirection.SelectedIndex == 0)
                {
                    for (var row = 0; row < this.numericNumberOfRows.Value; row++)
                    {
                        // Each row starts again at the left margin.
                        cLeft = left;
                        for (var columns = 0; columns < this.numericNumberOfColumns.Value; columns++)
                        {
                            var cRect = new Rect(
                                cLeft * scale + pageLeft,
                                cTop * scale + pageTop,
                                width * scale,
                                height * scale);

                            var penBorderRect = new Pen(Brushes.Black, 1);

                            drawingContext.DrawRectangle(Brushes.WhiteSmoke, penBorderRect, cRect);

                            var text = new FormattedText(count.ToString(),
                                CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
                                new Typeface("Arial"), fontSize, Brushes.Black, StiScale.Factor);

                            drawingContext.DrawText(text, new Point(cRect.X, cRect.Y));

                            // Moves one label width plus the horizontal gap to the right.
                            cLeft += width + horizontalGap;
                            count++;
                        }

                        // After a full row, moves one label height plus the vertical gap down.
                        cTop += height + verticalGap;

                    }
                }

                #endregion

                else
                {
                    // Down then across: each column is filled top to bottom. With 2 rows and 3
                    // columns, the columns show 1–2, 3–4 and 5–6. `cLeft` still holds the left
                    // margin set above.
                    for (var column = 0; column < this.numericNumberOfColumns.Value; column++)
                    {
                        // Each column starts again at the top margin.
                        cTop = top;
                        for (var rows = 0; rows < this.numericNumberOfRows.Value; rows++)
                        {
                            var cRect = new Rect(
                                cLeft * scale + pageLeft,
                                cTop * scale + pageTop,
                                width * scale,
                                height * scale);

                            var penBorderRect = new Pen(Brushes.Black, 1);

                            drawingContext.DrawRectangle(Brushes.WhiteSmoke, penBorderRect, cRect);

                            var text = new FormattedText(count.ToString(),
                                CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
                                new Typeface("Arial"), fontSize, Brushes.Black, StiScale.Factor);

                            drawingContext.DrawText(text, new Point(cRect.X, cRect.Y));

                            cTop += height + verticalGap;
                            count++;
                        }

                        // After a full column, moves one label width plus the horizontal gap to
                        // the right.
                        cLeft += width + horizontalGap;
                    }
                }
            }
            catch (Exception e)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(e, null, false);
            }
        }

        /// <summary>
        /// Switches every size field to the new unit. The unit captions are updated first, then
        /// each text box is converted from `latestUnit`, and only then is `latestUnit` moved on.
        /// Updating it earlier would leave the values unconverted.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.labelUnit0.Text = this.labelUnit1.Text = this.labelUnit2.Text = this.labelUnit3.Text =
                this.labelUnit4.Text = this.labelUnit5.Text = this.labelUnit6.Text = this.labelUnit7.Text = this.SelectedUnit.ShortName;
            this.textBoxWidth.Text = this.ConvertUnit(this.textBoxWidth.Text);
            this.textBoxHeight.Text = this.ConvertUnit(this.textBoxHeight.Text);
            this.textBoxLeft.Text = this.ConvertUnit(this.textBoxLeft.Text);
            this.textBoxTop.Text = this.ConvertUnit(this.textBoxTop.Text);
            this.textBoxHorizontal.Text = this.ConvertUnit(this.textBoxHorizontal.Text);
            this.textBoxVertical.Text = this.ConvertUnit(this.textBoxVertical.Text);
            this.textBoxPageWidth.Text = this.ConvertUnit(this.textBoxPageWidth.Text);
            this.textBoxPageHeight.Text = this.ConvertUnit(this.textBoxPageHeight.Text);
            this.latestUnit = this.SelectedUnit;

            // Catalogue entries and paper items are given the new unit, and the paper combo is
            // redrawn so the selected item shows it.
            foreach (StiLabelInfo labelInfo in this.labels)
            {
                labelInfo.Unit = this.SelectedUnit;
            }

            foreach (StiPaperLabelInfo pi in this.comboBoxPapers.Items)
            {
                pi.Unit = this.SelectedUnit;
            }
            if (this.comboBoxPapers.SelectedItem != null)
                this.comboBoxPapers.InvalidateVisual();
        }

        /// <summary>
        /// Any paper change turns the type header to Custom. A paper with a real size fills the
        /// page width and height; its values go through `ConvertFromInch`, so they are taken to be
        /// in inches.
        /// </summary>
        private void comboBoxPapers_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
            StiPaperLabelInfo pe = this.comboBoxPapers.SelectedItem as StiPaperLabelInfo;
            // The zero-sized Custom entry leaves the page fields as they are.
            if (pe != null && pe.Width != 0 && pe.Height != 0)
            {
                this.textBoxPageWidth.Text = this.ConvertFromInch(pe.Width);
                this.textBoxPageHeight.Text = this.ConvertFromInch(pe.Height);
            }
            this.panelPreview.InvalidateVisual();
        }

        /// <summary>
        /// Builds the report from the text boxes. If any of the eight fields does not parse, it
        /// returns without a message and the window stays open.
        /// </summary>
        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            double parsed;
            if (!double.TryParse(this.textBoxWidth.Text, out parsed) || !double.TryParse(this.textBoxHeight.Text, out parsed) ||
                !double.TryParse(this.textBoxLeft.Text, out parsed) || !double.TryParse(this.textBoxTop.Text, out parsed) ||
                !double.TryParse(this.textBoxHorizontal.Text, out parsed) || !double.TryParse(this.textBoxVertical.Text, out parsed) ||
                !double.TryParse(this.textBoxPageWidth.Text, out parsed) || !double.TryParse(this.textBoxPageHeight.Text, out parsed)) return;

            // The report unit is set to the selected unit, so the text-box values are used below
            // as they are, without conversion.
            this.createdReport = new StiReport();

            if (this.SelectedUnit is StiCentimetersUnit) this.createdReport.ReportUnit = StiReportUnitType.Centimeters;
            if (this.SelectedUnit is StiMillimetersUnit) this.createdReport.ReportUnit = StiReportUnitType.Millimeters;
            if (this.SelectedUnit is StiInchesUnit) this.createdReport.ReportUnit = StiReportUnitType.Inches;
            if (this.SelectedUnit is StiHundredthsOfInchUnit) this.createdReport.ReportUnit = StiReportUnitType.HundredthsOfInch;

            // The dictionary is cloned and bound to the new report, and the source report's data
            // store is registered, so the chosen data source resolves in the new report.
            this.createdReport.Dictionary = report.Dictionary.Clone() as StiDictionary;
            this.createdReport.Dictionary.Report = this.createdReport;
            this.createdReport.RegData(this.report.DataStore);
            // The wizard start event fires before any page content is built, and the finish event
            // fires after it.
            StiOptions.Engine.GlobalEvents.InvokeWizardStart(this.createdReport, EventArgs.Empty);

            // Vertical pitch of one label row: label height plus vertical gap.
            var labelHeight = double.Parse(this.textBoxHeight.Text) + double.Parse(this.textBoxVertical.Text);
            #region Form page
            var page = this.createdReport.GetCurrentPage();

            var pageWidth = double.Parse(this.textBoxPageWidth.Text);
            var pageHeight = double.Parse(this.textBoxPageHeight.Text);
            // A page wider than it is tall is marked landscape.
            if (pageWidth > pageHeight) page.Orientation = StiPageOrientation.Landscape;
            page.PageWidth = pageWidth;
            page.PageHeight = pageHeight;

            var marginLeft = double.Parse(this.textBoxLeft.Text);
            // The right margin uses the left margin value.
            var marginRight = double.Parse(this.textBoxLeft.Text);
            var marginTop = double.Parse(this.textBoxTop.Text);
            // The bottom margin leaves room for exactly the configured rows. Example in
            // centimeters: page 29.7, top 1.5, 7 rows with pitch 3.8 (26.6) gives 29.7 − 1.5 −
            // 26.6 − 0.297 = 1.303. That leaves 26.897, enough for 7 rows but not for an 8th.
            var marginBottom = page.PageHeight
                - marginTop
                - labelHeight * (double)this.numericNumberOfRows.Value
                - page.PageHeight * .01;

            page.Margins = new StiMargins(marginLeft, marginRight, marginTop, marginBottom);
            #endregion

            #region Form data band
            var dataBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
            dataBand.Name = "LabelsDataBand";
            // Binding priority is data source, then business object. With neither selected, the
            // band prints a fixed count of empty labels.
            if (this.pnAvailableDataSources.SelectedDataSource != null)
            {
                dataBand.DataSourceName = this.pnAvailableDataSources.SelectedDataSource.Name;
            }
            else if (this.pnAvailableDataSources.SelectedBusinessObject != null)
            {
                dataBand.BusinessObjectGuid = this.pnAvailableDataSources.SelectedBusinessObject.Guid;
            }
            else
            {
                // Fills exactly one sheet; for example, 3 columns × 10 rows gives 30 labels.
                dataBand.CountData = this.numericNumberOfColumns.Value * this.numericNumberOfRows.Value;
            }
            // One data band row is one label: its height is the label height and its columns match
            // the label width, gap, count and fill direction.
            dataBand.Height = double.Parse(this.textBoxHeight.Text);
            dataBand.ColumnWidth = double.Parse(this.textBoxWidth.Text);
            dataBand.ColumnGaps = double.Parse(this.textBoxHorizontal.Text);
            dataBand.Columns = this.numericNumberOfColumns.Value;
            dataBand.ColumnDirection =
                this.comboBoxDirection.SelectedIndex == 0 ? StiColumnDirection.AcrossThenDown : StiColumnDirection.DownThenAcross;

            page.Components.Add(dataBand);
            #endregion

            #region Form child band
            // The child band's height is the vertical gap, which the row pitch above also
            // includes; it is added only when the gap is nonzero.
            var сhildBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ChildBand) as StiChildBand;
            сhildBand.Name = "LabelsChildBand";
            сhildBand.Height = double.Parse(this.textBoxVertical.Text);
            if (сhildBand.Height != 0) page.Components.Add(сhildBand);
            #endregion

            #region Form panel
            // A panel with a border on all four sides, sized as one label, becomes the area for
            // the label's content.
            var panel = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.Panel) as StiPanel;
            panel.Name = "Label_Area";
            panel.Border.Side = StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right | StiBorderSides.Bottom;
            panel.Width = double.Parse(this.textBoxWidth.Text);
            panel.Height = double.Parse(this.textBoxHeight.Text);
            #endregion

            dataBand.Components.Add(panel);
            StiOptions.Engine.GlobalEvents.InvokeWizardFinish(this.createdReport, EventArgs.Empty);
            this.createdReport.IsModified = true;
            // Replaces the report in the designer; the new report is marked modified first.
            this.designerControl.Report = this.createdReport;
            // Setting `DialogResult` closes the window when it was opened as a dialog.
            this.DialogResult = true;
        }

        private void Wizard_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdateWizardState();
        }

        /// <summary>
        /// Back does nothing on the first page.
        /// </summary>
        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.Wizard.SelectedIndex > 0)
                this.Wizard.SelectedIndex--;
        }

        /// <summary>
        /// Next does nothing on the last page.
        /// </summary>
        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            if (this.Wizard.SelectedIndex != this.Wizard.Items.Count - 1)
                this.Wizard.SelectedIndex++;
        }

        /// <summary>
        /// Applies a catalogue entry when a leaf node is double-clicked. Nodes without a `Tag` are
        /// ignored, but the drop-down is always closed. The expanded state of the tree is saved on
        /// every double-click.
        /// </summary>
        private void treeViewTypesMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.NodesMemory.SaveExpNodes(this.treeViewTypes);
            if (this.treeViewTypes.SelectedItem != null && ((ControlsV2.StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag != null)
            {
                this.FinishButton.IsEnabled = true;
                this.SelectedLabel = ((StiLabelInfo)((ControlsV2.StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag);
                var index = 0;
                // The paper combo falls back to index 0, then the last paper whose width and
                // height exactly equal the label's paper size is selected.
                this.comboBoxPapers.SelectedIndex = 0;
                foreach (StiPaperLabelInfo pi in this.comboBoxPapers.Items)
                {
                    if (pi.Width == this.SelectedLabel.PaperWidth && pi.Height == this.SelectedLabel.PaperHeight)
                        this.comboBoxPapers.SelectedIndex = index;
                    index++;
                }
                // From now on the preview and all geometry inputs are usable.
                this.groupBoxPreview.IsEnabled = true;
                this.SetEnabledGroupLineLabelSize(true);
                this.SetEnabledGroupLineNumbers(true);
                this.SetEnabledGroupLinePaper(true);
                this.FinishButton.IsEnabled = true;
                // Set after the fields and papers have been updated, so the entry's name replaces
                // any Custom header written by their change handlers.
                this.treeViewBoxLabelType.Header = selectedLabel.ToString();
                this.panelPreview.InvalidateVisual();
            }
            this.treeViewBoxLabelType.IsChecked = false;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Unsubscribes itself, so the initial wizard state is applied only on the first load.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;

            this.UpdateWizardState();
        }

        /// <summary>
        /// Escape closes the window without creating a report.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Settings are loaded before the unit index is written, so other stored values are
            // saved back unchanged; the constructor reads this value on the next open.
            StiSettings.Load();

            StiSettings.Set("Wizard", "Unit", this.comboBoxUnit.SelectedIndex, false);

            StiSettings.Save();
        }
        #endregion
    }
}
