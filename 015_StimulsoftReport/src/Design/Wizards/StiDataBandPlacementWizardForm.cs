/*
 * A WinForms dialog that fills a data band with text components for the columns the user picks and
 * orders. The constructor binds the column picker to the band's data source and restores the
 * header and footer choices from stored settings. Each check change in the column tree refreshes
 * the ordering list. On Ok, optional header and footer bands are inserted around the data band,
 * and each ordered column gets a text box in every band, side by side across the available width.
 * Any close stores the form settings and both checkbox states.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiDataBandPlacementWizardForm : Form
	{
		private IContainer components;
		private StiGroupLine glButtons;
		private Button btCancel;
		private Button btOk;
		#region Designer
		private StiColumnsSelection columnsSelection;
		#endregion

		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Designer generated code
		private StiGroupLine stiGroupLine1;
		private System.Windows.Forms.CheckBox checkBoxFooter;
		private System.Windows.Forms.CheckBox checkBoxHeader;
		private StiColumnsOrder columnsOrder;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.columnsSelection = new Stimulsoft.Report.Design.Wizards.StiColumnsSelection();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
			this.checkBoxHeader = new System.Windows.Forms.CheckBox();
			this.checkBoxFooter = new System.Windows.Forms.CheckBox();
			this.columnsOrder = new Stimulsoft.Report.Design.Wizards.StiColumnsOrder();
			this.glButtons.SuspendLayout();
			this.stiGroupLine1.SuspendLayout();
			this.SuspendLayout();
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btCancel,
																					this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 291);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(576, 40);
			this.glButtons.TabIndex = 3;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(494, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btOk.Location = new System.Drawing.Point(414, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// columnsSelection
			// 
			this.columnsSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.columnsSelection.CheckedDataSources = null;
			this.columnsSelection.Location = new System.Drawing.Point(4, 4);
			this.columnsSelection.Name = "columnsSelection";
			this.columnsSelection.SelectedDataSource = null;
			this.columnsSelection.Size = new System.Drawing.Size(284, 239);
			this.columnsSelection.TabIndex = 0;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.BackColor = System.Drawing.SystemColors.Control;
			this.stiGroupLine1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.checkBoxHeader,
																						this.checkBoxFooter});
			this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.stiGroupLine1.Location = new System.Drawing.Point(0, 243);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(576, 48);
			this.stiGroupLine1.TabIndex = 2;
			// 
			// checkBoxHeader
			// 
			this.checkBoxHeader.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxHeader.Location = new System.Drawing.Point(8, 8);
			this.checkBoxHeader.Name = "checkBoxHeader";
			this.checkBoxHeader.Size = new System.Drawing.Size(328, 16);
			this.checkBoxHeader.TabIndex = 0;
			this.checkBoxHeader.Text = "Header";
			// 
			// checkBoxFooter
			// 
			this.checkBoxFooter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxFooter.Location = new System.Drawing.Point(8, 24);
			this.checkBoxFooter.Name = "checkBoxFooter";
			this.checkBoxFooter.Size = new System.Drawing.Size(328, 16);
			this.checkBoxFooter.TabIndex = 1;
			this.checkBoxFooter.Text = "Footer";
			// 
			// columnsOrder
			// 
			this.columnsOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.columnsOrder.Location = new System.Drawing.Point(290, 4);
			this.columnsOrder.Name = "columnsOrder";
			this.columnsOrder.SelectedColumns = null;
			this.columnsOrder.Size = new System.Drawing.Size(284, 207);
			this.columnsOrder.TabIndex = 1;
			// 
			// StiDataBandPlacementWizardForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(576, 331);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.columnsOrder,
																		  this.stiGroupLine1,
																		  this.columnsSelection,
																		  this.glButtons});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiDataBandPlacementWizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Wizard";
			this.Closed += new System.EventHandler(this.StiDataBandPlacementWizardForm_Closed);
			this.glButtons.ResumeLayout(false);
			this.stiGroupLine1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The band that receives the generated text boxes; the constructor dereferences it at
		/// once, so it must not be null.
		/// </summary>
		Report.Components.StiDataBand dataBand = null;

		public StiDataBandPlacementWizardForm(Report.Components.StiDataBand dataBand)
		{
			InitializeComponent();

			this.dataBand = dataBand;
			columnsSelection.SelectedDataSource = dataBand.DataSource;
			// Keeps the ordering list in step with the checked columns.
			columnsSelection.tvColumns.AfterCheck += new TreeViewEventHandler(columnsSelection_AfterCheck);

			if (!DesignMode)Localize();

			// Settings are loaded before GetBool so the stored choices are read; with no stored
			// entry the designer's unchecked state is kept.
			StiSettings.Load();
			StiFormSettings.Load(this);

			checkBoxHeader.Checked = StiSettings.GetBool(Name, "Header", checkBoxHeader.Checked);
			checkBoxFooter.Checked = StiSettings.GetBool(Name, "Footer", checkBoxFooter.Checked);

			if (!DesignMode)Icon = StiAppIcons.GetDesignerIcon();
		}


		private void Localize()
		{
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

			this.Text = StiLocalization.Get("Components", "StiDataBand");
			this.checkBoxHeader.Text = StiLocalization.Get("Components", "StiHeaderBand");
			this.checkBoxFooter.Text = StiLocalization.Get("Components", "StiFooterBand");
		}

		#region Methods
		/// <summary>
		/// When converted is true, the value is first turned into the page's unit via
		/// ConvertFromHInches, then snapped with the page grid size and the report's AlignToGrid
		/// flag.
		/// </summary>
		private double AlignToMaxGrid(Report.Components.StiPage page, double value, bool converted)
		{
			if (converted)value = page.Unit.ConvertFromHInches(value);
			return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
		}

		/// <summary>
		/// Callers here pass false because the widths already come from the page or the parent
		/// container.
		/// </summary>
		private double AlignToGrid(Report.Components.StiPage page, double value, bool converted)
		{
			if (converted)value = page.Unit.ConvertFromHInches(value);
			return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
		}
		#endregion


		/// <summary>
		/// Replaces the ordering list's columns with the full current selection on every check or
		/// uncheck.
		/// </summary>
		private void columnsSelection_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			columnsOrder.SelectedColumns = columnsSelection.Columns;
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			Close();
			DialogResult = DialogResult.Cancel;
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			#region Variables
			// The order of these nodes sets the left-to-right order of the generated columns.
			TreeNodeCollection orderedColumns = this.columnsOrder.OrderedColumns.Nodes;
			string bandSource = StiNameValidator.CorrectName(this.dataBand.DataSourceName);
			// A band placed directly on a page uses the page's column width; inside a container it
			// uses the container's width.
			double width = (this.dataBand.Parent is Report.Components.StiPage) ? this.dataBand.Page.GetColumnWidth() : this.dataBand.Parent.Width;
			#endregion

			Report.Components.StiHeaderBand headerBand = null;
			if (checkBoxHeader.Checked)
			{
				headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as Report.Components.StiHeaderBand;
                // The name is prefixed with the localized band name or "Header", plus the cleaned
                // data source name; CreateName then makes it unique in the report.
                string headerBandName = this.dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + bandSource : "Header" + bandSource;
				headerBand.Name = StiNameCreation.CreateName(this.dataBand.Report, StiNameValidator.CorrectName(headerBandName), false, false, true);
				
				// 30 is converted into page units and aligned to the grid, giving the band's
				// height.
				headerBand.Height = this.AlignToMaxGrid(this.dataBand.Page, 30, true);
				int index = this.dataBand.Parent.Components.IndexOf(this.dataBand);
				// Inserting at the data band's own index puts the header directly before it.
				this.dataBand.Parent.Components.Insert(index, headerBand);
            }

			Report.Components.StiFooterBand footerBand = null;
			if (checkBoxFooter.Checked)
			{
				footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as Report.Components.StiFooterBand;
                string footerBandName = this.dataBand.Report.Info.GenerateLocalizedName ? footerBand.LocalizedName + bandSource : "Footer" + bandSource;
				footerBand.Name = StiNameCreation.CreateName(this.dataBand.Report, StiNameValidator.CorrectName(footerBandName), false, false, true);
				
				footerBand.Height = this.AlignToMaxGrid(this.dataBand.Page, 30, true);
				// The index is read again because an inserted header shifts the data band down by
				// one; index + 1 places the footer directly after it.
				int index = this.dataBand.Parent.Components.IndexOf(this.dataBand);
				this.dataBand.Parent.Components.Insert(index + 1, footerBand);
			}

			// Each column starts with an equal share, e.g. width 19 and three columns gives 19 / 3
			// ≈ 6.33 before grid alignment.
			double colWidth = this.AlignToGrid(this.dataBand.Page, (width / orderedColumns.Count), false);
			if (!(this.dataBand.Parent is Report.Components.StiPage))
			{
				colWidth = this.AlignToGrid(this.dataBand.Page, (width / orderedColumns.Count), false);
			}

			double left = 0;
			int i = 1;

			foreach (TreeNode node in orderedColumns)
			{
				// The last column takes whatever width is left, so rounding does not leave a gap
				// or overflow. If the first two aligned to 6.4 each, the last gets 19 - 12.8 =
				// 6.2. A result of zero or less falls back to one grid step.
				if (i == orderedColumns.Count)
				{
					colWidth = this.AlignToGrid(this.dataBand.Page, width - left, false);
					if (colWidth <= 0)colWidth = this.dataBand.Page.GridSize;
				}
                #region create HeaderBand textbox
				if (checkBoxHeader.Checked)
				{
					Report.Components.StiText headerBandText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as Report.Components.StiText;
					headerBandText.VertAlignment = StiVertAlignment.Center;
					headerBandText.Font = new Font("Arial", 10, FontStyle.Bold);

                    string headerTextName = this.dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + node.Text : "Header" + node.Text;
					headerBandText.Name = StiNameCreation.CreateName(this.dataBand.Report, StiNameValidator.CorrectName(headerTextName), false, false, true);
					headerBandText.Top = 0;
					headerBandText.Left = left;
					headerBandText.Width = colWidth;
					headerBandText.Height = headerBand.Height;
					// The header caption is the column's alias when the Tag path resolves in the
					// dictionary. Otherwise it is the node text after its last dot, so
					// "Customers.Name" shows "Name"; text without a dot is used as is.
					int point = node.Text.LastIndexOf('.');

					StiDataColumn stiColumn = StiDataBuilder.GetColumnFromPath(node.Tag as string, this.dataBand.Report.Dictionary);
					if (stiColumn != null)
					{
						headerBandText.Text = stiColumn.Alias;
					}
					else
					{
						if (point == -1)
						{
							headerBandText.Text = node.Text;
						}
						else
						{
							headerBandText.Text = node.Text.Substring(point + 1);
						}
					}

					headerBand.Components.Add(headerBandText);
				}
                #endregion
                #region create DataBand textbox
				Report.Components.StiText dataBandText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as Report.Components.StiText;
                string dataBandTextName = this.dataBand.Report.Info.GenerateLocalizedName ? this.dataBand.LocalizedName + node.Text : "Data" + node.Text;
				dataBandText.Name = StiNameCreation.CreateName(this.dataBand.Report, StiNameValidator.CorrectName(dataBandTextName), false, false, true);
				dataBandText.VertAlignment = StiVertAlignment.Center;
				dataBandText.Top = 0;
				dataBandText.Left = left;
				dataBandText.Width = colWidth;
				dataBandText.Height = this.dataBand.Height;

				// Wrapping the Tag path in braces makes the text an expression that prints the
				// column's value for each row.
				dataBandText.Text = "{" + node.Tag + "}";
				this.dataBand.Components.Add(dataBandText);
                #endregion

				if (checkBoxFooter.Checked)
				{
					Report.Components.StiText footerDataBandText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as Report.Components.StiText;
					footerDataBandText.VertAlignment = StiVertAlignment.Center;
					// Footer cells are right-aligned and bold, and start empty for the user to
					// fill.
					footerDataBandText.HorAlignment = StiTextHorAlignment.Right;
					footerDataBandText.Font = new Font("Arial", 10, FontStyle.Bold);

					string footerTextName = this.dataBand.Report.Info.GenerateLocalizedName ? footerBand.LocalizedName + node.Text : "Footer" + node.Text;
					footerDataBandText.Name = StiNameCreation.CreateName(this.dataBand.Report, StiNameValidator.CorrectName(footerTextName), false, false, true);
					footerDataBandText.Top = 0;
					footerDataBandText.Left = left;
					footerDataBandText.Width = colWidth;
					footerDataBandText.Height = footerBand.Height;

					footerBand.Components.Add(footerDataBandText);
				}

				// Moves the next column's start to the right edge of this one, so header, data and
				// footer cells stay aligned.
				left += colWidth;
				i++;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Runs on every close, whether by Ok or Cancel: it reloads the settings store, updates
		/// this form's entries and writes them back.
		/// </summary>
		private void StiDataBandPlacementWizardForm_Closed(object sender, System.EventArgs e)
		{
			StiSettings.Load();
			StiFormSettings.Save(this);

			StiSettings.Set(Name, "Header", checkBoxHeader.Checked);
			StiSettings.Set(Name, "Footer", checkBoxFooter.Checked);

			StiSettings.Save();
		}
	}
}
