using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using StiPanel = Stimulsoft.Report.Components.StiPanel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// The label report wizard: the data source that gives one label a row, then the label's
    /// size, the gaps between labels, how many stand across and down a sheet and the sheet's size
    /// and margins. Finish makes a report whose data band prints one label a row in columns.
    /// </summary>
    [ToolboxItem(false)]
    public class StiLabelReportWizardForm : StiReportWizardForm
    {
        #region Fields
        private StiWizard wizard;
        private StiWizardPage wpDataSource;
        private StiWizardPage wpLabel;
        internal ListBox lbDataSources;
        internal ComboBox cbUnit;
        internal ComboBox cbPapers;
        internal ComboBox cbDirection;
        internal TextBox tbLabelWidth;
        internal TextBox tbLabelHeight;
        internal TextBox tbHorizontalGap;
        internal TextBox tbVerticalGap;
        internal TextBox tbPageWidth;
        internal TextBox tbPageHeight;
        internal TextBox tbLeftMargin;
        internal TextBox tbTopMargin;
        internal NumericUpDown nuColumns;
        internal NumericUpDown nuRows;
        private StiUnit latestUnit;

        private static readonly StiUnit[] units =
        {
            new StiCentimetersUnit(), new StiMillimetersUnit(), new StiInchesUnit(), new StiHundredthsOfInchUnit()
        };

        /// <summary>
        /// Sheets offered for the labels, with their sizes in centimetres.
        /// </summary>
        private static readonly (string Name, double Width, double Height)[] papers =
        {
            ("A4", 21, 29.7), ("A5", 14.8, 21), ("Letter", 21.59, 27.94), ("B5", 18.2, 25.7),
            ("Mini", 10.795, 12.7), ("Vertical Half Sheet", 10.795, 25.4), ("Hagaki", 10, 14.8), ("B4 JIS", 25.7, 36.4)
        };
        #endregion

        #region Properties
        /// <summary>
        /// The unit of the sizes: centimetres, millimetres, inches or hundredths of inch.
        /// </summary>
        private StiUnit SelectedUnit => units[Math.Max(0, this.cbUnit.SelectedIndex)];
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("Wizards", "title");
            this.wizard.BackText = StiLocalization.Get("Wizards", "ButtonBack");
            this.wizard.CancelText = StiLocalization.Get("Wizards", "ButtonCancel");
            this.wizard.FinishText = StiLocalization.Get("Wizards", "ButtonFinish");
            this.wizard.NextText = StiLocalization.Get("Wizards", "ButtonNext");

            this.wpDataSource.Text = StiLocalization.Get("Wizards", "DataSource");
            this.wpDataSource.Description = StiLocalization.Get("Wizards", "infoDataSource");
            this.wpLabel.Text = StiLocalization.Get("Wizards", "LabelSettings");
            this.wpLabel.Description = StiLocalization.Get("Wizards", "infoLabelSettings");
        }

        private void BuildDataSources()
        {
            this.lbDataSources.Items.Clear();
            if (this.Report == null) return;

            foreach (StiDataSource dataSource in this.Report.Dictionary.DataSources)
                this.lbDataSources.Items.Add(dataSource);

            if (this.lbDataSources.Items.Count > 0)
                this.lbDataSources.SelectedIndex = 0;
        }

        private static double Parse(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value) ? value : 0;
        }

        private static string Format(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Shows a size given in centimetres in the chosen unit.
        /// </summary>
        private string FromCentimetres(double value)
        {
            return Format(this.SelectedUnit.ConvertFromHInches(units[0].ConvertToHInches(value)));
        }

        private TextBox[] SizeBoxes => new[]
        {
            this.tbLabelWidth, this.tbLabelHeight, this.tbHorizontalGap, this.tbVerticalGap,
            this.tbPageWidth, this.tbPageHeight, this.tbLeftMargin, this.tbTopMargin
        };

        /// <summary>
        /// Builds the label report from the chosen data source and sizes (in the chosen unit, which
        /// becomes the report's unit).
        /// </summary>
        private void CreateLabelReport()
        {
            this.CreatedReport = StiReport.GetReport();

            var unit = this.SelectedUnit;
            if (unit is StiCentimetersUnit) this.CreatedReport.ReportUnit = StiReportUnitType.Centimeters;
            else if (unit is StiMillimetersUnit) this.CreatedReport.ReportUnit = StiReportUnitType.Millimeters;
            else if (unit is StiInchesUnit) this.CreatedReport.ReportUnit = StiReportUnitType.Inches;
            else this.CreatedReport.ReportUnit = StiReportUnitType.HundredthsOfInch;

            // The new report takes a copy of the dictionary and the same registered data, so the
            // chosen data source is found in it.
            if (this.Report != null)
            {
                this.CreatedReport.Dictionary = this.Report.Dictionary.Clone() as StiDictionary;
                this.CreatedReport.Dictionary.Report = this.CreatedReport;
                this.CreatedReport.RegData(this.Report.DataStore);
            }
            StiOptions.Engine.GlobalEvents.InvokeWizardStart(this.CreatedReport, EventArgs.Empty);

            var labelWidth = Parse(this.tbLabelWidth.Text);
            var labelHeight = Parse(this.tbLabelHeight.Text);
            var verticalGap = Parse(this.tbVerticalGap.Text);
            var rows = (int)this.nuRows.Value;
            var columns = (int)this.nuColumns.Value;

            var page = this.CreatedReport.GetCurrentPage();
            var pageWidth = Parse(this.tbPageWidth.Text);
            var pageHeight = Parse(this.tbPageHeight.Text);
            // Only a sheet wider than tall turns the page.
            if (pageWidth > pageHeight) page.Orientation = StiPageOrientation.Landscape;
            page.PageWidth = pageWidth;
            page.PageHeight = pageHeight;

            var leftMargin = Parse(this.tbLeftMargin.Text);
            var topMargin = Parse(this.tbTopMargin.Text);
            // The bottom margin leaves room for the rows of labels with their gaps, less 1% of the
            // sheet, so the band goes on to the next sheet after the last row.
            var bottomMargin = pageHeight - topMargin - (labelHeight + verticalGap) * rows - pageHeight * 0.01;
            page.Margins = new StiMargins(leftMargin, leftMargin, topMargin, bottomMargin);

            var dataBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
            dataBand.Name = "LabelsDataBand";
            if (this.lbDataSources.SelectedItem is StiDataSource dataSource)
                dataBand.DataSourceName = dataSource.Name;
            else
                // Without data the band prints as many labels as fill one sheet.
                dataBand.CountData = columns * rows;

            // A row of the band is a label; its columns are the labels across the sheet.
            dataBand.Height = labelHeight;
            dataBand.ColumnWidth = labelWidth;
            dataBand.ColumnGaps = Parse(this.tbHorizontalGap.Text);
            dataBand.Columns = columns;
            dataBand.ColumnDirection = this.cbDirection.SelectedIndex == 0 ? StiColumnDirection.AcrossThenDown : StiColumnDirection.DownThenAcross;
            page.Components.Add(dataBand);

            // The child band holds the gap under each row of labels; without a gap there is none.
            var childBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ChildBand) as StiChildBand;
            childBand.Name = "LabelsChildBand";
            childBand.Height = verticalGap;
            if (childBand.Height != 0) page.Components.Add(childBand);

            // The bordered panel marks the label, inside which the user places its content.
            var panel = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.Panel) as StiPanel;
            panel.Name = "Label_Area";
            panel.Border.Side = StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right | StiBorderSides.Bottom;
            panel.Width = labelWidth;
            panel.Height = labelHeight;
            dataBand.Components.Add(panel);

            StiOptions.Engine.GlobalEvents.InvokeWizardFinish(this.CreatedReport, EventArgs.Empty);
            // Marked modified so the new report counts as unsaved.
            this.CreatedReport.IsModified = true;
        }
        #endregion

        #region Handlers
        private void Wizard_FinishClick(object sender, EventArgs e)
        {
            CreateLabelReport();
        }

        private void Wizard_CanFinish(object sender, StiCanFinishEventArgs e)
        {
            // The label needs a size; the sheet must hold it.
            e.CanFinish = this.wizard.SelectedIndex == 1 &&
                Parse(this.tbLabelWidth.Text) > 0 && Parse(this.tbLabelHeight.Text) > 0 &&
                Parse(this.tbPageWidth.Text) > 0 && Parse(this.tbPageHeight.Text) > 0;
        }

        private void Size_TextChanged(object sender, EventArgs e)
        {
            this.wizard.UpdateWizardState();
        }

        private void CbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sizes typed in the former unit are shown in the new one.
            if (this.latestUnit != null)
            {
                foreach (var box in SizeBoxes)
                {
                    if (box.Text.Length > 0)
                        box.Text = Format(this.SelectedUnit.ConvertFromHInches(this.latestUnit.ConvertToHInches(Parse(box.Text))));
                }
            }
            this.latestUnit = this.SelectedUnit;
        }

        private void CbPapers_SelectedIndexChanged(object sender, EventArgs e)
        {
            var index = this.cbPapers.SelectedIndex;
            if (index < 0 || index >= papers.Length * 2) return;

            // Each sheet stands twice: portrait, then landscape.
            var paper = papers[index / 2];
            var landscape = index % 2 == 1;
            this.tbPageWidth.Text = FromCentimetres(landscape ? paper.Height : paper.Width);
            this.tbPageHeight.Text = FromCentimetres(landscape ? paper.Width : paper.Height);
        }

        private void Form_Closed(object sender, EventArgs e)
        {
            // The chosen unit is kept for the next time.
            StiSettings.Load();
            StiSettings.Set("Wizard", "LabelUnit", this.cbUnit.SelectedIndex);
            StiSettings.Save();
        }
        #endregion

        #region Layout
        private Label AddLabel(Control parent, string text, int x, int y)
        {
            var label = new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
            parent.Controls.Add(label);
            return label;
        }

        private TextBox AddSizeBox(Control parent, string text, int x, int y)
        {
            AddLabel(parent, text, x, y);
            var box = new TextBox { Location = new Point(x + 130, y), Width = 70 };
            box.TextChanged += Size_TextChanged;
            parent.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.wizard = new StiWizard();
            this.wpDataSource = new StiWizardPage();
            this.wpLabel = new StiWizardPage();
            this.lbDataSources = new ListBox();
            this.SuspendLayout();

            this.lbDataSources.Dock = DockStyle.Fill;
            this.lbDataSources.DisplayMember = "Name";
            this.wpDataSource.Controls.Add(this.lbDataSources);

            var settings = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            AddLabel(settings, StiLocalization.Get("PropertyMain", "Unit"), 8, 8);
            this.cbUnit = new ComboBox { Location = new Point(138, 8), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var unit in units)
                this.cbUnit.Items.Add(unit.ShortName);
            settings.Controls.Add(this.cbUnit);

            this.tbLabelWidth = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "LabelWidth"), 8, 40);
            this.tbLabelHeight = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "LabelHeight"), 220, 40);
            this.tbHorizontalGap = AddSizeBox(settings, StiLocalization.Get("Wizards", "HorizontalGap"), 8, 70);
            this.tbVerticalGap = AddSizeBox(settings, StiLocalization.Get("Wizards", "VerticalGap"), 220, 70);

            AddLabel(settings, StiLocalization.Get("Wizards", "NumberOfColumns"), 8, 100);
            this.nuColumns = new NumericUpDown { Location = new Point(138, 100), Width = 70, Minimum = 1, Maximum = 100, Value = 1 };
            settings.Controls.Add(this.nuColumns);
            AddLabel(settings, StiLocalization.Get("Wizards", "NumberOfRows"), 220, 100);
            this.nuRows = new NumericUpDown { Location = new Point(350, 100), Width = 70, Minimum = 1, Maximum = 100, Value = 1 };
            settings.Controls.Add(this.nuRows);

            AddLabel(settings, StiLocalization.Get("PropertyMain", "Direction"), 8, 130);
            this.cbDirection = new ComboBox { Location = new Point(138, 130), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionDownThenAcross"));
            this.cbDirection.SelectedIndex = 0;
            settings.Controls.Add(this.cbDirection);

            AddLabel(settings, StiLocalization.Get("PropertyMain", "Size"), 8, 170);
            this.cbPapers = new ComboBox { Location = new Point(138, 170), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var paper in papers)
            {
                this.cbPapers.Items.Add($"{paper.Name} ({StiLocalization.Get("PropertyEnum", "StiPageOrientationPortrait")})");
                this.cbPapers.Items.Add($"{paper.Name} ({StiLocalization.Get("PropertyEnum", "StiPageOrientationLandscape")})");
            }
            settings.Controls.Add(this.cbPapers);

            this.tbPageWidth = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "PageWidth"), 8, 200);
            this.tbPageHeight = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "PageHeight"), 220, 200);
            this.tbLeftMargin = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "MarginLeft"), 8, 230);
            this.tbTopMargin = AddSizeBox(settings, StiLocalization.Get("PropertyMain", "MarginTop"), 220, 230);
            this.wpLabel.Controls.Add(settings);

            this.wizard.Dock = DockStyle.Fill;
            this.wizard.HelpButtonVisible = false;
            this.wizard.Controls.Add(this.wpDataSource);
            this.wizard.Controls.Add(this.wpLabel);
            this.wizard.FinishClick += Wizard_FinishClick;
            this.wizard.CanFinish += Wizard_CanFinish;

            this.ClientSize = new Size(744, 430);
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Closed += Form_Closed;
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Esc closes the wizard without a report.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }
            base.OnKeyDown(e);
        }

        public StiLabelReportWizardForm(StiReport report)
        {
            this.Report = report;
            InitializeComponent();
            if (!DesignMode) Localize();

            BuildDataSources();

            StiSettings.Load();
            // Without a kept choice the unit is centimetres in metric regions, inches elsewhere.
            this.cbUnit.SelectedIndexChanged += CbUnit_SelectedIndexChanged;
            this.cbUnit.SelectedIndex = StiSettings.GetInt("Wizard", "LabelUnit", RegionInfo.CurrentRegion.IsMetric ? 0 : 2);

            // A sheet of A4 with no margins and gaps to start from.
            this.cbPapers.SelectedIndexChanged += CbPapers_SelectedIndexChanged;
            this.cbPapers.SelectedIndex = 0;
            foreach (var box in new[] { this.tbHorizontalGap, this.tbVerticalGap, this.tbLeftMargin, this.tbTopMargin })
                box.Text = "0";
        }
    }
}
