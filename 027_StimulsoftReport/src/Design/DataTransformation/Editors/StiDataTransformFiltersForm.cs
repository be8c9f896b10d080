/*
 * Lets the user edit a data transformation's filter rules, with one group panel per column. The
 * constructor builds the controls, loads the combo items, adds the empty-state placeholder and
 * then calls ReadFilters, which loads the existing rules into groups. Adding a condition goes
 * through the column menu, and a group whose last row is removed is taken out of the panel. On OK,
 * WriteFilters writes changed groups back in place, drops the rules of groups that were loaded and
 * then emptied, and applies the And/Or choice. The two key sets are filled on read and consulted
 * by the menu and by the write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dashboard.Table;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.DataTransformation.Editors
{
	public class StiDataTransformFiltersForm : StiForm
	{
		#region Fields
		/// <summary>
		/// Keys of the columns whose rules were loaded into a group; WriteFilters uses this set to
		/// delete the rules of any such column whose group no longer exists.
		/// </summary>
		private readonly HashSet<string> readColumnKeys = new HashSet<string>();
		/// <summary>
		/// Columns that have rules but cannot be shown: they do not resolve to a data column, or a
		/// rule was rejected. Their menu items are disabled and WriteFilters leaves their rules
		/// alone, apart from the final operation pass.
		/// </summary>
		private readonly HashSet<string> lockedColumnKeys = new HashSet<string>();

		private IStiDesignerBase designer;
		private StiDataTransformation transformation;
		private StiNoFieldControl noFiltersControl;
		/// <summary>
		/// True only when at least one rule existed and every rule used Or, so that switching back
		/// to And still rewrites every rule on save.
		/// </summary>
		private bool isColumnsOrOnRead;
		#endregion

		#region Properties
		/// <summary>
		/// Rebuilt from the panel's current child controls on every access, so it reflects groups
		/// added or removed since the last call.
		/// </summary>
		private List<StiDataTransformFilterGroupPanel> Groups
		{
			get
			{
				return panelGroups.Controls.OfType<StiDataTransformFilterGroupPanel>().ToList();
			}
		}
		#endregion

		#region Methods
		private void Localize()
		{
			this.Text = Loc.Get("Wizards", "Filters");

			this.buttonAddFilter.Text = Loc.Get("FormBand", "AddFilter");
			this.buttonOk.Text = Loc.Get("Buttons", "Ok");
			this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
			this.labelOperation.Text = Loc.GetMain("Operation");
			// The label is sized to its localized text and right-aligned 8 scaled pixels left of
			// the combo.
			this.labelOperation.Width = TextRenderer.MeasureText(labelOperation.Text, labelOperation.Font).Width;
			this.labelOperation.Left = this.comboBoxOperation.Left - this.labelOperation.Width - StiScaleUI.I8;
			this.comboBoxOperation.BeginUpdate();
			// Item order is significant: index 0 means And and index 1 means Or, both on read and
			// on write.
			this.comboBoxOperation.Items.Add(Loc.GetEnum("StiFilterModeAnd"));
			this.comboBoxOperation.Items.Add(Loc.GetEnum("StiFilterModeOr"));
			this.comboBoxOperation.EndUpdate();
		}

		private List<StiDataTransformationColumn> GetColumns()
		{
			return this.transformation.Columns.ToList().OfType<StiDataTransformationColumn>().ToList();
		}

		private StiDataColumn GetDataColumn(StiDataTransformationColumn column)
		{
			// Yields null when the expression does not resolve to a plain StiDataColumn.
			var dataColumn = StiDataExpressionHelper.GetDataColumnFromExpression(this.transformation, column.Expression);
			return dataColumn as StiDataColumn;
		}

		private string GetPath(StiDataColumn dataColumn)
		{
			// Builds "Source.Column"; rules with no key are matched by this path.
			if (dataColumn != null)
				return dataColumn.DataSource.Name + "." + dataColumn.Name;

			return null;
		}

		private bool IsColumnEditable(StiDataTransformationColumn column)
		{
			return GetDataColumn(column) != null && !this.lockedColumnKeys.Contains(column.Key);
		}

		/// <summary>
		/// Requires a column that resolves to a data column, because DataSource is dereferenced.
		/// ReadFilters and the enabled menu items both check this before calling.
		/// </summary>
		private StiDataTransformFilterGroupPanel CreateGroup(StiDataTransformationColumn column)
		{
			var dataColumn = GetDataColumn(column);
			var path = GetPath(dataColumn);
			var columnType = column.Type;
			var items = new List<string>();

			var dataTable = StiDataPicker.GetFromCache(dataColumn.DataSource);
			// Looks the column up by path in the cached table. If the table is not cached or lacks
			// the column, the declared type and an empty value list are kept.
			var columnIndex = dataTable == null ? -1 : dataTable.Columns.IndexOf(path);
			if (columnIndex != -1)
			{
				columnType = dataTable.Columns[columnIndex].DataType;
				items = GetColumnItems(dataTable, columnIndex, columnType);
			}
			
			var group = new StiDataTransformFilterGroupPanel(this.designer, column, path, columnType, items);
			group.RowsChanged += Group_RowsChanged;

			return group;
		}

		/// <summary>
		/// Collects the distinct non-null values, sorts them with StiDataFilterComparer and turns
		/// them into filter strings. It drops blanks and applies Distinct again, because different
		/// values can format to the same string.
		/// </summary>
		private List<string> GetColumnItems(DataTable dataTable, int columnIndex, System.Type columnType)
		{
			var values = dataTable
				.AsEnumerable()
				.Select(r => r[columnIndex])
				.Where(v => v != null && v != DBNull.Value)
				.Distinct()
				.OrderBy(v => v, new StiDataFilterComparer())
				.Select(v => new StiTableElementSortFilterMenuItem(v, columnType).FilterString)
				.Where(s => !string.IsNullOrWhiteSpace(s))
				.Distinct();

			return values.ToList();
		}

		private void ReadFilters()
		{
			this.panelGroups.SuspendLayout();

			var columns = GetColumns();
			foreach (var column in columns)
			{
				var dataColumn = GetDataColumn(column);
				var path = GetPath(dataColumn);
				// Matches rules by key first; rules without a key fall back to matching on the
				// column path.
				var rules = this.transformation.Filters
					.Where(r => r.Key == column.Key || (r.Key == null && path != null && r.Path == path))
					.ToList();

				if (rules.Count == 0)
					continue;

				// The rules exist but cannot be edited here, so the column is locked and its rules
				// stay untouched.
				if (dataColumn == null)
				{
					this.lockedColumnKeys.Add(column.Key);
					continue;
				}

				var group = CreateGroup(column);
				// The group's on/off state is taken from the first matching rule only.
				group.IsFilterOn = rules[0].IsEnabled;

				// All stops at the first rule the group rejects. The partly filled group is then
				// discarded and the column is locked rather than shown incomplete.
				if (!rules.All(group.AddCondition))
				{
					group.Dispose();
					this.lockedColumnKeys.Add(column.Key);
				}
				else
				{
					AddGroup(group);
					this.readColumnKeys.Add(column.Key);
				}
			}

			// For example, rules [Or, Or] select index 1, while [Or, And] or no rules at all
			// select index 0.
			this.isColumnsOrOnRead = this.transformation.Filters.Count > 0 && 
				this.transformation.Filters.All(r => r.Operation == StiDataFilterOperation.Or);
			this.comboBoxOperation.SelectedIndex = this.isColumnsOrOnRead ? 1 : 0;

			this.panelGroups.ResumeLayout();

			UpdateState();
		}
		
		private void AddGroup(StiDataTransformFilterGroupPanel group)
		{
			this.panelGroups.Controls.Add(group);
			SortGroups();
		}

		private void SortGroups()
		{
			var columns = GetColumns();
			var groups = Groups
				.OrderBy(g => columns.IndexOf(g.Column))
				.ToList();

			for (var index = 0; index < groups.Count; index++)
			{
				// Child indexes are assigned in reverse. With three groups, the first column's
				// group gets index 2 and the last column's group gets index 0.
				this.panelGroups.Controls.SetChildIndex(groups[index], groups.Count - 1 - index);
			}
		}

		private void AddCondition(StiDataTransformationColumn column)
		{
			// Each column has at most one group, so a new condition reuses the existing group.
			var group = Groups.FirstOrDefault(g => g.Column == column);
			if (group == null)
			{
				group = CreateGroup(column);
				AddGroup(group);
			}

			group.AddCondition(null);
			this.panelGroups.ScrollControlIntoView(group);
		}

		private void CreateNoFiltersControl()
		{
			var imageFilter = StiReportDesignImages.Actions.Filter(StiImageSize.Size36);
			var imageFilterDisabled = ImageHelper.CreateGrayScaleImage(imageFilter);
			var message = Loc.Get("FormBand", "NoFilters");
			this.noFiltersControl = new StiNoFieldControl(this.panelContent.Width,
			                                              this.panelContent.Height,
			                                              false,
			                                              imageFilterDisabled,
			                                              null,
			                                              message) { Dock = DockStyle.Fill, Visible = false };

			this.panelContent.Controls.Add(this.noFiltersControl);
		}

		private void UpdateState()
		{
			// Every group shows its gutter as soon as any group has more than one row. The
			// operation selector appears only with two or more groups.
			var groups = Groups;
			
			this.noFiltersControl.Visible = groups.Count == 0;
			this.panelGroups.Visible = groups.Count > 0;

			var hasMultipleConditions = groups.Any(g => g.RowCount > 1);
			foreach (var group in groups)
			{
				group.IsGutterVisible = hasMultipleConditions;
			}

			var allowOperation = groups.Count > 1;
			this.labelOperation.Visible = allowOperation;
			this.comboBoxOperation.Visible = allowOperation;
		}

		private void WriteFilters()
		{
			var isOrColumnsOn = this.comboBoxOperation.SelectedIndex == 1;
			var operation = isOrColumnsOn ? StiDataFilterOperation.Or : StiDataFilterOperation.And;
			
			var groups = Groups;
			foreach (var group in groups)
			{
				// The old and new rule sets for this column are compared without regard to order;
				// when they match, the original rule objects and their positions are kept.
				var oldRules = this.transformation.Filters.Where(group.IsColumnRule).ToList();
				var newRules = group.GetRules(operation);

				if (IsSameRules(oldRules, newRules))
					continue;

				// Replacements are inserted where the column's first old rule was. For example,
				// [A1, B1, A2] becomes [A1', A2', B1], while a column with no old rules has its
				// rules appended.
				var startIndex = oldRules.Count > 0 ? this.transformation.Filters.IndexOf(oldRules[0]) : -1;
				this.transformation.Filters.RemoveAll(group.IsColumnRule);
				if (startIndex == -1)
				{
					this.transformation.Filters.AddRange(newRules);
				}
				else
				{
					this.transformation.Filters.InsertRange(startIndex, newRules);
				}
			}

			// remove filters by columns if grids is empty
			var removedColumnKeys = this.readColumnKeys
				.Where(k => groups.All(g => g.Column.Key != k))
				.ToList();

			// The same key-or-path matching as ReadFilters is used. Locked columns are never in
			// readColumnKeys, so their rules survive.
			foreach (var column in GetColumns().Where(c => removedColumnKeys.Contains(c.Key)))
			{
				var path = GetPath(GetDataColumn(column));
				this.transformation.Filters.RemoveAll(r => r.Key == column.Key || (r.Key == null && r.Path == path));
			}

			// apply operation to all rules
			if (isOrColumnsOn || this.isColumnsOrOnRead)
			{
				// Every rule is rewritten here, including those of locked columns. Reading all-Or
				// and then choosing And turns every rule to And. When both flags are false, other
				// rules keep their operation.
				foreach (var rule in this.transformation.Filters)
				{
					rule.Operation = operation;
				}
			}
		}

		private bool IsSameRules(List<StiDataFilterRule> rules1, List<StiDataFilterRule> rules2)
		{
			return GetRulesCode(rules1) == GetRulesCode(rules2);
		}

		/// <summary>
		/// Builds an order-independent signature of the rules. Key and Operation are not part of
		/// it, so a change of operation alone is applied only by the final pass in WriteFilters.
		/// </summary>
		private string GetRulesCode(List<StiDataFilterRule> rules)
		{
			var rowValues = rules.Select(r => $"{r.Path}|{r.Condition}|{r.Value}|{r.Value2}|{r.IsEnabled}|{r.IsExpression}");
			var comparer = StringComparer.Ordinal;
			var sorted = rowValues.OrderBy(c => c, comparer);
			return string.Join("\n", sorted);
		}
		#endregion

		#region overrides
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// The initial size becomes the minimum, so the form can grow but never shrink below
			// its layout.
			this.MinimumSize = this.Size;
		}
		#endregion

		#region Handlers
		private void ButtonAddFilter_Click(object sender, System.EventArgs e)
		{
			var contextMenu = new StiContextMenu
			{
				IsDarkMode = StiUX.IsDark,
				CloseOnClick = true
			};

			// Adds one menu item per column, labeled with the alias or else the name. The item is
			// disabled when the column cannot be resolved or is locked.
			foreach (var column in GetColumns())
			{
				var item = new StiContextMenuItem()
				{
					Text = string.IsNullOrEmpty(column.Alias) ? column.Name : column.Alias,
					Enabled = IsColumnEditable(column)
				};
				item.Click += (s, args) => AddCondition(column);
				contextMenu.Items.Add(item);
			}

			// Opens the menu just below the button's bottom-left corner.
			contextMenu.Show(this.buttonAddFilter.PointToScreen(new Point(0, this.buttonAddFilter.Height)));
		}

		private void Group_RowsChanged(object sender, System.EventArgs e)
		{
			var group = (StiDataTransformFilterGroupPanel)sender;
			// The Contains check keeps repeated notifications from removing the same group twice.
			if (group.RowCount == 0 && this.panelGroups.Controls.Contains(group))
			{
				this.panelGroups.Controls.Remove(group);
				// Disposal is posted for later because the group is still raising this event.
				BeginInvoke((System.Action)group.Dispose);
			}

			UpdateState();
		}

		private void ButtonOk_Click(object sender, System.EventArgs e)
		{
			// The rules are written back only on OK. Cancel closes the form without changing the
			// transformation.
			WriteFilters();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelTop;
		private StiButton buttonAddFilter;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelGroups;
		private StiLabel labelOperation;
		private StiComboBox comboBoxOperation;
		private StiButtonPanel stiGroupLine1;
		private StiButton buttonOk;
		private StiButton buttonCancel;
		private StiToolButton separatorButtons;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTop = new System.Windows.Forms.Panel();
			this.buttonAddFilter = new StiButton();
			this.panelContent = new System.Windows.Forms.Panel();
			this.panelGroups = new System.Windows.Forms.Panel();
			this.labelOperation = new StiLabel();
			this.comboBoxOperation = new StiComboBox();
			this.stiGroupLine1 = new StiButtonPanel();
			this.buttonOk = new StiButton();
			this.separatorButtons = new StiToolButton();
			this.buttonCancel = new StiButton();
			this.panelTop.SuspendLayout();
			this.panelContent.SuspendLayout();
			this.stiGroupLine1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.labelOperation);
			this.panelTop.Controls.Add(this.comboBoxOperation);
			this.panelTop.Controls.Add(this.buttonAddFilter);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Margin = new System.Windows.Forms.Padding(4);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(1336, 74);
			this.panelTop.TabIndex = 0;
			// 
			// buttonAddFilter
			// 
			this.buttonAddFilter.AutoWidth = true;
			this.buttonAddFilter.Location = new System.Drawing.Point(24, 16);
			this.buttonAddFilter.Name = "buttonAddFilter";
			this.buttonAddFilter.Size = new System.Drawing.Size(150, 50);
			this.buttonAddFilter.TabIndex = 0;
			this.buttonAddFilter.Text = "Add Filter";
			this.buttonAddFilter.Click += new System.EventHandler(this.ButtonAddFilter_Click);
			// 
			// labelOperation
			// 
			this.labelOperation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.labelOperation.Location = new System.Drawing.Point(1010, 16);
			this.labelOperation.Name = "labelOperation";
			this.labelOperation.Size = new System.Drawing.Size(140, 50);
			this.labelOperation.TabIndex = 1;
			this.labelOperation.Text = "Operation";
			this.labelOperation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelOperation.Visible = false;
			// 
			// comboBoxOperation
			// 
			this.comboBoxOperation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOperation.FormattingEnabled = true;
			this.comboBoxOperation.Location = new System.Drawing.Point(1168, 16);
			this.comboBoxOperation.Name = "comboBoxOperation";
			this.comboBoxOperation.Size = new System.Drawing.Size(144, 50);
			this.comboBoxOperation.TabIndex = 2;
			this.comboBoxOperation.Visible = false;
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add(this.panelGroups);
			this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelContent.Location = new System.Drawing.Point(0, 74);
			this.panelContent.Margin = new System.Windows.Forms.Padding(4);
			this.panelContent.Name = "panelContent";
			this.panelContent.Padding = new System.Windows.Forms.Padding(24, 8, 24, 8);
			this.panelContent.Size = new System.Drawing.Size(1336, 609);
			this.panelContent.TabIndex = 1;
			// 
			// panelGroups
			// 
			this.panelGroups.AutoScroll = true;
			this.panelGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGroups.Location = new System.Drawing.Point(24, 8);
			this.panelGroups.Margin = new System.Windows.Forms.Padding(4);
			this.panelGroups.Name = "panelGroups";
			this.panelGroups.Padding = new System.Windows.Forms.Padding(0);
			this.panelGroups.Size = new System.Drawing.Size(1288, 601);
			this.panelGroups.TabIndex = 0;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Controls.Add(this.buttonOk);
			this.stiGroupLine1.Controls.Add(this.separatorButtons);
			this.stiGroupLine1.Controls.Add(this.buttonCancel);
			this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.stiGroupLine1.Location = new System.Drawing.Point(0, 683);
			this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(4);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(1336, 100);
			this.stiGroupLine1.TabIndex = 3;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonOk.Location = new System.Drawing.Point(996, 24);
			this.buttonOk.Margin = new System.Windows.Forms.Padding(4);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(150, 52);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.ButtonOk_Click);
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(1146, 24);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(16, 52);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonCancel.Location = new System.Drawing.Point(1162, 24);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(150, 52);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// StiDataTransformFiltersForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(1336, 783);
			this.Controls.Add(this.panelContent);
			this.Controls.Add(this.stiGroupLine1);
			this.Controls.Add(this.panelTop);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiDataTransformFiltersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filters";
			this.panelTop.ResumeLayout(false);
			this.panelContent.ResumeLayout(false);
			this.stiGroupLine1.ResumeLayout(false);
			this.stiGroupLine1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		#region Ctors
		/// <summary>
		/// The steps must stay in this order: the controls must exist before Localize, and the
		/// placeholder must exist before ReadFilters, whose UpdateState sets its visibility.
		/// </summary>
		public StiDataTransformFiltersForm(IStiDesignerBase designer, StiDataTransformation transformation)
		{
			StiFormExt.InitializeNetCoreFont(this);
			this.DoubleBuffered = true;

			InitializeComponent();
			
			this.designer = designer;
			this.transformation = transformation;

			Localize();
			CreateNoFiltersControl();
			ReadFilters();
		}
		#endregion

	}
}
