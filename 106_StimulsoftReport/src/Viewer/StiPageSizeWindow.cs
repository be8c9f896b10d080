/*
 * Shows a dialog for changing a report page's paper size, orientation and margins. The constructor
 * fills the boxes from the given StiPage, and Scan lists the printer's paper sizes and preselects
 * one that fits the page either way round. Picking a size writes its width and height into the
 * text boxes in the page's unit. Switching orientation swaps width and height and turns the
 * margins. The shared textLock flag stops the size handler from rewriting the boxes while code
 * fills or sets the combo box. After a true DialogResult the caller reads the chosen values
 * through the public properties.
 */
namespace Stimulsoft.Report.Viewer
{
    #region Using
    using System;
    using System.Drawing.Printing;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Units;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Serializing;
    using Stimulsoft.Base.Localization;
    #endregion;

	public partial class StiPageSizeWindow : Stimulsoft.Report.Xbap.StiWindow
	{
		#region Fields
		/// <summary>
		/// The page being edited. Its values seed the boxes, and PaperKind and
		/// IsPageOrientationChanged read it again; the code shown here only reads it.
		/// </summary>
		private StiPage page;
		/// <summary>
		/// While true, comboBoxSize_SelectionChanged does nothing, so filling or setting the combo
		/// box from code leaves the width and height boxes alone.
		/// </summary>
		protected bool textLock = false;
		/// <summary>
		/// Gives the paper sizes of the default printer. Scan adds the combo box items in the same
		/// order, so a combo index is also an index into PaperSizes.
		/// </summary>
		private PrinterSettings printerSetting = new PrinterSettings();
		#endregion

		#region Methods
		private void Localize()
		{
			this.Title = StiHint.CreateHint(StiLocalization.Get("FormTitles", "PageSizeForm"));
			// WPF marks access keys with an underscore, so the ampersand in the localized text is
			// turned into one.
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
			this.groupBoxPaper.Header = StiLocalization.Get("PropertyMain", "Paper");
			this.labelSize.Content = StiLocalization.Get("PropertyMain", "Size");
			this.labelWidth.Content = StiLocalization.Get("FormPageSetup", "Width");
			this.labelHeight.Content = StiLocalization.Get("FormPageSetup", "Height");
			this.groupBoxOrientation.Header = StiLocalization.Get("PropertyMain", "Orientation");
			this.radioButtonPortrait.Content = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
			this.radioButtonLandscape.Content = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
			this.groupBoxMargins.Header = StiLocalization.Get("PropertyMain", "Margins");
			this.labelLeft.Content = StiLocalization.Get("FormPageSetup", "Left");
			this.labelRight.Content = StiLocalization.Get("FormPageSetup", "Right");
			this.labelTop.Content = StiLocalization.Get("FormPageSetup", "Top");
			this.labelBottom.Content = StiLocalization.Get("FormPageSetup", "Bottom");
			this.groupBoxApplyTo.Header = StiLocalization.Get("FormPageSetup", "ApplyTo");
			this.radioButtonAll.Content = StiLocalization.Get("Report", "RangeAll");
			this.radioButtonCurrentPage.Content = StiLocalization.Get("Report", "RangeCurrentPage");
			this.checkBoxScaleContent.Content = StiLocalization.Get("FormPageSetup", "ScaleContent");
            this.checkBoxRebuildReport.Content = StiLocalization.Get("FormPageSetup", "RebuildReport");
		}

		private void Scan()
		{
			// The page size is converted with ConvertToHInches and rounded to whole numbers so it
			// can be compared with PaperSize.Width and Height below.
			int PageWidth = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageWidth), 0);
			int PageHeight = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageHeight), 0);

			this.textLock = true;
			string Name = string.Empty;
			foreach (PaperSize paperSize in this.printerSetting.PaperSizes)
			{
				this.comboBoxSize.Items.Add(paperSize.PaperName);
				// A size matches when both sides are within 10 either way round, so a landscape
				// page still finds its paper. For example, a page of 830 by 1165 matches a paper
				// of 827 by 1169 (differences 3 and 4), and a page of 1165 by 830 matches it
				// through the second clause.
				if (Math.Abs(paperSize.Width - PageWidth) < 10 && Math.Abs(paperSize.Height - PageHeight) < 10 ||
					   Math.Abs(paperSize.Height - PageWidth) < 10 && Math.Abs(paperSize.Width - PageHeight) < 10)
				{
					// Only the first match is kept, but every paper size is still added to the
					// list.
					if (Name.Length == 0) Name = paperSize.PaperName;
				}
			}
			this.comboBoxSize.Text = Name;
			// With no match the last listed size is selected while the lock is still held, so the
			// boxes keep the page's own values; with an empty printer list the index is -1, which
			// leaves nothing selected.
			if (this.comboBoxSize.Text.Length == 0)	this.comboBoxSize.SelectedIndex = this.comboBoxSize.Items.Count - 1;
			this.textLock = false;
		}
		#endregion
		#region Handlers
		private void Window_Closed(object sender, EventArgs e)
		{
			// Settings are loaded before being changed and saved on every close, whether by OK,
			// Cancel or Escape.
			StiSettings.Load();
			// Name is the window's Name set in the constructor; it keys these values, and the
			// constructor reads them back under the same key.
			StiSettings.Set(Name, "ScaleContent", this.checkBoxScaleContent.IsChecked.Value);
			StiSettings.Set(Name, "All", this.radioButtonAll.IsChecked.Value);
			StiSettings.Set(Name, "CurrentPage", this.radioButtonCurrentPage.IsChecked.Value);
			StiSettings.Set(Name, "RebuildReport", this.checkBoxRebuildReport.IsChecked.Value);
			StiSettings.Save();
		}

		private void buttonOk_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// DialogResult is set only after all six boxes hold numbers; otherwise the dialog
			// stays open.
			double value;
			if (!double.TryParse(this.textBoxWidth.Text, out value) ||
				!double.TryParse(this.textBoxHeight.Text, out value) ||
				!double.TryParse(this.textBoxLeft.Text, out value) ||
				!double.TryParse(this.textBoxRight.Text, out value) ||
				!double.TryParse(this.textBoxTop.Text, out value) ||
				!double.TryParse(this.textBoxBottom.Text, out value)) return;
			this.DialogResult = true;
		}

		private void comboBoxSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.textLock == false)
			{
				this.textLock = true;

				// Relies on the combo items being in PaperSizes order, so the selected index picks
				// the matching PaperSize.
				PaperSize paperSize = this.printerSetting.PaperSizes[this.comboBoxSize.SelectedIndex];
				this.comboBoxSize.Text = paperSize.PaperName;

				double width = paperSize.Width;
				double height = paperSize.Height;
				// Metric units go through a printer-unit conversion; every other unit goes through
				// ConvertFromHInches and is rounded to two decimals.
				if (this.page.Unit is StiCentimetersUnit || this.page.Unit is StiMillimetersUnit)
				{
					width = PrinterUnitConvert.Convert(paperSize.Width, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
					height = PrinterUnitConvert.Convert(paperSize.Height, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.TenthsOfAMillimeter);
					if (this.page.Unit is StiCentimetersUnit)
					{
						width = width / 10d;
						height = height / 10d;
					}
					else
					{
						width = (width);
						height = (height);
					}
				}
				else
				{
					width = Math.Round(this.page.Unit.ConvertFromHInches(width), 2);
					height = Math.Round(this.page.Unit.ConvertFromHInches(height), 2);
				}
                // Under landscape the paper's width goes into the height box and its height into
                // the width box.
                if (this.radioButtonLandscape.IsChecked.Value)
				{
					this.textBoxHeight.Text = width.ToString();
					this.textBoxWidth.Text = height.ToString();
				}
				else
				{
					this.textBoxWidth.Text = width.ToString();
					this.textBoxHeight.Text = height.ToString();
				}
				this.textLock = false;
			}
		}

        /// <summary>
        /// Swaps width and height and turns the margins a quarter turn, in a direction set by the
        /// landscape button's state. With left 1, right 2, top 3, bottom 4, the landscape branch
        /// gives left 3, right 4, top 2, bottom 1, and the other branch turns those back to 1, 2,
        /// 3, 4.
        /// </summary>
        private void radioButtonPortrait_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			// All four margins are read before any box is written, since each box is both a source
			// and a target.
			string leftText = this.textBoxLeft.Text;
			string rightText = this.textBoxRight.Text;
			string topText = this.textBoxTop.Text;
			string bottomText = this.textBoxBottom.Text;

			string height = this.textBoxHeight.Text;
			this.textBoxHeight.Text = this.textBoxWidth.Text;
			this.textBoxWidth.Text = height;

			if (this.radioButtonLandscape.IsChecked.Value)
			{
				this.textBoxLeft.Text= topText;
				this.textBoxRight.Text = bottomText;
				this.textBoxTop.Text = rightText;
				this.textBoxBottom.Text = leftText;
			}
			else
			{
				this.textBoxLeft.Text = bottomText;
				this.textBoxRight.Text = topText;
				this.textBoxTop.Text = leftText;
				this.textBoxBottom.Text = rightText;
			}
		}

		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			this.comboBoxSize.Focus();
		}

		private void StiWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				// Marks the key handled so it is not processed further.
				e.Handled = true;
				this.Close();
			}
		}

		private void buttonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Close();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns 0 when the width box does not hold a number, since TryParse then leaves 0 in the
		/// value.
		/// </summary>
		public double PageWidth
		{
			get
			{
				double value = 0;
				double.TryParse(this.textBoxWidth.Text, out value);
				return value;
			}
		}

        public double PageHeight
		{
			get
			{
				double value = 0;
				double.TryParse(this.textBoxHeight.Text, out value);
				return value;
			}
		}

		/// <summary>
		/// Unlike PageWidth this uses double.Parse, so it throws on text that is not a number;
		/// buttonOk_Click sets DialogResult only once all four margin boxes parse.
		/// </summary>
		public StiMargins Margins
		{
			get
			{
				return new StiMargins(double.Parse(this.textBoxLeft.Text), double.Parse(this.textBoxRight.Text), double.Parse(this.textBoxTop.Text), double.Parse(this.textBoxBottom.Text));
			}
		}

		public StiPageOrientation PageOrientation
		{
			get
			{
                // Portrait only when the portrait button is checked; false or null gives
                // Landscape.
                return this.radioButtonPortrait.IsChecked.GetValueOrDefault() && radioButtonPortrait.IsChecked != null  ? StiPageOrientation.Portrait : StiPageOrientation.Landscape;
			}
		}

		/// <summary>
		/// Judged from the page's stored size, not from the text boxes, with the same either-way
		/// test as Scan. Unlike Scan, every match overwrites kind, so the last matching paper wins;
		/// with no match the result is Custom.
		/// </summary>
		public System.Drawing.Printing.PaperKind PaperKind
		{
			get
			{
				System.Drawing.Printing.PaperKind kind = System.Drawing.Printing.PaperKind.Custom;

				int width = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageWidth), 0);
				int height = (int)Math.Round(this.page.Unit.ConvertToHInches(this.page.PageHeight), 0);
				foreach (PaperSize paperSize in this.printerSetting.PaperSizes)
				{
					if (Math.Abs(paperSize.Width - width) < 10 && Math.Abs(paperSize.Height - height) < 10 ||
						   Math.Abs(paperSize.Height - width) < 10 && Math.Abs(paperSize.Width - height) < 10)
						kind = paperSize.Kind;
				}
				return kind;
			}
		}

		public bool IsPageOrientationChanged
		{
			get
			{
				// Compares the orientation the page had with the one chosen in the dialog.
				return this.page.Orientation != this.PageOrientation;
			}
		}
		#endregion

		/// <summary>
		/// Order matters: Name is set first because settings are keyed by it, InitializeComponent
		/// must run before Localize touches the controls, and page must be set before Scan reads
		/// it.
		/// </summary>
		public StiPageSizeWindow(StiPage page)
		{
            this.Name = StiWindowHelper.GetName(this);
			this.InitializeComponent();

			this.Localize();
			this.page = page;
            this.radioButtonPortrait.IsChecked = page.Orientation == StiPageOrientation.Portrait;
            this.radioButtonLandscape.IsChecked = page.Orientation == StiPageOrientation.Landscape;
			this.textBoxWidth.Text = page.PageWidth.ToString();
			this.textBoxHeight.Text = page.PageHeight.ToString();
			this.textBoxLeft.Text = page.Margins.Left.ToString();
			this.textBoxRight.Text= page.Margins.Right.ToString();
			this.textBoxTop.Text = page.Margins.Top.ToString();
			this.textBoxBottom.Text = page.Margins.Bottom.ToString();
			// Scan then sets the combo box text itself, to the matched name or to an empty string
			// before selecting the last entry.
			this.comboBoxSize.Items.Clear();
			this.comboBoxSize.Text = "Custom";

			this.Scan();

			StiSettings.Load();
            // Each stored value falls back to the control's current state when nothing is saved
            // for it.
            this.checkBoxScaleContent.IsChecked = StiSettings.GetBool(Name, "ScaleContent", this.checkBoxScaleContent.IsChecked.Value);
            this.radioButtonAll.IsChecked = StiSettings.GetBool(Name, "All", this.radioButtonAll.IsChecked.Value);
			this.radioButtonCurrentPage.IsChecked = StiSettings.GetBool(Name, "CurrentPage", this.radioButtonCurrentPage.IsChecked.Value);
            // A report of one page with no components gets the rebuild box disabled and unchecked;
            // otherwise its stored state is restored, and it is enabled only when the report is
            // not a document.
            if (this.page.Report.Pages.Count == 1 && this.page.Report.Pages[0].Components.Count == 0)
            {
                this.checkBoxRebuildReport.IsEnabled = false;
                this.checkBoxRebuildReport.IsChecked = false;
            }
            else
            {
                this.checkBoxRebuildReport.IsChecked = StiSettings.GetBool(Name, "RebuildReport", this.checkBoxRebuildReport.IsChecked.Value);
                this.checkBoxRebuildReport.IsEnabled = !this.page.Report.IsDocument;
            }
		}
	}
}
