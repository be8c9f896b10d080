/*
 * Drives a two-page wizard that builds a new label report from a chosen data source and a label
 * layout. The constructor fills the data-source panel, a label list and a paper list. It then
 * restores the saved measurement unit. Double-clicking a label type in the drop-down tree copies
 * its sizes into the text boxes and enables editing. Unit changes rewrite every box through
 * `latestUnit`, and the preview panel calls back into `panelPreview_Render` to redraw the sheet.
 * On Finish, the current box values, taken in the selected unit, become page margins, a
 * multi-column data band, an optional child band and a bordered panel in `CreatedReport`.
 */
using Stimulsoft.Report.WpfDesign.Wizards.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Media;
using Point = System.Windows.Point;
using System.Globalization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.Units;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Help;
using StiPanel = Stimulsoft.Report.Components.StiPanel;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
	[ToolboxItem(false)]
	public partial class StiLabelReportWizardWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Data sources and business objects of the source report; both are handed to the
		/// data-source panel for the first wizard page.
		/// </summary>
		private StiDataSourcesCollection availableDataSources;
		private StiBusinessObjectsCollection availableBusinessObjects;
		/// <summary>
		/// Unit in which the text boxes currently hold their numbers. `ConvertUnit` reads values
		/// from this unit before they are rewritten in the newly selected one.
		/// </summary>
		private StiUnit latestUnit;
		private StiReport report;

		#endregion Fields

		#region Properties
		/// <summary>
		/// One shared instance per unit. `SelectedUnit` returns these same objects, so the `is`
		/// checks on it always match one of the four types.
		/// </summary>
		StiCentimetersUnit cmUnit = new StiCentimetersUnit();
		StiMillimetersUnit mmUnit = new StiMillimetersUnit();
		StiInchesUnit inUnit = new StiInchesUnit();
		StiHundredthsOfInchUnit hiUnit = new StiHundredthsOfInchUnit();

        /// <summary>
        /// Holds `StiLabelInfo` items: copies of the ones configured in designer options, followed
        /// by the ones read from the embedded labels resource. The label-type tree is built from
        /// this list.
        /// </summary>
        private ArrayList labels = new ArrayList();

        private readonly StiTreeView treeViewTypes;

        /// <summary>
        /// Remembers which nodes of the label-type tree are expanded; it is saved on each
        /// double-click in the tree.
        /// </summary>
        private StiWpfNodesMemory NodesMemory = new StiWpfNodesMemory();

        [Browsable(false)]
        public StiReport CreatedReport { get; set; }

		#endregion Properties

		#region Methods

        /// <summary>
        /// The design-mode check returns before anything touches the report, so the designer
        /// surface can show the window without a report. The order matters: `Localize` fills the
        /// unit combo before `BuildLabels` and `BuildPapers` read `SelectedUnit`, and the labels
        /// list must be filled before the tree is built from it.
        /// </summary>
        public StiLabelReportWizardWindow(StiReport report)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Designer.CreatingReportsLabelReportWizard;
            this.Report = report;

            this.availableDataSources = report.DataSources;
            this.availableBusinessObjects = report.Dictionary.BusinessObjects;

            this.Localize();
            this.BuildDataSources();
            this.BuildLabels();
            this.BuildPapers();

            this.treeViewTypes = StiTreeViewBoxLabelTypeHelper.TreeNodesFill(this.labels, this.NodesMemory);

            this.treeViewBoxLabelType.DropDownContent = this.treeViewTypes;
            this.treeViewTypes.BorderThickness = new Thickness(0);
            this.treeViewTypes.Width = 400;
            this.treeViewTypes.Height = 300;
            this.treeViewTypes.Tag = this.treeViewBoxLabelType;
            this.treeViewTypes.MouseDoubleClick += (s, e) => treeViewTypesMouseDoubleClick(s, e);

            this.panelPreview.LabelReportWizardWindow = this;
            // Finish stays off until a label type has been picked in the tree, because the text
            // boxes are still empty until then.
            this.FinishButton.IsEnabled = false;
            this.NextButton.Focus();

            // All editing groups start disabled; `treeViewTypesMouseDoubleClick` enables them once
            // a label is chosen.
            SetEnabledGroupLineLabelSize(false);
            SetEnabledGroupLineNumbers(false);
            SetEnabledGroupLinePaper(false);

            StiSettings.Load();
            // The saved unit index overrides the one `Localize` picked. The default is still 0
            // (centimeters) for metric regions and 2 (inches) otherwise. The selection change
            // fires `comboBoxUnit_SelectedIndexChanged`, which relabels the unit captions.
            this.comboBoxUnit.SelectedIndex = StiSettings.GetInt("Wizard", "Unit", RegionInfo.CurrentRegion.IsMetric ? 0 : 2, false);

            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);
		}


        [Browsable(false)]
        public StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
            }
        }

		private StiLabelInfo selectedLabel;
		/// <summary>
		/// Setting a label writes its sizes, which are given in inches, into the boxes in the
		/// current unit. For example, a 2-inch width shows as 5.08 when centimeters are selected.
		/// The setter then records that unit in `latestUnit` so later unit switches convert from
		/// it. Each text write raises the TextChanged handler, which resets the tree header to
		/// "Custom".
		/// </summary>
		private StiLabelInfo SelectedLabel
		{
			get
			{
				return selectedLabel;
			}
			set
			{
				this.selectedLabel = value;
				this.textBoxWidth.Text = ConvertFromInch(value.LabelWidth);
				this.textBoxHeight.Text = ConvertFromInch(value.LabelHeight);
				this.textBoxLeft.Text = ConvertFromInch(value.LeftMargin);
				this.textBoxTop.Text = ConvertFromInch(value.TopMargin);
				this.textBoxHorizontal.Text = ConvertFromInch(value.HorizontalGap);
				this.textBoxVertical.Text = ConvertFromInch(value.VerticalGap);
				this.textBoxPageWidth.Text = ConvertFromInch(value.PaperWidth);
				this.textBoxPageHeight.Text = ConvertFromInch(value.PaperHeight);
				this.numericNumberOfColumns.Value = Convert.ToInt32(value.NumberOfColumns);
				this.numericNumberOfRows.Value = Convert.ToInt32(value.NumberOfRows);
				this.latestUnit = this.SelectedUnit;
			}
		}

		/// <summary>
		/// Apart from setting text, this fills the unit combo in the order centimeters,
		/// millimeters, inches, hundredths of inch. `SelectedUnit` and the saved "Unit" setting
		/// rely on those indexes. The "&amp;" access-key markers are stripped from the button
		/// captions.
		/// </summary>
		private void Localize()
		{
			this.Title = StiLocalization.Get("Wizards", "title");
			this.BackButton.Content = StiLocalization.Get("Wizards", "ButtonBack").Replace("&", "");
			this.btCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel");
			this.FinishButton.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", "");
			this.NextButton.Content = StiLocalization.Get("Wizards", "ButtonNext").Replace("&", "");
			this.wpDataSource.Header = StiLocalization.Get("Wizards", "DataSource");
			this.wpLabel.Header = StiLocalization.Get("Wizards", "LabelSettings");
			this.wpDataSource.Tag = StiLocalization.Get("Wizards", "infoDataSource");
			this.wpLabel.Tag = StiLocalization.Get("Wizards", "infoLabelSettings");
			this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeCentimeters"));
			this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeMillimeters"));
			this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeInches"));
			this.comboBoxUnit.Items.Add(StiLocalization.Get("PropertyEnum", "StiReportUnitTypeHundredthsOfInch"));

			if (RegionInfo.CurrentRegion.IsMetric)
				this.comboBoxUnit.SelectedIndex = 0;
			else
				this.comboBoxUnit.SelectedIndex = 2;


			this.labelNumberOfColumns.Text = StiLocalization.Get("Wizards", "LabelNumberOfColumns");
			this.labelNumberOfRows.Text = StiLocalization.Get("Wizards", "LabelNumberOfRows");
			this.labelWidth.Text = StiLocalization.Get("Wizards", "LabelWidth");
			this.labelHeight.Text = StiLocalization.Get("Wizards", "LabelHeight");
			this.labelSize.Text = StiLocalization.Get("Wizards", "LabelSize");
			this.labelPageWidth.Text = StiLocalization.Get("Wizards", "LabelPageWidth");
			this.labelPageHeight.Text = StiLocalization.Get("Wizards", "LabelPageHeight");
			this.labelHorizontal.Text = StiLocalization.Get("Wizards", "LabelHorizontalGap");
			this.labelVertical.Text = StiLocalization.Get("Wizards", "LabelVerticalGap");
			this.labelLeftMargin.Text = StiLocalization.Get("Wizards", "LabelLeftMargin");
			this.labelTopMargin.Text = StiLocalization.Get("Wizards", "LabelTopMargin");
			this.labelLabelType.Text = StiLocalization.Get("Wizards", "LabelLabelType");
			this.labelTopMargin.Text = StiLocalization.Get("Wizards", "LabelTopMargin");
			this.labelDirection.Text = StiLocalization.Get("Wizards", "LabelDirection");
			this.comboBoxDirection.Items.Clear();
			this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown"));
			this.comboBoxDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiColumnDirectionDownThenAcross"));
			this.comboBoxDirection.Text = StiLocalization.Get("PropertyEnum", "StiColumnDirectionAcrossThenDown");
			this.groupBoxPreview.Header = StiLocalization.Get("Wizards", "Preview");
		}

		/// <summary>
		/// Both collections go into the same panel. `FinishButtonClick` later asks it for either a
		/// selected data source or a selected business object.
		/// </summary>
		private void BuildDataSources()
		{
			this.pnAvailableDataSources.Build(this.availableDataSources, this.report);
            this.pnAvailableDataSources.Build(this.availableBusinessObjects, this.report);
		}

		/// <summary>
		/// Papers from designer options come first, followed by a "Custom" entry with zero size and
		/// the built-in sizes. Index 0 is therefore the first configured paper if there is one, and
		/// "Custom" otherwise.
		/// </summary>
		private void BuildPapers()
		{
			this.comboBoxPapers.Items.Clear();

			foreach (StiPaperLabelInfo pInfo in StiOptions.Designer.Wizards.LabelPageSizes)
				this.comboBoxPapers.Items.Add(pInfo.Clone());

			this.comboBoxPapers.Items.Add(new StiPaperLabelInfo(StiLocalization.Get("Wizards", "Custom"), StiPageOrientation.Portrait, 0, 0));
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

			// Each paper is tagged with the current unit, and `comboBoxUnit_SelectedIndexChanged`
			// retags them on every unit change.
			foreach (StiPaperLabelInfo item in this.comboBoxPapers.Items)
			{
				item.Unit = this.SelectedUnit;
			}

			this.comboBoxPapers.SelectedIndex = 0;
		}

		/// <summary>
		/// Reads the embedded labels resource line by line; the first line is read and discarded
		/// before the loop.
		/// </summary>
		private void BuildLabels()
		{
			Stream stream = typeof(StiReport).Assembly.StiGetManifestResourceStream("Stimulsoft.Report.Labels.Labels.data");
			StreamReader sr = new StreamReader(stream);
			sr.ReadLine();

			this.labels.Clear();
			foreach (StiLabelInfo lInfo in StiOptions.Designer.Wizards.Labels)
			{
				this.labels.Add(lInfo.Clone());
			}

			// The process culture is switched to English while parsing so that `double.Parse`
			// reads the resource numbers in one fixed format whatever the user's locale is. The
			// `finally` block restores the original culture even if reading fails.
			var oldCulture = System.Windows.Forms.Application.CurrentCulture;
			try
			{
				System.Windows.Forms.Application.CurrentCulture = StiCultureInfo.GetEN(false);

				while (true)
				{
						try
						{
							string str = sr.ReadLine();
							// A null line means the end of the stream and is the only exit from
							// the loop.
							if (str == null) break;

							// Each line is split on ';' and needs at least twelve fields. A short
							// line or a field that will not parse throws inside the try, and that
							// line is silently skipped.
							string[] array = str.Split(new char[] { ';' });

							string t = array[0];
							string s = array[1];
							string c1 = array[2];
							string c2 = array[3];
							string c3 = array[4];
							string c4 = array[5];
							string c5 = array[6];
							string c6 = array[7];
							string c7 = array[8];
							string c8 = array[9];
							string c9 = array[10];
							string c10 = array[11];

							// Fields are passed in this order: fields 0 and 1 as strings, then
							// fields 2, 3, 8, 9, 10, 11, 4 and 5 as doubles, then field 7 and
							// field 6 as integers.
							this.labels.Add(new StiLabelInfo(t, s, double.Parse(c1), double.Parse(c2), double.Parse(c7), double.Parse(c8),
								double.Parse(c9), double.Parse(c10),
								double.Parse(c3), double.Parse(c4),
								int.Parse(c6), int.Parse(c5)));
						}
						catch
						{
						}
				}
				stream.Close();
			}
			finally
			{
				System.Windows.Forms.Application.CurrentCulture = oldCulture;
			}

			foreach (StiLabelInfo lInfo in this.labels)
			{
				lInfo.Unit = this.SelectedUnit;
			}

			foreach (StiLabelInfo lInfo in this.labels)
			{
				lInfo.Unit = this.SelectedUnit;
			}
		}

		/// <summary>
		/// Maps the unit combo index to a shared unit instance: 0 is centimeters, 1 millimeters, 2
		/// inches. Any other index, including -1 when nothing is selected, falls through to
		/// hundredths of an inch.
		/// </summary>
		private StiUnit SelectedUnit
		{
			get
			{
				if (this.comboBoxUnit.SelectedIndex == 0)
					return this.cmUnit;

				if (this.comboBoxUnit.SelectedIndex == 1)
					return this.mmUnit;

				if (this.comboBoxUnit.SelectedIndex == 2)
					return this.inUnit;

				return this.hiUnit;
			}
		}

		/// <summary>
		/// Converts through hundredths of an inch. For example, 2 inches becomes 200 hundredths,
		/// which in millimeters is 50.8. The result is rounded to two decimals and formatted in the
		/// current culture, which is also the culture the boxes are parsed with.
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
		/// Inverse of `ConvertFromInch`, used by the preview so all drawing is done in inches. For
		/// example, 5.08 cm goes through 200 hundredths and returns 2. Rounding to two decimals can
		/// shift very small values.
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
		/// Rewrites one text box value from `latestUnit` into `SelectedUnit`. Empty text is
		/// returned unchanged. Any parse or conversion failure yields "0" instead of an exception.
		/// </summary>
		private string ConvertUnit(string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;

			try
			{
				double d = double.Parse(str);
				d = this.latestUnit.ConvertToHInches(d);

				d = this.SelectedUnit.ConvertFromHInches(d);
				d = Math.Round(d, 2);

				return d.ToString();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Enables or disables the label width, height and gap rows together with their unit
		/// captions.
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
		/// Enables or disables the column count, row count and direction controls.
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
		/// Enables or disables the paper combo, page size boxes and margin boxes along with their
		/// unit captions.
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
		/// Handles exactly two pages. Index 0 is the data-source page, and any other index is
		/// treated as the label page. Only the current page's tab is enabled, so moving between
		/// pages goes through the Back and Next buttons. The header text and description come from
		/// the Header and Tag strings set in `Localize`.
		/// </summary>
		public void UpdateWizardState()
		{
			if (this.Wizard.SelectedIndex == 0)
			{
				this.BackButton.IsEnabled = false;
				this.NextButton.IsEnabled = true;

				((StiTabItem)this.Wizard.Items[0]).IsEnabled = true;
				((StiTabItem)this.Wizard.Items[1]).IsEnabled = false;

				this.tbText.Text = this.wpDataSource.Header as string;
				this.tbDescription.Text = this.wpDataSource.Tag.ToString();
			}
			else
			{
				this.NextButton.IsEnabled = false;
				this.BackButton.IsEnabled = true;

				((StiTabItem)this.Wizard.Items[0]).IsEnabled = false;
				((StiTabItem)this.Wizard.Items[1]).IsEnabled = true;

				this.tbText.Text = this.wpLabel.Header as string;
				this.tbDescription.Text = this.wpLabel.Tag.ToString();
			}
		}

		/// <summary>
		/// Any manual edit of a size box means the layout no longer matches a named label, so the
		/// header falls back to "Custom" and the preview is redrawn.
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

		private void CancelButtonClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Called from the preview panel's own render pass with its drawing context. Nothing is
		/// drawn if any box is blank or does not parse, or if both page sides or the label height
		/// are zero.
		/// </summary>
		internal void panelPreview_Render(DrawingContext drawingContext)
		{
			var size = this.panelPreview.RenderSize;

			try
			{
				if (this.textBoxWidth.Text.Trim().Length == 0) return;
				if (this.textBoxHeight.Text.Trim().Length == 0) return;
				if (this.textBoxLeft.Text.Trim().Length == 0) return;
				if (this.textBoxTop.Text.Trim().Length == 0) return;
				if (this.textBoxHorizontal.Text.Trim().Length == 0) return;
				if (this.textBoxVertical.Text.Trim().Length == 0) return;
				if (this.textBoxPageWidth.Text.Trim().Length == 0) return;
				if (this.textBoxPageHeight.Text.Trim().Length == 0) return;

				double value = 0;
				if (!double.TryParse(this.textBoxWidth.Text, out value)) return;
				double labelWidth = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxHeight.Text, out value)) return;
				double labelHeight = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxLeft.Text, out value)) return;
				double labelLeft = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxTop.Text, out value)) return;
				double labelTop = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxHorizontal.Text, out value)) return;
				double labelHorizontal = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxVertical.Text, out value)) return;
				double labelVertical = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxPageWidth.Text, out value)) return;
				// Despite its name, `minimumSize` holds the page width in inches.
				double minimumSize = this.ConvertToInch(value);
				if (!double.TryParse(this.textBoxPageHeight.Text, out value)) return;
				double pageHeight = this.ConvertToInch(value);

				double max = Math.Max(minimumSize, pageHeight);
				if (max == 0 || labelHeight == 0) return;

				double prew_width = size.Width - 10;
				double prew_height = size.Height - 10;

				// One scale `k` fits the larger page side to the panel width minus a 5-pixel
				// border on each side, and the page is then centered. For example, in a 410x310
				// panel with an 8x4-inch page, `k` is 400/8 = 50, giving a 400x200 rectangle at dx
				// 5 and dy 55.
				double k = prew_width / (max);

				double dx = ((prew_width - minimumSize * k) / 2) + 5;
				double dy = ((prew_height - pageHeight * k) / 2) + 5;

				var rect = new Rect(dx, dy, minimumSize * k, pageHeight * k);
				rect.Width += 1;
				rect.Height += 1;
				rect.Width -= 1;
				rect.Height -= 1;
				rect.Offset(1, 1);
				
				Pen framePen = new Pen(Brushes.DimGray, 1);
				drawingContext.DrawRectangle(Brushes.White, framePen, rect);

				double x = labelLeft;
				double y = labelTop;

				// Drawing is clipped to the page rectangle, so labels that run past the page edge
				// are cut off in the preview rather than drawn outside it.
				var rectangeGeometry = new RectangleGeometry(rect);
				drawingContext.PushClip(rectangeGeometry);

				int number = 1;

				// Each label's number is drawn at one third of the scaled label height, in its
				// top-left corner.
				double font_size = labelHeight * k / 3;

				// Direction index 0 is across-then-down: each row restarts x at the left margin,
				// and numbers grow along a row. The other branch restarts y at the top margin for
				// each column, so numbers grow down a column. Labels advance by their size plus
				// the matching gap.
				if (this.comboBoxDirection.SelectedIndex == 0)
				{
					for (int row = 0; row < this.numericNumberOfRows.Value; row++)
					{
						x = labelLeft;

						for (int column = 0; column < this.numericNumberOfColumns.Value; column++)
						{
							Rect rect_ = new Rect(x * k + dx, y * k + dy, labelWidth * k, labelHeight * k);

							Pen _framePen = new Pen(Brushes.Black, 1);
							drawingContext.DrawRectangle(Brushes.WhiteSmoke, _framePen, rect_);

							var txt = new FormattedText(number.ToString(), CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Arial"), font_size, Brushes.Black, StiScaleUI.Factor);
							drawingContext.DrawText(txt, new System.Windows.Point(rect_.X, rect_.Y));

							x = x + labelWidth + labelHorizontal;
							number++;
						}
						y = y + labelHeight + labelVertical;
					}
				}
				else
				{
					for (int column = 0; column < this.numericNumberOfColumns.Value; column++)
					{
						y = labelTop;
						for (int row = 0; row < this.numericNumberOfRows.Value; row++)
						{
							Rect rect_ = new Rect(x * k + dx, y * k + dy, labelWidth * k, labelHeight * k);

							Pen _framePen = new Pen(Brushes.Black, 1);
							drawingContext.DrawRectangle(Brushes.WhiteSmoke, _framePen, rect_);

							var txt = new FormattedText(number.ToString(), CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Arial"), font_size, Brushes.Black, StiScaleUI.Factor);
							drawingContext.DrawText(txt, new System.Windows.Point(rect_.X, rect_.Y));
							
							y = y + labelHeight + labelVertical;
							number++;
						}
						x = x + labelWidth + labelHorizontal;
					}
				}
			}
			catch (Exception ex)
			{
                StiWpfExceptionProvider.Show(ex, null, false);
			}
		}

		/// <summary>
		/// Unit captions are updated first. Every size box is then converted from `latestUnit`, and
		/// only afterwards is `latestUnit` advanced to the new unit. Reversing that order would
		/// make `ConvertUnit` convert from the new unit into itself and leave the numbers
		/// unchanged.
		/// </summary>
		private void comboBoxUnit_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			string str = this.labelUnit7.Text = this.labelUnit6.Text = this.SelectedUnit.ShortName;
			this.labelUnit5.Text = str;
			this.labelUnit4.Text = str;
			this.labelUnit3.Text = str;
			this.labelUnit2.Text = str;
			this.labelUnit1.Text = str;
			this.labelUnit0.Text = str;

			this.textBoxWidth.Text = ConvertUnit(this.textBoxWidth.Text);
			this.textBoxHeight.Text = ConvertUnit(this.textBoxHeight.Text);
			this.textBoxLeft.Text = ConvertUnit(this.textBoxLeft.Text);
			this.textBoxTop.Text = ConvertUnit(this.textBoxTop.Text);
			this.textBoxHorizontal.Text = ConvertUnit(this.textBoxHorizontal.Text);
			this.textBoxVertical.Text = ConvertUnit(this.textBoxVertical.Text);
			this.textBoxPageWidth.Text = ConvertUnit(this.textBoxPageWidth.Text);
			this.textBoxPageHeight.Text = ConvertUnit(this.textBoxPageHeight.Text);
			this.latestUnit = this.SelectedUnit;

			// Labels and papers are retagged so that their displayed sizes follow the new unit;
			// the paper combo is repainted only when it has a selection.
			foreach (StiLabelInfo l in this.labels)
			{
				l.Unit = this.SelectedUnit;
			}

			foreach (StiPaperLabelInfo item in this.comboBoxPapers.Items)
			{
				item.Unit = this.SelectedUnit;
			}

			if (this.comboBoxPapers.SelectedItem != null)
				this.comboBoxPapers.InvalidateVisual();
		}

		/// <summary>
		/// A chosen paper overwrites the page width and height boxes. The zero-size "Custom" entry
		/// leaves the boxes as they are, so the user can type a size.
		/// </summary>
		private void comboBoxPapers_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			this.treeViewBoxLabelType.Header = StiLocalization.Get("Wizards", "Custom");
			StiPaperLabelInfo pInfo = this.comboBoxPapers.SelectedItem as StiPaperLabelInfo;

			if (pInfo != null)
			{
				if (pInfo.Width != 0 && pInfo.Height != 0)
				{
					this.textBoxPageWidth.Text = this.ConvertFromInch(pInfo.Width);
					this.textBoxPageHeight.Text = this.ConvertFromInch(pInfo.Height);
				}
			}
			this.panelPreview.InvalidateVisual();
		}

		/// <summary>
		/// Every box must parse in the current culture, otherwise the click does nothing and the
		/// window stays open. From here on the numbers are used in the selected unit without
		/// conversion, which is why the new report gets a matching `ReportUnit`.
		/// </summary>
		private void FinishButtonClick(object sender, RoutedEventArgs e)
		{
			double parsed;
			if (!double.TryParse(this.textBoxWidth.Text, out parsed) || !double.TryParse(this.textBoxHeight.Text, out parsed) ||
				!double.TryParse(this.textBoxLeft.Text, out parsed) || !double.TryParse(this.textBoxTop.Text, out parsed) ||
				!double.TryParse(this.textBoxHorizontal.Text, out parsed) || !double.TryParse(this.textBoxVertical.Text, out parsed) ||
				!double.TryParse(this.textBoxPageWidth.Text, out parsed) || !double.TryParse(this.textBoxPageHeight.Text, out parsed)) return;

			this.CreatedReport = StiReport.GetReport();

			if (this.SelectedUnit is StiCentimetersUnit)
			{
				this.CreatedReport.ReportUnit = StiReportUnitType.Centimeters;
			}

			if (this.SelectedUnit is StiMillimetersUnit)
			{
				this.CreatedReport.ReportUnit = StiReportUnitType.Millimeters;
			}

			if (this.SelectedUnit is StiInchesUnit)
			{
				this.CreatedReport.ReportUnit = StiReportUnitType.Inches;
			}

			if (this.SelectedUnit is StiHundredthsOfInchUnit)
			{
				this.CreatedReport.ReportUnit = StiReportUnitType.HundredthsOfInch;
			}            

            // The new report receives a clone of the source dictionary, pointed back at itself,
            // plus the source's registered data, so the data band can bind to the same sources.
            // The wizard-start event is raised only after this, so handlers see the dictionary in
            // place.
            this.CreatedReport.Dictionary = (this.Report.Dictionary.Clone() as StiDictionary);
            this.CreatedReport.Dictionary.Report = this.CreatedReport;
            this.CreatedReport.RegData(this.Report.DataStore, false);
            StiOptions.Engine.GlobalEvents.InvokeWizardStart(this.CreatedReport, EventArgs.Empty);

			double labelAndVertical = (double.Parse(this.textBoxHeight.Text) + double.Parse(this.textBoxVertical.Text));

            var page = this.CreatedReport.GetCurrentPage();
            double labelsPageWidth = double.Parse(this.textBoxPageWidth.Text);
            double labelsPageHeight = double.Parse(this.textBoxPageHeight.Text);
            // Landscape is set only when the width exceeds the height. Equal sides leave the
            // page's existing orientation.
            if (labelsPageWidth > labelsPageHeight)
            {
                page.Orientation = StiPageOrientation.Landscape;
            }
            page.PageWidth = labelsPageWidth;
            page.PageHeight = labelsPageHeight;

			double labelLeftMargin = double.Parse(this.textBoxLeft.Text);
			double labelRightMargin = double.Parse(this.textBoxLeft.Text);
			double labelTopMargin = double.Parse(this.textBoxTop.Text);
			// The bottom margin leaves room for exactly the configured rows of label height plus
			// vertical gap, minus one percent of the page height. For example, a 29.7 page with
			// top margin 1, seven rows of 3.8 and no gap gives 29.7 - 1 - 26.6 - 0.297 = 1.803.
			double labelBottomMargin = page.PageHeight - labelTopMargin - labelAndVertical * this.numericNumberOfRows.Value - page.PageHeight * 0.01;
            page.Margins = new StiMargins(labelLeftMargin, labelRightMargin, labelTopMargin, labelBottomMargin);

			var dataBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
			dataBand.Name = "LabelsDataBand";

            // A selected data source wins over a selected business object. With neither selected,
            // the band gets a fixed record count equal to one full sheet (columns times rows).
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
                dataBand.CountData = this.numericNumberOfColumns.Value * this.numericNumberOfRows.Value;
            }

			// One data band row is one label tall, and its columns reproduce the label grid
			// horizontally. The direction combo index maps to the band's column direction the same
			// way the preview draws it.
			dataBand.Height = double.Parse(this.textBoxHeight.Text);
			dataBand.ColumnWidth = double.Parse(this.textBoxWidth.Text);
			dataBand.ColumnGaps = double.Parse(this.textBoxHorizontal.Text);
			dataBand.Columns = this.numericNumberOfColumns.Value;
			dataBand.ColumnDirection = this.comboBoxDirection.SelectedIndex == 0 ? StiColumnDirection.AcrossThenDown : StiColumnDirection.DownThenAcross;
			page.Components.Add(dataBand);

			// The child band stands in for the vertical gap between label rows. It is added only
			// when that gap is non-zero.
			var childBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ChildBand) as StiChildBand;
			childBand.Name = "LabelsChildBand";
			childBand.Height = double.Parse(this.textBoxVertical.Text);

			if (childBand.Height != 0)
				page.Components.Add(childBand);

			// A panel with all four borders, sized to one label, is placed in the data band as the
			// area where label content goes.
			var panel = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.Panel) as StiPanel;
			panel.Name = "Label_Area";
			panel.Border.Side = StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right | StiBorderSides.Bottom;
			panel.Width = double.Parse(this.textBoxWidth.Text);
			panel.Height = double.Parse(this.textBoxHeight.Text);
			dataBand.Components.Add(panel);

            StiOptions.Engine.GlobalEvents.InvokeWizardFinish(this.CreatedReport, EventArgs.Empty);

			// The report is marked modified and the dialog result is set to true, so the caller
			// can take `CreatedReport`. Cancel and Escape close without setting it.
			this.CreatedReport.IsModified = true;

			this.DialogResult = true;
            this.Close();
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
                this.Close();
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.UpdateWizardState();
		}

		/// <summary>
		/// The unit index and window placement are saved on every close, whether the wizard
		/// finished or not; the constructor reads both back.
		/// </summary>
		private void Window_Closed(object sender, EventArgs e)
		{
			StiSettings.Load();
			StiSettings.Set("Wizard", "Unit", this.comboBoxUnit.SelectedIndex, false);
			StiSettings.Save();

			StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
		}

		private void Wizard_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			this.UpdateWizardState();
		}

		/// <summary>
		/// Changing the page index raises `Wizard_SelectedIndexChanged`, which refreshes buttons
		/// and tab states.
		/// </summary>
		private void BackButtonClick(object sender, RoutedEventArgs e)
		{
			if (this.Wizard.SelectedIndex > 0)
				this.Wizard.SelectedIndex--;
		}

		private void NextButtonClick(object sender, RoutedEventArgs e)
		{
			if (this.Wizard.SelectedIndex != this.Wizard.Items.Count - 1)
				this.Wizard.SelectedIndex++;
		}

		/// <summary>
		/// Only tree items carrying a `StiLabelInfo` in their Tag are accepted; other items only
		/// close the drop-down.
		/// </summary>
		private void treeViewTypesMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			NodesMemory.SaveExpNodes(this.treeViewTypes);

			if ((this.treeViewTypes.SelectedItem != null) && ((StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag != null)
			{
				this.FinishButton.IsEnabled = true;

				this.SelectedLabel = (StiLabelInfo)((StiTreeViewItem)this.treeViewTypes.SelectedItem).Tag;

				// Papers are compared against the label's paper size by exact equality. If several
				// papers match, the last one wins, and with no match the selection stays at index
				// 0. Each selection runs `comboBoxPapers_SelectedIndexChanged`, which may
				// overwrite the page size boxes just filled by `SelectedLabel`.
				int index = 0;
				this.comboBoxPapers.SelectedIndex = 0;
				foreach (StiPaperLabelInfo pInfo in this.comboBoxPapers.Items)
				{
					if (pInfo.Width == this.SelectedLabel.PaperWidth &&
						pInfo.Height == this.SelectedLabel.PaperHeight)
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

				// The header is set last because the text and paper changes above each reset it to
				// "Custom" through their handlers.
				this.treeViewBoxLabelType.Header = selectedLabel.ToString();
				this.panelPreview.InvalidateVisual();
			}            

            ((DropDownButton)this.treeViewBoxLabelType).IsChecked = false;
		}
		#endregion
    }
}
