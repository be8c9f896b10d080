/*
 * Builds the sub-items of an expression drop-down button for a data-transformation editor, working
 * on whichever column the column list has selected. CreateItems clears the menu and adds the
 * column actions, a Field picker and a group of function items. The Field picker fills its
 * sub-menus only when they open: it lists either the columns of the single other data source, or
 * the data sources, each of which opens onto its own columns. Picking a column or function
 * rewrites the expression text box and then has the editor form refresh its view. Add, duplicate,
 * rename and remove go through the transformation's column collection or the column list.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Editors
{
	public class StiDataTransformationExpressionMenu
	{
		protected StiDataTransformationColumn Column
		{
			get
			{
				// Null when nothing is selected in the column list; GetFuncs returns no functions
				// in that case.
				return this.ColumnList.SelectedDataColumnItem;
			}
		}

		protected StiDataTransformation Transformation
		{
			get
			{
				return this.EditorForm.Transformation;
			}
		}

		protected StiReport Report
		{
			get
			{
				// Null when the transformation has no dictionary; UseAliases and
				// CreateFieldMenuItem check for this before using the report.
				if (this.Transformation.Dictionary == null)
				{
					return null;
				}
				return this.Transformation.Dictionary.Report;
			}
		}

		protected StiDataTransformationEditorForm EditorForm
		{
			get;
		}

		protected ButtonItem ExpressionMenu
		{
			get;
		}

		protected TextBox ExpressionTextBox
		{
			get;
		}

		protected StiDataTransformationColumnListBox ColumnList
		{
			get;
		}

		protected bool? UseAliases
		{
			get
			{
				if (this.Report == null)
				{
					return null;
				}
				// Null when there is no report or no designer; callers use
				// GetValueOrDefault(false), so null behaves as false.
				return this.Report.Designer == null ? null : new bool?(this.Report.Designer.UseAliases);
			}
		}

		protected string LocField
		{
			get
			{
				// Used as the Field button's label and also as a marker in
				// MenuItemDataColumn_Click, to tell that button apart from data-source items whose
				// Tag is also a StiDataSource.
				return Loc.Get("PropertyMain", "Field");
			}
		}

		public StiDataTransformationExpressionMenu(ButtonItem expressionMenu, TextBox expressionTextBox, StiDataTransformationEditorForm editorForm, StiDataTransformationColumnListBox list)
		{
			this.ExpressionMenu = expressionMenu;
			this.ExpressionTextBox = expressionTextBox;
			this.EditorForm = editorForm;
			this.ColumnList = list;
		}

		public virtual void CreateItems()
		{
			// Visibility and checked state are computed when the items are created, so the menu
			// must be rebuilt after the selection or expression changes; clearing first keeps
			// repeated calls from duplicating items.
			this.ExpressionMenu.SubItems.Clear();
			this.CreateNewDimensionMenuItem();
			this.CreateNewMeasureMenuItem();
			this.CreateDuplicateFieldMenuItem();
			this.CreateEditExpressionMenuItem();
			this.CreateRenameMenuItem();
			this.CreateRemoveFieldMenuItem();
			this.CreateFieldMenuItem();
			this.CreateFuncMenuItems();
		}

		protected virtual void CreateNewDimensionMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Dashboard", "NewDimension"),
				Image = StiReportDesignImages.Actions.NewDimension()
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				StiDataColumnsCollection columns = this.Transformation.Columns;
				StiDataTransformationColumn stiDataTransformationColumn = new StiDataTransformationColumn()
				{
					Name = this.GetNewColumnName(Loc.Get("PropertyMain", "Column")),
					Mode = StiDataTransformationMode.Dimension,
					Type = typeof(object)
				};
				columns.Add(stiDataTransformationColumn);
				// Reloads the form so the list contains the new column; LastItem assumes the new
				// column was appended at the end.
				this.EditorForm.ReadPropertiesFromTransformation();
				this.ColumnList.SelectedDataColumnItem = this.ColumnList.LastItem();
				this.ExpressionTextBox.Focus();
				this.ExpressionTextBox.Select(0, 0);
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		protected virtual void CreateNewMeasureMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Dashboard", "NewMeasure"),
				Image = StiReportDesignImages.Actions.NewMeasure()
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				StiDataColumnsCollection columns = this.Transformation.Columns;
				StiDataTransformationColumn stiDataTransformationColumn = new StiDataTransformationColumn()
				{
					Name = this.GetNewColumnName(Loc.Get("PropertyMain", "Column")),
					Expression = "Sum()",
					Mode = StiDataTransformationMode.Measure,
					Type = typeof(decimal)
				};
				columns.Add(stiDataTransformationColumn);
				this.EditorForm.ReadPropertiesFromTransformation();
				this.ColumnList.SelectedDataColumnItem = this.ColumnList.LastItem();
				this.ExpressionTextBox.Focus();
				// Index 4 puts the caret between the parentheses of "Sum()" (S,u,m,( are positions
				// 0 to 3), ready for a column name.
				this.ExpressionTextBox.Select(4, 0);
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		protected virtual void CreateFuncMenuItems()
		{
			IEnumerable<string> funcs = this.GetFuncs();
			if (funcs == null)
			{
				return;
			}
			// Counts function items only so that the first one starts a separator group.
			int num = 0;
			string function = StiExpressionHelper.GetFunction(this.ExpressionTextBox.Text);
			foreach (string func in funcs)
			{
				// Case-insensitive match against the expression's current function, so a text of
				// "sum(Price)" would check and bold an item tagged "Sum".
				bool flag = (function == null ? false : Funcs.ToLowerCase(func) == Funcs.ToLowerCase(function));
				ButtonItem buttonItem = new ButtonItem()
				{
					AutoCollapseOnClick = false,
					AutoCheckOnClick = true,
					BeginGroup = num == 0,
					Checked = flag,
					FontBold = flag,
					HotFontBold = flag,
					Text = StiFuncLoc.Localize(func),
					Tag = func
				};
				buttonItem.Click += new EventHandler((object sender, EventArgs args) => {
					ButtonItem senderMenuItem = sender as ButtonItem;
					// The parent's sub-items are the whole expression menu, so every other item,
					// action buttons included, is unchecked and unbolded.
					senderMenuItem.Parent.SubItems.Cast<ButtonItem>().Where<ButtonItem>((ButtonItem b) => b != senderMenuItem).ToList<ButtonItem>().ForEach((ButtonItem b) => {
						ButtonItem otherItem = b;
						bool isChecked = false;
						otherItem.HotFontBold = isChecked;
						otherItem.FontBold = isChecked;
						b.Checked = isChecked;
					});
					senderMenuItem.FontBold = true;
					senderMenuItem.HotFontBold = true;
					string tag = (string)senderMenuItem.Tag;
					this.ExpressionTextBox.Text = StiExpressionHelper.ReplaceFunction(this.ExpressionTextBox.Text, tag);
					this.ExpressionTextBox.Select(0, 0);
					// The menu stays open (AutoCollapseOnClick is false), so the moved check mark
					// stays visible while the preview refreshes.
					this.EditorForm.RefreshElementView();
				});
				this.ExpressionMenu.SubItems.Add(buttonItem);
				num++;
			}
		}

		protected virtual void CreateFieldMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = this.LocField,
				Visible = this.ColumnList.SelectedDataColumnItem != null,
				BeginGroup = true,
				Tag = (object)(this.Report != null && this.Report.Dictionary.DataSources.ToList().Count<StiDataSource>((StiDataSource d) => d != this.Transformation) == 1 ? this.Report.Dictionary.DataSources.ToList().FirstOrDefault<StiDataSource>((StiDataSource d) => d != this.Transformation) : null)
			};
			if (buttonItem.Tag is StiDataSource)
			{
				buttonItem.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.MenuItemDataSource_PopupOpen);
			}
			else
			{
				buttonItem.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.MenuItemField_PopupOpen);
			}
			// Placeholder child so the button shows as a sub-menu and raises PopupOpen; both
			// handlers clear it before filling.
			buttonItem.SubItems.Add(new ButtonItem());
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		/// <summary>
		/// Unchecks the sibling columns and unbolds every data-source item one level up, then bolds
		/// the clicked column's source, checks the column and writes its prepared expression into
		/// the text box.
		/// </summary>
		private void MenuItemDataColumn_Click(object sender, EventArgs e)
		{
			ButtonItem item = (ButtonItem)sender;
			((IEnumerable<ButtonItem>)item.Parent.SubItems.Cast<ButtonItem>().Where<ButtonItem>((ButtonItem b) => b != item)).ToList<ButtonItem>().ForEach((ButtonItem b) => {
				ButtonItem buttonItem = b;
				bool flag = false;
				buttonItem.HotFontBold = flag;
				buttonItem.FontBold = flag;
				b.Checked = flag;
			});
			((IEnumerable<ButtonItem>)item.Parent.Parent.SubItems.Cast<ButtonItem>()).ToList<ButtonItem>().ForEach((ButtonItem b) => {
				// In the single-source layout the grandparent is the expression menu, where the
				// Field button itself carries a StiDataSource tag; the label test leaves it alone.
				if (b.Tag is StiDataSource && b.Text != this.LocField)
				{
					ButtonItem buttonItem = b;
					bool flag = false;
					buttonItem.HotFontBold = flag;
					buttonItem.FontBold = flag;
					b.Checked = flag;
				}
			});
			ButtonItem parent = item.Parent as ButtonItem;
			// When the column sits directly under the Field button, that button is the parent and
			// is not bolded.
			if (parent.Tag is StiDataSource && parent.Text != this.LocField)
			{
				parent.FontBold = true;
				parent.HotFontBold = true;
			}
			item.Checked = true;
			item.FontBold = true;
			item.HotFontBold = true;
			// Tag holds the finished expression built in MenuItemDataSource_PopupOpen, for example
			// "Sum(Qty)".
			this.ExpressionTextBox.Text = item.Tag as string;
			this.ExpressionTextBox.Select(0, 0);
			this.EditorForm.RefreshElementView();
		}

		protected virtual void CreateDuplicateFieldMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Dashboard", "DuplicateField"),
				Image = StiReportDesignImages.Actions.Duplicate(),
				Visible = this.ColumnList.SelectedDataColumnItem != null,
				BeginGroup = true
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				if (this.ColumnList.SelectedDataColumnItem != null && this.ColumnList.SelectedDataColumnItem != null)
				{
					this.ColumnList.DuplicateItem();
				}
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		protected virtual void CreateEditExpressionMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Dashboard", "EditExpression"),
				Image = StiReportDesignImages.Actions.EditExpression(),
				Visible = this.ColumnList.SelectedDataColumnItem != null
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				// EditText edits a copy through ref; the box changes only on OK, but focus and
				// refresh happen either way.
				string expressionTextBox = this.ExpressionTextBox.Text;
				if (StiTextEditor.EditText(this.Transformation.Dictionary.Report, ref expressionTextBox, StiCodeEditorMode.EditorExpression) == System.Windows.Forms.DialogResult.OK)
				{
					this.ExpressionTextBox.Text = expressionTextBox;
				}
				this.ExpressionTextBox.Focus();
				this.ExpressionTextBox.Select(0, 0);
				this.EditorForm.RefreshElementView();
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		/// <summary>
		/// Rebuilds one data source's column items each time its popup opens, so checks and tags
		/// reflect the expression text at that moment.
		/// </summary>
		private void MenuItemDataSource_PopupOpen(object sender, PopupOpenEventArgs e)
		{
			ButtonItem buttonItem = sender as ButtonItem;
			StiDataSource tag = buttonItem.Tag as StiDataSource;
			// The current function is kept so that choosing another column preserves the wrapping
			// aggregate.
			string function = StiExpressionHelper.GetFunction(this.ExpressionTextBox.Text);
			StiDataColumn dataColumnFromExpression = StiDataTransformationExpressionHelper.GetDataColumnFromExpression(this.Transformation, this.ExpressionTextBox.Text);
			buttonItem.SubItems.Clear();
			foreach (StiDataColumn column in (CollectionBase)tag.Columns)
			{
				string columnNameInSource = StiCodeDomSerializator.ReplaceSymbols(column.NameInSource);
				// An expression containing a dot gets qualified names, e.g. "[Orders.Qty]" for
				// source Orders. Otherwise, a name that ReplaceSymbols altered is bracketed raw,
				// and an unaltered name is used as is.
				if (this.ExpressionTextBox.Text.Contains("."))
				{
					columnNameInSource = string.Format("[{0}.{1}]", tag.Name, column.NameInSource);
				}
				else if (columnNameInSource != column.NameInSource)
				{
					columnNameInSource = string.Format("[{0}]", column.NameInSource);
				}
				// Reference comparison: only the exact column object that the helper resolves from
				// the expression is checked.
				bool flag = dataColumnFromExpression == column;
				ButtonItem buttonItem1 = new ButtonItem()
				{
					AutoCollapseOnClick = false,
					Checked = flag,
					Image = StiDataBuilder.Images.Images[StiDataBuilder.GetImageKeyFromColumn(column)],
					FontBold = flag,
					HotFontBold = flag,
					Tag = string.IsNullOrWhiteSpace(function) ? columnNameInSource : string.Format("{0}({1})", function, columnNameInSource),
					Text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && this.UseAliases.GetValueOrDefault(false))
				};
				buttonItem1.Click += new EventHandler(this.MenuItemDataColumn_Click);
				buttonItem.SubItems.Add(buttonItem1);
			}
		}

		/// <summary>
		/// Lists every data source except the transformation itself. It bolds those that contain
		/// the column referenced by the expression, and gives each one a placeholder child and the
		/// column-filling handler.
		/// </summary>
		private void MenuItemField_PopupOpen(object sender, PopupOpenEventArgs e)
		{
			ButtonItem buttonItem = sender as ButtonItem;
			buttonItem.SubItems.Clear();
			StiDataColumn dataColumnFromExpression = StiDataTransformationExpressionHelper.GetDataColumnFromExpression(this.Transformation, this.ExpressionTextBox.Text);
			foreach (StiDataSource dataSource in this.Transformation.Dictionary.DataSources.ToList().Where<StiDataSource>((StiDataSource d) => d != this.Transformation))
			{
				bool flag = (dataColumnFromExpression == null ? false : dataSource.Columns.Contains(dataColumnFromExpression));
				ButtonItem buttonItem1 = new ButtonItem()
				{
					Text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && this.UseAliases.GetValueOrDefault(false)),
					Image = StiDataBuilder.Images.Images["DataSource"],
					FontBold = flag,
					HotFontBold = flag,
					Tag = dataSource
				};
				buttonItem.SubItems.Add(buttonItem1);
				buttonItem1.SubItems.Add(new ButtonItem());
				buttonItem1.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.MenuItemDataSource_PopupOpen);
			}
		}

		protected virtual void CreateRemoveFieldMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Dashboard", "RemoveField"),
				Image = StiReportDesignImages.Actions.RemoveField(),
				Visible = this.ColumnList.SelectedDataColumnItem != null
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				if (this.ColumnList.SelectedDataColumnItem != null)
				{
					this.ColumnList.DeleteItem();
				}
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		protected virtual void CreateRenameMenuItem()
		{
			ButtonItem buttonItem = new ButtonItem()
			{
				Text = Loc.Get("Buttons", "Rename"),
				Image = StiReportDesignImages.Actions.Rename(),
				Visible = this.ColumnList.SelectedDataColumnItem != null
			};
			buttonItem.Click += new EventHandler((object a, EventArgs b) => {
				if (this.ColumnList.SelectedDataColumnItem != null)
				{
					this.ColumnList.BeginEdit();
				}
			});
			this.ExpressionMenu.SubItems.Add(buttonItem);
		}

		/// <summary>
		/// Dimensions get date functions only when their expression refers to a date column, and
		/// otherwise none. Measures get aggregate functions for numeric columns and common
		/// functions otherwise.
		/// </summary>
		private IEnumerable<string> GetFuncs()
		{
			IEnumerable<string> strs;
			if (this.Column == null)
			{
				return null;
			}
			if (this.Column.Mode == StiDataTransformationMode.Dimension)
			{
				if (StiDataTransformationExpressionHelper.IsDateDataColumnInExpression(this.Transformation, this.Column.Expression))
				{
					strs = Funcs.GetDateDimensionFunctions();
				}
				else
				{
					return null;
				}
			}
			else if (StiDataTransformationExpressionHelper.IsNumericDataColumnInExpression(this.Transformation, this.Column.Expression))
			{
				strs = Funcs.GetAggregateMeasureFunctions();
			}
			else
			{
				strs = Funcs.GetCommonMeasureFunctions();
			}
			return strs;
		}

		/// <summary>
		/// Adds a numeric suffix until the name is unused, with ordinal case-sensitive comparison.
		/// With "Column" and "Column2" taken, it tries "Column", then "Column2", and returns
		/// "Column3". The first suffix tried is 2, never 1.
		/// </summary>
		private string GetNewColumnName(string baseName)
		{
			IEnumerable<StiDataColumn> cast = this.Transformation.Columns.ToList().Cast<StiDataColumn>();
			string str = baseName;
			int num = 1;
			while (!cast.All<StiDataColumn>((StiDataColumn c) => c.Name != str))
			{
				int num1 = num + 1;
				num = num1;
				str = string.Format("{0}{1}", baseName, num1);
			}
			return str;
		}
	}
}
