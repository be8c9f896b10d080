/*
 * Runs a two-step WPF wizard that builds a label report: the first step picks a data source and
 * the second sets label size, gaps, margins, grid and paper. A working report holds a dictionary
 * copied from the base report, and the label catalog comes from wizard options plus an embedded
 * semicolon-separated resource. Label sizes are stored in inches, while the text boxes show the
 * unit picked in the unit combo, with latestUnit recording which unit the box text is in. The
 * preview panel calls back into panelPreview_Render to draw the sheet. Finish builds a new report
 * from the box values and closes the dialog with DialogResult true, and the caller reads
 * CreatedReport.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.Units;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    #region StiLabelReportWizardWindow
	public partial class StiLabelReportWizardWindow : StiWindow
	{

        #region Fields
        /// <summary>
        /// Data-source picker shown on the first wizard step; its selection decides what the data
        /// band is bound to when Finish runs.
        /// </summary>
        private StiDataSourcePanel pnAvailableDataSources;
		private StiDataSourcesCollection availableDataSources = null;
        private StiBusinessObjectsCollection availableBusinessObjects = null;


		/// <summary>
		/// One instance per unit, handed out by SelectedUnit and checked by type in the conversions
		/// and in FinishButtonClick.
		/// </summary>
		private StiCentimetersUnit cmUnit = new StiCentimetersUnit();
		private StiMillimetersUnit mmUnit = new StiMillimetersUnit();
		private StiInchesUnit inUnit = new StiInchesUnit();
		private StiHundredthsOfInchUnit hiUnit = new StiHundredthsOfInchUnit();
		/// <summary>
		/// Unit the dimension text boxes are currently written in, so ConvertUnit knows what to
		/// convert from when the unit combo changes.
		/// </summary>
		private StiUnit latestUnit;

		/// <summary>
		/// Catalog of StiLabelInfo entries that feeds the label-type tree and gets its Unit reset
		/// whenever the unit changes.
		/// </summary>
		private ArrayList labels = new ArrayList();
		private readonly StiTreeView treeViewTypes;

		private StiReport report;
		/// <summary>
		/// Wizard step: 0 is the data-source page, and any other value shows the label-settings
		/// page.
		/// </summary>
		private int SelectedIndex;
	    private StiReport createdReport;
        private StiLabelInfo selectedLabel;

        /// <summary>
        /// Keeps track of which label-tree nodes are expanded, so the tree can be refilled with the
        /// same nodes open.
        /// </summary>
        private Stimulsoft.Report.WpfDesign.StiWpfNodesMemory NodesMemory = new Stimulsoft.Report.WpfDesign.StiWpfNodesMemory();
        #endregion

		public StiLabelReportWizardWindow(StiReport baseReport, object designer)
		{           
            InitializeComponent();
            // In the designer surface only the XAML is built, so no report, catalog or settings
            // are touched.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiWizardAppIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Designer.CreatingReportsLabelReportWizard;

            this.pnAvailableDataSources = new StiDataSourcePanel(this, designer) { Margin = new Thickness(0, 2, 0, 2) };
            this.wpDataSource.Children.Add(this.pnAvailableDataSources);

			// The wizard works on its own new report whose dictionary is taken from baseReport;
			// Finish later clones this dictionary into the created report.
			this.report = StiReport.CreateNewReport();
			StiWizardHelper.InitDictionary(this.report, baseReport);

			this.availableDataSources = this.report.DataSources;
            this.availableBusinessObjects = this.report.Dictionary.BusinessObjects;
            this.pnAvailableDataSources.Report = this.report;

			this.Localize();
            this.BuildDataSources();

			// Labels and papers must be loaded before the tree is filled from the labels list.
			this.BuildLabels();
			this.BuildPapers();

            this.treeViewTypes = StiTreeViewBoxLabelTypeHelper.TreeNodesFill(labels, this.NodesMemory);
            this.treeViewBoxLabelType.DropDownContent = treeViewTypes;

		    this.treeViewTypes.BorderThickness = new Thickness(0);
			this.treeViewTypes.Height = 300;
			this.treeViewTypes.Tag = this.treeViewBoxLabelType;
			this.treeViewTypes.MouseDoubleClick += new MouseButtonEventHandler(this.treeViewTypesMouseDoubleClick);

            this.panelPreview.LabelReportWizardWindow = this;
			// Finish stays disabled and the editing rows stay off until a label type is chosen,
			// which SelectLabelInfo enables.
			this.FinishButton.IsEnabled = false;
			this.NextButton.Focus();

			this.SetEnabledGroupLineLabelSize(false);
			this.SetEnabledGroupLineNumbers(false);
			this.SetEnabledGroupLinePaper(false);

			// Takes the first child of the first tree node; if it carries a StiLabelInfo in Tag,
			// that label is preselected so the form opens filled in.
			StiTreeViewItem treeItemCustom = ((StiTreeViewItem) this.treeViewTypes.Items[0]).Items[0] as StiTreeViewItem;

			if ((treeItemCustom != null) && (treeItemCustom.Tag != null))
			{
				this.FinishButton.IsEnabled = true;
				this.SelectLabelInfo((StiLabelInfo)treeItemCustom.Tag);
			}

			StiSettings.Load();
			// Restores the unit saved in OnWindowClosed. The default is index 0 (centimeters) in
			// metric regions and 2 (inches) otherwise, matching the item order added in Localize.
			this.comboBoxUnit.SelectedIndex = StiSettings.GetInt("Wizard", "Unit", System.Globalization.RegionInfo.CurrentRegion.IsMetric ? 0 : 2, false);
        }

		#region Properties
		/// <summary>
		/// Report built by FinishButtonClick; it stays null if the wizard is closed without
		/// finishing.
		/// </summary>
		public StiReport CreatedReport
		{
			get
			{
				return this.createdReport;
			}
		}

		/// <summary>
		/// Gets or sets value characterize selected label information.
		/// </summary>
		private StiLabelInfo SelectedLabel
		{
            // Fills every dimension box from the label's inch values converted to the current unit
            // and sets the grid counts. latestUnit is then set, because the box text is now in
            // SelectedUnit.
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
            get
            {
                return this.selectedLabel;
            }
        }
		#endregion

		#region Methods
		/// <summary>
		/// Removes the "&amp;" access-key markers from button captions and the trailing ":" from
		/// field captions.
		/// </summary>
		public void Localize()
		{
			this.Title = StiLocalization.Get("Wizards", "title");
			this.BackButton.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", string.Empty);
			this.NextButton.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			this.FinishButton.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);
			this.headerDataSource.Title = StiLocalization.Get("Wizards", "DataSource");
			this.headerDataSource.Description = StiLocalization.Get("Wizards", "infoDataSource");
			this.headerLabel.Title = StiLocalization.Get("Wizards", "LabelSettings");
		    this.headerLabel.Description = StiLocalization.Get("Wizards", "infoLabelSettings");

		    // Item order must match the index mapping in SelectedUnit and FinishButtonClick: 0 cm,
		    // 1 mm, 2 inches, 3 hundredths of an inch.
		    this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters"));
		    this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters"));
		    this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches"));
		    this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch"));
		    this.comboBoxUnit.SelectedIndex = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? 0 : 2;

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
			// Index 0 means across-then-down and 1 down-then-across; the preview and Finish both
			// rely on this order.
			this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown"));
			this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionDownThenAcross"));
			this.comboBoxDirection.Text = StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown");

		    this.groupBoxPreview.Header = StiLocalization.Get("Wizards", "Preview");
		}

		private void BuildDataSources()
		{
            this.pnAvailableDataSources.Build();
        }

		/// <summary>
		/// Fills the paper combo with the option-defined sizes first (cloned), then a Custom entry
		/// with zero size, then the built-in sizes. Index 0 therefore selects the first option
		/// paper, or Custom when there are none.
		/// </summary>
		private void BuildPapers()
		{
			this.comboBoxPapers.Items.Clear();

			foreach (StiPaperLabelInfo papers in StiOptions.Designer.Wizards.LabelPageSizes)
			{
				this.comboBoxPapers.Items.Add(papers.Clone());
			}

			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo(StiLocalization.Get("Wizards", "Custom"), StiPageOrientation.Portrait, 0.0, 0.0));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A4", StiPageOrientation.Portrait, 21.0, 29.7));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A4", StiPageOrientation.Landscape, 29.7, 21.0));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A5", StiPageOrientation.Portrait, 14.8, 21.0));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("A5", StiPageOrientation.Landscape, 21.0, 14.8));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Letter", StiPageOrientation.Portrait, 21.59, 27.94));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Letter", StiPageOrientation.Landscape, 27.94, 21.59));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B5", StiPageOrientation.Portrait, 18.2, 25.7));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B5", StiPageOrientation.Landscape, 25.7, 18.2));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Mini", StiPageOrientation.Portrait, 10.795, 12.7));

			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Vertical Half Sheet", StiPageOrientation.Portrait, 10.795, 25.4));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Vertical Half Sheet", StiPageOrientation.Landscape, 25.4, 10.795));

			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Hagaki", StiPageOrientation.Portrait, 10.0, 14.8));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("Hagaki", StiPageOrientation.Landscape, 14.8, 10.0));
			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo("B4 JIS", StiPageOrientation.Portrait, 25.7, 36.4));

            // Every paper gets the current unit, and comboBoxUnit_SelectedIndexChanged refreshes
            // it whenever the unit changes.
            foreach (StiPaperLabelInfo paper in this.comboBoxPapers.Items)
            {
                paper.Unit = this.SelectedUnit;
            }

            this.comboBoxPapers.SelectedIndex = 0;
		}

		/// <summary>
		/// Builds the label catalog: cloned option labels first, then one entry per line of the
		/// embedded Labels.data resource, whose first line is skipped.
		/// </summary>
		private void BuildLabels()
		{
			Stream stream = typeof(StiReport).Assembly.GetManifestResourceStream("Stimulsoft.Report.Labels.Labels.data");
			StreamReader sr = new StreamReader(stream);
			sr.ReadLine();
            this.labels.Clear();

            foreach (StiLabelInfo labelInfo in StiOptions.Designer.Wizards.Labels)
            {
                this.labels.Add(labelInfo.Clone());
            }

		    // Numbers in the resource are parsed under en-US and the user's culture is restored in
		    // finally, so decimal separators parse the same on any locale.
		    CultureInfo currentCulture = System.Windows.Forms.Application.CurrentCulture;
		    try
		    {
                System.Windows.Forms.Application.CurrentCulture = new CultureInfo("en-US", false);
                
                while (true)
		        {
                    // A line that has fewer than 12 fields or a number that fails to parse throws
                    // here and is skipped, and reading continues with the next line.
                    try
                    {
                        string line = sr.ReadLine();
                        if (line==null)break;

                        // Field order in a line is company, type, width, height, paper width,
                        // paper height, rows, columns, left, top, horizontal gap, vertical gap.
                        // The constructor below takes them in a different order, with margins and
                        // gaps before paper size and columns before rows.
                        string[] parts = line.Split(';');
                        string company = parts[0];
                        string type = parts[1];
                        string width = parts[2];
                        string height = parts[3];
                        string paperWidth = parts[4];
                        string paperHeight = parts[5];
                        string nOfRow = parts[6];
                        string nOfColumn = parts[7];
                        string leftMargin = parts[8];
                        string topMargin = parts[9];
                        string horizontalGap = parts[10];
                        string verticalGap = parts[11];

                        this.labels.Add(
                            new StiLabelInfo(
                                company, 
                                type, 
                                double.Parse(width),
                                double.Parse(height),
                                double.Parse(leftMargin),
                                double.Parse(topMargin),
                                double.Parse(horizontalGap),
                                double.Parse(verticalGap),
                                double.Parse(paperWidth),
                                double.Parse(paperHeight),
                                int.Parse(nOfColumn),
                                int.Parse(nOfRow)));
                    }
                    catch
                    {
                    }
                }				

                stream.Close();
		    }
		    finally
		    {
		        System.Windows.Forms.Application.CurrentCulture = currentCulture;
		    }

            foreach (StiLabelInfo labelInfo in this.labels)
            {
                labelInfo.Unit = this.SelectedUnit;
            }

            foreach (StiLabelInfo labelInfo in this.labels)
            {
                labelInfo.Unit = this.SelectedUnit;
            }
        }

		/// <summary>
		/// Makes a catalog label the active one: it fills the boxes, picks a paper whose width and
		/// height equal the label's paper size exactly (otherwise index 0 stays), and enables the
		/// editing rows and Finish.
		/// </summary>
		private void SelectLabelInfo(StiLabelInfo labelInfo)
		{
			this.SelectedLabel = labelInfo;

			int index = 0;
			// Resetting to index 0 first means a label whose paper is not in the list leaves the
			// first entry selected rather than the previous paper.
			this.comboBoxPapers.SelectedIndex = 0;

            foreach (StiPaperLabelInfo pageLabelInfo in this.comboBoxPapers.Items)
            {
                if ((pageLabelInfo.Width == this.SelectedLabel.PaperWidth) && (pageLabelInfo.Height == this.SelectedLabel.PaperHeight))
                {
                    this.comboBoxPapers.SelectedIndex = index;
                }
                index++;
            }

		    this.groupBoxPreview.IsEnabled = true;
		    this.SetEnabledGroupLineLabelSize(true);
		    this.SetEnabledGroupLineNumbers(true);
		    this.SetEnabledGroupLinePaper(true);
			this.FinishButton.IsEnabled = true;

            // The header is written last because filling the fields and changing the paper go
            // through handlers that set it to Custom; writing it here puts the label's name back.
            this.treeViewBoxLabelType.Header = this.selectedLabel.ToString();
			this.panelPreview.InvalidateVisual();
		}

		/// <summary>
		/// Maps the unit combo index to a unit instance; any index other than 0–2, including -1,
		/// gives hundredths of an inch.
		/// </summary>
		StiUnit SelectedUnit
		{
			get
			{
				if (this.comboBoxUnit.SelectedIndex == 0) return this.cmUnit;
				if (this.comboBoxUnit.SelectedIndex == 1) return this.mmUnit;
				if (this.comboBoxUnit.SelectedIndex == 2) return this.inUnit;
				return this.hiUnit;
			}
		}

		/// <summary>
		/// Turns a stored inch value into text in the current unit by going through hundredths of
		/// an inch, then rounds to two decimals. For example, a converted 3.14159 becomes "3.14".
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
		/// The reverse of ConvertFromInch, used by the preview so that all drawing is done in
		/// inches whatever unit is shown. It also rounds to two decimals.
		/// </summary>
		private double ConvertToInch(double value)
		{
			if (!(SelectedUnit is StiInchesUnit))
			{
				value = this.SelectedUnit.ConvertToHInches(value);

				value = this.inUnit.ConvertFromHInches(value);
			}
            value = Math.Round(value, 2);

		    return value;
		}

		/// <summary>
		/// Rewrites one box's text from latestUnit into SelectedUnit, rounded to two decimals.
		/// Empty text is returned unchanged and any text that fails to convert becomes "0".
		/// </summary>
		private string ConvertUnit(string str)
		{
			if (string.IsNullOrEmpty(str)) return str;

			try
			{
				double value = double.Parse(str);
				value = this.latestUnit.ConvertToHInches(value);
                double returnValue = Math.Round(this.SelectedUnit.ConvertFromHInches(value), 2);
                return returnValue.ToString();
			}
			catch
			{
				return "0";
			}
		}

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

	    private void SetEnabledGroupLineNumbers(bool isEnabled)
		{
			this.labelNumberOfColumns.IsEnabled = isEnabled;
			this.numericNumberOfColumns.IsEnabled = isEnabled;
			this.labelNumberOfRows.IsEnabled = isEnabled;
			this.numericNumberOfRows.IsEnabled = isEnabled;
			this.labelDirection.IsEnabled = isEnabled;
			this.comboBoxDirection.IsEnabled = isEnabled;
		}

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
		/// Shows one of the two step panels and sets Back, Next and the step headers. Next is off
		/// on the last step and Back is off on the first.
		/// </summary>
		public void UpdateWizardState()
		{
			if (this.SelectedIndex == 0)
			{
				this.BackButton.IsEnabled = false;
				this.NextButton.IsEnabled = true;

				this.headerDataSource.IsChecked = true;
                this.headerLabel.IsChecked = false;
              
				this.wpDataSource.Visibility = Visibility.Visible;
				this.wpLabel.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.NextButton.IsEnabled = false;
				this.BackButton.IsEnabled = true;

                // The data-source header goes to the null (third) check state once the wizard
                // leaves that step.
                this.headerDataSource.IsChecked = null;
                this.headerLabel.IsChecked = true;

				this.wpDataSource.Visibility = Visibility.Collapsed;
				this.wpLabel.Visibility = Visibility.Visible;
			}
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Any manual edit means the values no longer match a catalog label, so the type header
		/// switches to Custom and the preview is redrawn.
		/// </summary>
		private void textBoxHeight_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
			this.panelPreview.InvalidateVisual();
		}

		private void NumericUpDown_ValueChanged(object sender, RoutedEventArgs e)
		{
			this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
			this.panelPreview.InvalidateVisual();
		}

		private void comboBoxDirection_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			this.panelPreview.InvalidateVisual();
		}

#pragma warning disable 618
        /// <summary>
        /// Draws the page and the label grid to scale from the current box values. It gives up
        /// quietly if any box is empty or not a number, or if the page's larger side or the label
        /// height is zero.
        /// </summary>
        internal void panelPreview_Render(DrawingContext drawingContext)
		{
			Rect r = new Rect(this.panelPreview.RenderSize);

			#region Paint the preview.
			try
			{
				if (this.textBoxWidth.Text.Trim().Length == 0 ||
					this.textBoxHeight.Text.Trim().Length == 0 ||
					this.textBoxLeft.Text.Trim().Length == 0 ||
					this.textBoxTop.Text.Trim().Length == 0 ||
					this.textBoxHorizontal.Text.Trim().Length == 0 ||
					this.textBoxVertical.Text.Trim().Length == 0 ||
					this.textBoxPageWidth.Text.Trim().Length == 0 ||
					this.textBoxPageHeight.Text.Trim().Length == 0)
				{
					return;
				}

				double tmpValue;
				if (!double.TryParse(this.textBoxWidth.Text, out tmpValue))
				{
					return;
				}
				double width = this.ConvertToInch(tmpValue);

				if (!double.TryParse(this.textBoxHeight.Text, out tmpValue))
				{
					return;
				}
				double height = this.ConvertToInch(tmpValue);

				if (!double.TryParse(this.textBoxLeft.Text, out tmpValue))
				{
					return;
				}
				double left = this.ConvertToInch(tmpValue);

                if (!double.TryParse(this.textBoxTop.Text, out tmpValue))
				{
					return;
				}
                double top = this.ConvertToInch(tmpValue);

				if (!double.TryParse(this.textBoxHorizontal.Text, out tmpValue))
				{
					return;
				}
				double horizontal = this.ConvertToInch(tmpValue);

				if (!double.TryParse(this.textBoxVertical.Text, out tmpValue))
				{
					return;
				}
				double vertical = this.ConvertToInch(tmpValue);

                if (!double.TryParse(this.textBoxPageWidth.Text, out tmpValue))
				{
					return;
				}
                double pageWidth = this.ConvertToInch(tmpValue);

				if (!double.TryParse(this.textBoxPageHeight.Text, out tmpValue))
				{
					return;
				}
                double pageHeight = this.ConvertToInch(tmpValue);

                // Scale comes from the larger page side and the panel width minus a 5-pixel border
                // on each side. For example, a 210x210 panel and an 8.5x11 page give scale 200/11
                // ≈ 18.18, a 154.5x200 page, and offsets of about 27.7 and 5 that center it.
                double lartgeSide = Math.Max(pageWidth, pageHeight);
                double usefulWidth = r.Width - 10;
                double usefulHeight = r.Height - 10;

                if (lartgeSide == 0 || height == 0)
                {
                    return;
                }

                double scale = usefulWidth / lartgeSide;
                double leftOffset = (usefulWidth - pageWidth * scale) / 2 + 5;
                double topOffset = (usefulHeight - pageHeight * scale) / 2 + 5;

                Rect r2 = new Rect(leftOffset, topOffset, pageWidth * scale, pageHeight * scale);
                r2.Width++;
                r2.Height++;
                r2.Width--;
                r2.Height--;
                r2.Offset(1, 1);

                Pen pen = new Pen(Brushes.DimGray, 1);
				drawingContext.DrawRectangle(Brushes.White, pen, r2);

				double posX = left;
				double posY = top;

                // Later drawing is clipped to the page, so labels that run past the sheet are cut
                // off at its edge.
                RectangleGeometry rg = new RectangleGeometry(r2);
                drawingContext.PushClip(rg);

				int num = 1;

				// Label numbers are drawn at one third of the scaled label height.
				double fontSize = height * scale / 3;

				// Numbering follows the chosen direction. With 2 columns and 3 rows,
				// across-then-down puts 1 and 2 on the first row, while down-then-across puts 1, 2
				// and 3 down the first column.
				if (this.comboBoxDirection.SelectedIndex == 0)
				{
                    #region StiColumnDirection.AcrossThenDown
                    for (int index = 0; index < this.numericNumberOfRows.Value; index++)
					{
						posX = left;

						for (int indexCol = 0; indexCol < this.numericNumberOfColumns.Value; indexCol++)
						{
							Rect rect = new Rect(posX * scale + leftOffset, posY * scale + topOffset, width * scale, height * scale);

							pen = new Pen(Brushes.Black, 1);

                            drawingContext.DrawRectangle(Brushes.WhiteSmoke, pen, rect);

							FormattedText ft = new FormattedText(num.ToString(), CultureInfo.GetCultureInfo("en-us"),
							    System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), fontSize,
							    System.Windows.Media.Brushes.Black, StiScaleUI.Factor);

							drawingContext.DrawText(ft, new System.Windows.Point(rect.X, rect.Y));

							posX += width + horizontal;

							num++;
						}
                        posY += height + vertical;
                    }
                    #endregion
                }
				else
				{
                    #region StiColumnDirection.DownThenAcross
				    for (int indexCol = 0; indexCol < this.numericNumberOfColumns.Value; indexCol++)
					{                        
						posY = top;

						for (int index = 0; index < this.numericNumberOfRows.Value; index++)
						{
							Rect rect = new Rect(posX * scale + leftOffset, posY * scale + topOffset, width * scale, height * scale);
                            
						    pen = new Pen(Brushes.Black, 1);
						    drawingContext.DrawRectangle(Brushes.WhiteSmoke, pen, rect);

							FormattedText ft = new FormattedText(num.ToString(), CultureInfo.GetCultureInfo("en-us"),
							    System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), fontSize,
							    System.Windows.Media.Brushes.Black, StiScaleUI.Factor);

							drawingContext.DrawText(ft, new System.Windows.Point(rect.X, rect.Y));

							posY += height + vertical;

							num++;
						}
						posX += width + horizontal;
					}
                    #endregion
                }
			}
			catch (Exception e)
			{
                // Drawing errors are reported through the exception dialog instead of being thrown
                // out of the render pass.
                StiWpfExceptionProvider.Show(e, null, false);
            }

			#endregion
		}
#pragma warning restore 618

		/// <summary>
		/// Switches all unit captions, converts each box from latestUnit to the new unit, and only
		/// then updates latestUnit. Moving that assignment earlier would make ConvertUnit convert
		/// from the new unit to itself.
		/// </summary>
		private void comboBoxUnit_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			this.labelUnit0.Text = this.labelUnit1.Text = this.labelUnit2.Text =
				this.labelUnit3.Text = this.labelUnit4.Text = this.labelUnit5.Text =
				this.labelUnit6.Text = this.labelUnit7.Text = this.SelectedUnit.ShortName;

			this.textBoxWidth.Text = this.ConvertUnit(this.textBoxWidth.Text);
			this.textBoxHeight.Text = this.ConvertUnit(this.textBoxHeight.Text);
			this.textBoxLeft.Text = this.ConvertUnit(this.textBoxLeft.Text);
			this.textBoxTop.Text = this.ConvertUnit(this.textBoxTop.Text);
			this.textBoxHorizontal.Text = this.ConvertUnit(this.textBoxHorizontal.Text);
			this.textBoxVertical.Text = this.ConvertUnit(this.textBoxVertical.Text);
			this.textBoxPageWidth.Text = this.ConvertUnit(this.textBoxPageWidth.Text);
			this.textBoxPageHeight.Text = this.ConvertUnit(this.textBoxPageHeight.Text);

			this.latestUnit = this.SelectedUnit;

            foreach (StiLabelInfo label in this.labels)
            {
                label.Unit = this.SelectedUnit;
            }

            foreach (StiPaperLabelInfo paper in this.comboBoxPapers.Items)
            {
                paper.Unit = this.SelectedUnit;
            }

            if (this.comboBoxPapers.SelectedItem != null)
                this.comboBoxPapers.InvalidateVisual();
		}

		/// <summary>
		/// A paper with a nonzero size overwrites the page-size boxes. The Custom entry has zero
		/// size, so it leaves whatever the user typed.
		/// </summary>
		private void comboBoxPapers_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
            StiPaperLabelInfo paperLabelInfo = this.comboBoxPapers.SelectedItem as StiPaperLabelInfo;

			if ((paperLabelInfo != null) && (paperLabelInfo.Width != 0) && (paperLabelInfo.Height != 0))
			{
				this.textBoxPageWidth.Text = this.ConvertFromInch(paperLabelInfo.Width);
				this.textBoxPageHeight.Text = this.ConvertFromInch(paperLabelInfo.Height);
			}
			this.panelPreview.InvalidateVisual();
		}

		/// <summary>
		/// Finish does nothing unless all eight dimension boxes parse as numbers. The values are
		/// used as typed because the report unit is set to the unit shown in the boxes.
		/// </summary>
		private void FinishButtonClick(object sender, RoutedEventArgs e)
		{
			double parsed;
			if (!double.TryParse(this.textBoxWidth.Text, out parsed) || !double.TryParse(this.textBoxHeight.Text, out parsed) ||
				!double.TryParse(this.textBoxLeft.Text, out parsed) || !double.TryParse(this.textBoxTop.Text, out parsed) ||
				!double.TryParse(this.textBoxHorizontal.Text, out parsed) || !double.TryParse(this.textBoxVertical.Text, out parsed) ||
				!double.TryParse(this.textBoxPageWidth.Text, out parsed) || !double.TryParse(this.textBoxPageHeight.Text, out parsed)) return;

			this.createdReport = StiReport.CreateNewReport();

			if (this.SelectedUnit is StiCentimetersUnit) this.createdReport.ReportUnit = StiReportUnitType.Centimeters;
			if (this.SelectedUnit is StiMillimetersUnit) this.createdReport.ReportUnit = StiReportUnitType.Millimeters;
			if (this.SelectedUnit is StiInchesUnit) this.createdReport.ReportUnit = StiReportUnitType.Inches;
			if (this.SelectedUnit is StiHundredthsOfInchUnit) this.createdReport.ReportUnit = StiReportUnitType.HundredthsOfInch;
			
			// The cloned dictionary must be pointed at the new report before the working report's
			// data store is registered with it.
			this.createdReport.Dictionary = this.report.Dictionary.Clone() as StiDictionary;

			this.createdReport.Dictionary.Report = this.createdReport;
			this.createdReport.RegData(this.report.DataStore, false);

			// Wizard-start handlers see the report before any page content is added, and
			// wizard-finish handlers see it only after the band, child band and panel are in
			// place.
			StiOptions.Engine.GlobalEvents.InvokeWizardStart(this.createdReport, EventArgs.Empty);

			// Each label row takes the label height plus the vertical gap.
			double detailHeight =
				double.Parse(this.textBoxHeight.Text) +
				double.Parse(this.textBoxVertical.Text);

			StiPage page = this.createdReport.GetCurrentPage();

			double pageWidth = double.Parse(this.textBoxPageWidth.Text);
			double pageHeight = double.Parse(this.textBoxPageHeight.Text);

			// Orientation becomes landscape only when the width is strictly greater than the
			// height.
			if (pageWidth > pageHeight)
			{
				page.Orientation = StiPageOrientation.Landscape;
			}

			page.PageWidth = pageWidth;
			page.PageHeight = pageHeight;

			double marginLeft = double.Parse(this.textBoxLeft.Text);
			double marginRight = double.Parse(this.textBoxLeft.Text);
			double marginTop = double.Parse(this.textBoxTop.Text);
			// The bottom margin leaves room for exactly the given number of rows, less 1% of the
			// page height. For example, with a 29.7 page, top 1.5, height 3.8, gap 0 and 7 rows,
			// the result is 29.7 − 1.5 − 26.6 − 0.297 = 1.303.
			double marginBottom = page.PageHeight - marginTop - detailHeight * this.numericNumberOfRows.Value - page.PageHeight * 0.01;
            page.Margins = new StiMargins(marginLeft, marginRight, marginTop, marginBottom);

			StiDataBand databand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
            databand.Name = "LabelsDataBand";
            // With a data source the band prints one label per record. Without one, CountData is
            // columns × rows, so one sheet of blank labels is produced.
            if (pnAvailableDataSources.SelectedDataSource != null)
                databand.DataSourceName = pnAvailableDataSources.SelectedDataSource.Name;
            else
			    databand.CountData = this.numericNumberOfColumns.Value * this.numericNumberOfRows.Value;

            databand.Height = double.Parse(this.textBoxHeight.Text);
			databand.ColumnWidth = double.Parse(this.textBoxWidth.Text);
			// Label width becomes the column width and the horizontal gap the space between
			// columns, so the band lays labels out in the chosen direction.
			databand.ColumnGaps = double.Parse(this.textBoxHorizontal.Text);
			databand.Columns = this.numericNumberOfColumns.Value;
			databand.ColumnDirection = this.comboBoxDirection.SelectedIndex == 0 ?
				StiColumnDirection.AcrossThenDown : StiColumnDirection.DownThenAcross;
            page.Components.Add(databand);

            // The child band supplies the vertical gap after each label row, and it is added only
            // when that gap is nonzero.
            StiChildBand childband = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ChildBand) as StiChildBand;
            childband.Name = "LabelsChildBand";
            childband.Height = double.Parse(textBoxVertical.Text);

            if (childband.Height != 0) page.Components.Add(childband);

            // The bordered panel inside the data band marks the area of one label.
            Stimulsoft.Report.Components.StiPanel panel = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.Panel) as Stimulsoft.Report.Components.StiPanel;
            panel.Name = "Label_Area";
            panel.Border.Side = StiBorderSides.All;

            panel.Width = double.Parse(this.textBoxWidth.Text);
            panel.Height = double.Parse(this.textBoxHeight.Text);
		    databand.Components.Add(panel);

		    StiOptions.Engine.GlobalEvents.InvokeWizardFinish(this.createdReport, EventArgs.Empty);
			this.createdReport.IsModified = true;
			// Setting DialogResult true closes the dialog and signals the caller to take
			// CreatedReport.
			this.DialogResult = true;
		}

		private void BackButtonClick(object sender, RoutedEventArgs e)
		{
			if (this.SelectedIndex > 0)
			{
				this.SelectedIndex = 0;
				this.UpdateWizardState();
			}
		}

		private void NextButtonClick(object sender, RoutedEventArgs e)
		{
			this.SelectedIndex = 1;
			this.UpdateWizardState();
        }

        /// <summary>
        /// Remembers which tree nodes are expanded before acting. Only items that carry a
        /// StiLabelInfo in Tag select a label; the dropdown is closed either way.
        /// </summary>
        private void treeViewTypesMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
            this.NodesMemory.SaveExpNodes(this.treeViewTypes);                        

            if (this.treeViewTypes.SelectedItem != null)
            {
                if (((StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag != null)
                {
                    this.FinishButton.IsEnabled = true;
                    this.SelectLabelInfo((StiLabelInfo)((StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag);
                }
            }
			
            treeViewBoxLabelType.IsChecked = false;
        }

		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribes itself, so the step layout is set up only on the first Loaded event.
			Loaded -= this.OnWindowLoaded;
			this.UpdateWizardState();
		}

		private void ThisKeyDown(object sender, KeyEventArgs e)
		{
            // Escape closes the window without setting DialogResult, so no report is handed back.
            if (e.Key != Key.Escape) return;
            e.Handled = true;

            this.Close();
        }

		private void OnWindowClosed(object sender, EventArgs e)
		{
			// Settings are reloaded before the unit index is stored, so the save writes the
			// freshly loaded settings plus this value.
			StiSettings.Load();
			StiSettings.Set("Wizard", "Unit", this.comboBoxUnit.SelectedIndex, false);
			StiSettings.Save();
		}
        #endregion		
	}
    #endregion
}
