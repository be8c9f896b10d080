/*
 * Builds and rebuilds the context menu of a data transformation editor, whose items add,
 * duplicate, rename and remove columns, edit the selected column's expression, pick a source field
 * and switch the aggregate or date function. CreateItems clears the menu and rebuilds it from the
 * editor's current state, so item visibility reflects the selection at build time. All actions go
 * through the shared EditorForm, ColumnList, ExpressionTextBox and ColumnTypeComboBox passed to
 * the constructor. Field submenus are filled lazily on popup, starting from placeholder children.
 * Adding a column restarts a 300 ms timer whose tick raises ElementsChanged and refreshes the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.DataTransformation.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.DataTransformation.Menu
{
    public class StiDataTransformationExpressionMenu
    {
        #region StiDataColumnInfo

        /// <summary>
        /// Tag payload for one column sub-item: the text to write into the expression box, the
        /// source column's type, and whether that text wraps an aggregate function.
        /// </summary>
        private class StiDataColumnInfo
        {
            #region Properties

            public string Name { get; set; }

            public Type Type { get; set; }

            /// <summary>
            /// When true, the click handler leaves the type combo box alone, because the function
            /// decides the result type.
            /// </summary>
            public bool IsFunctionPresent { get; set; }

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Restarted (Stop then Start) by the new-dimension and new-measure actions, so several
        /// quick additions produce a single tick after the last one.
        /// </summary>
        private Timer updateTimer;

        /// <summary>
        /// Setting this flag before CreateItems limits the menu to the expression, field and
        /// function items. CreateItems clears it at the end, so it must be set again before every
        /// build that needs it.
        /// </summary>
        public bool IsExpressionMenu;

        /// <summary>
        /// Raised from UpdateTimerTick, that is, once the debounce interval has passed after a
        /// column was added.
        /// </summary>
        public event EventHandler ElementsChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Clearing first lets this run before every showing without duplicating items.
        /// </summary>
        public virtual void CreateItems()
        {
            this.ExpressionMenu.SubItems.Clear();

            if (!this.IsExpressionMenu)
            {
                CreateNewDimensionMenuItem();
                CreateNewMeasureMenuItem();
                CreateDuplicateFieldMenuItem();
            }
            CreateEditExpressionMenuItem();
            if (!this.IsExpressionMenu)
            {
                CreateRenameMenuItem();
                CreateRemoveMenuItem();
            }
            CreateFieldMenuItem();
            CreateFuncMenuItems();

            // Resets the one-shot flag, so the next build is a full menu unless a caller sets it
            // again.
            this.IsExpressionMenu = false;
        }

        protected virtual void CreateNewDimensionMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Dimension(),
                Text = Loc.Get("Dashboard", "NewDimension")
            };

            // Adds an empty dimension column typed object. ReadPropertiesFromTransformation must
            // run first so the list holds the new column, which LastItem then selects.
            menuItem.Click += (a, b) =>
            {
                var columns = this.Transformation.Columns;

                var column = new StiDataTransformationColumn
                {
                    Name = GetNewColumnName(Loc.Get("PropertyMain", "Column")),
                    Mode = StiDataTransformationMode.Dimension,
                    Type = typeof(object)
                };
                columns.Add(column);

                this.EditorForm.ReadPropertiesFromTransformation();
                this.ColumnList.SelectedDataColumnItem = this.ColumnList.LastItem();
                this.ExpressionTextBox.Focus();
                (this.ExpressionTextBox as StiEditBox)?.Select(0, 0);
                this.updateTimer.Stop();
                this.updateTimer.Start();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        protected virtual void CreateNewMeasureMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Measure(),
                Text = Loc.Get("Dashboard", "NewMeasure")
            };

            // Adds a measure column that starts as "Sum()" and is typed decimal, matching the type
            // the Sum function sets elsewhere in this class.
            menuItem.Click += (a, b) =>
            {
                var columns = this.Transformation.Columns;

                var column = new StiDataTransformationColumn
                {
                    Name = GetNewColumnName(Loc.Get("PropertyMain", "Column")),
                    Expression = "Sum()",
                    Mode = StiDataTransformationMode.Measure,
                    Type = typeof(decimal)
                };
                columns.Add(column);

                this.EditorForm.ReadPropertiesFromTransformation();
                this.ColumnList.SelectedDataColumnItem = this.ColumnList.LastItem();
                this.ExpressionTextBox.Focus();
                (this.ExpressionTextBox as StiEditBox)?.Select(4, 0);
                this.updateTimer.Stop();
                this.updateTimer.Start();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        /// <summary>
        /// Adds one checkable item per function returned by GetFuncs. No items are added when
        /// GetFuncs returns null: no column selected, or a dimension whose expression has no date
        /// column.
        /// </summary>
        protected virtual void CreateFuncMenuItems()
        {
            var funcsList = GetFuncs();
            if (funcsList == null)
                return;

            int i = 0;
            // The function already in the expression is matched case-insensitively through
            // Funcs.ToLowerCase to mark the current item.
            var selectedFunction = StiExpressionHelper.GetFunction(this.ExpressionTextBox.Text);
            foreach (var func in funcsList)
            {
                bool isSelectedItem = selectedFunction != null && Funcs.ToLowerCase(func) == Funcs.ToLowerCase(selectedFunction);

                // BeginGroup on the first function draws a separator above the group.
                // AutoCollapseOnClick false keeps the menu open, so the moved check mark stays
                // visible.
                var menuItem = new StiButtonItemX
                {
                    AutoCollapseOnClick = false,
                    AutoCheckOnClick = true,
                    BeginGroup = i == 0,
                    Checked = isSelectedItem,
                    FontBold = isSelectedItem,
                    HotFontBold = isSelectedItem,
                    Text = Funcs.Localize(func),
                    Tag = func,
                };

                menuItem.Click += (sender, args) =>
                {
                    // Radio-style behaviour: every other sub-item of the same parent is cast to
                    // StiButtonItemX, then unchecked and unbolded.
                    var senderMenuItem = sender as StiButtonItemX;
                    senderMenuItem.Parent.SubItems
                        .Cast<StiButtonItemX>()
                        .Where(b => b != senderMenuItem)
                        .ToList()
                        .ForEach(b => b.HotFontBold = b.FontBold = b.Checked = false);
                    senderMenuItem.HotFontBold = senderMenuItem.FontBold = senderMenuItem.Checked = true;

                    var oldFunc = StiExpressionHelper.GetFunction(this.ExpressionTextBox.Text);
                    var newFunc = (string)senderMenuItem.Tag;

                    // The text is rewritten only when the function actually changes. This
                    // comparison is case-sensitive, unlike the one used to mark the checked item.
                    if (oldFunc != newFunc)
                    {
                        this.ExpressionTextBox.Text = StiExpressionHelper.ReplaceFunction(this.ExpressionTextBox.Text, newFunc);
                        (this.ExpressionTextBox as StiEditBox)?.Select(0, 0);

                        // The column type follows the chosen function: First/Last give object,
                        // Count/CountDistinct give int, and Sum/Min/Max/Avg give decimal. Any
                        // other function leaves the type unchanged.
                        if (newFunc == "First" || newFunc == "Last")
                            this.EditorForm.SelectedColumn.Type = typeof(object);
                        else if (newFunc == "Count" || newFunc == "CountDistinct")
                            this.EditorForm.SelectedColumn.Type = typeof(int);
                        else if (newFunc == "Sum" || newFunc == "Min" || newFunc == "Max" || newFunc == "Avg")
                            this.EditorForm.SelectedColumn.Type = typeof(decimal);

                        this.EditorForm.RefreshElementView();
                        this.EditorForm.RefreshUiPanel();
                    }
                };

                this.ExpressionMenu.SubItems.Add(menuItem);

                i++;
            }
        }

        /// <summary>
        /// Shown only when the dictionary holds a data source besides this transformation. With
        /// exactly one such source, Tag holds it and the popup lists its columns directly. With two
        /// or more, Tag is null and the popup lists the sources first.
        /// </summary>
        protected virtual void CreateFieldMenuItem()
        {
            bool showFieldPanel = this.Report.Dictionary.DataSources.ToList()
                .Count(d => d != this.Transformation) > 0;

            if (!showFieldPanel)
                return;

            var menuItem = new StiButtonItemX
            {
                Text = this.LocField,
                Visible = this.ColumnList.SelectedDataColumnItem != null,
                BeginGroup = true,
                Tag = this.Report.Dictionary.DataSources.ToList()
                          .Count(d => d != this.Transformation) == 1
                        ? this.Report.Dictionary.DataSources.ToList().FirstOrDefault(d => d != this.Transformation)
                        : null
            };

            if (menuItem.Tag is StiDataSource)
                menuItem.PopupOpen += MenuItemDataSource_PopupOpen;
            else
                menuItem.PopupOpen += this.MenuItemField_PopupOpen;

            // A placeholder child makes the item render as a submenu so PopupOpen fires. Each
            // popup handler clears it and adds the real items.
            menuItem.SubItems.Add(new StiButtonItemX());

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        /// <summary>
        /// Lists every data source of the transformation's dictionary that is not itself a
        /// transformation. The source that contains the column referenced by the expression is
        /// shown bold. Each source gets its own placeholder and lazy column popup.
        /// </summary>
        private void MenuItemField_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var item = sender as StiButtonItemX;
            item.SubItems.Clear();

            var column = StiDataExpressionHelper.GetDataColumnFromExpression(this.Transformation, this.ExpressionTextBox.Text);

            foreach (var dataSource in ((StiDataSource)this.Transformation).Dictionary.DataSources.ToList().Where(d => !(d is StiDataTransformation)))
            {
                bool checkedItem = column != null && dataSource.Columns.Contains(column as StiDataColumn);

                var subItem = new StiButtonItemX
                {
                    Text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && this.UseAliases.GetValueOrDefault()),
                    Image = StiDataImages.Get("DataSource"),
                    FontBold = checkedItem,
                    HotFontBold = checkedItem,
                    Tag = dataSource
                };
                item.SubItems.Add(subItem);

                subItem.SubItems.Add(new StiButtonItemX());
                subItem.PopupOpen += this.MenuItemDataSource_PopupOpen;
            }
        }

        /// <summary>
        /// Fills a source's columns on demand. If the current expression has a function, every
        /// choice is wrapped in it: with "Sum", a column's expression E becomes "Sum(E)". Otherwise
        /// the bare column expression is used.
        /// </summary>
        private void MenuItemDataSource_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var item = sender as StiButtonItemX;
            var dataSource = item.Tag as StiDataSource;
            var aggregateFunc = StiExpressionHelper.GetFunction(this.ExpressionTextBox.Text);
            var column = StiDataExpressionHelper.GetDataColumnFromExpression(this.Transformation, this.ExpressionTextBox.Text);

            // Cleared after reading the expression so that both the placeholder and items from an
            // earlier opening are replaced.
            item.SubItems.Clear();

            foreach (StiDataColumn dataColumn in dataSource.Columns)
            {
                var expression = Funcs.ToExpression(dataColumn.DataSource.Name, dataColumn.Name);
                // Reference comparison with the column resolved from the expression decides which
                // entry is checked.
                bool isSelected = column == dataColumn;

                bool isFunctionPresent = !string.IsNullOrWhiteSpace(aggregateFunc);
                var columnInfo = new StiDataColumnInfo
                {
                    IsFunctionPresent = isFunctionPresent,
                    Name = isFunctionPresent ? aggregateFunc + "(" + expression + ")" : expression,
                    Type = dataColumn.Type
                };

                var subItem = new StiButtonItemX
                {
                    AutoCollapseOnClick = false,
                    Checked = isSelected,
                    Image = StiDataImages.GetImageFromColumn(dataColumn),
                    FontBold = isSelected,
                    HotFontBold = isSelected,
                    Tag = columnInfo,
                    Text = dataColumn.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && this.UseAliases.GetValueOrDefault())
                };
                subItem.Click += this.MenuItemDataColumn_Click;

                item.SubItems.Add(subItem);
            }
        }

        /// <summary>
        /// Updates check and bold marks across two menu levels, writes the chosen text into the
        /// expression box, and then refreshes the preview.
        /// </summary>
        private void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            var item = (StiButtonItemX)sender;

            item.Parent.SubItems.Cast<StiButtonItemX>()
                            .Where(b => b != item)
                            .ToList()
                            .ForEach(b => b.HotFontBold = b.FontBold = b.Checked = false);

            // One level up sits either the source list (several sources) or the top menu (one
            // source). Items whose text equals the Field label are skipped, so the single-source
            // Field item, which also carries a StiDataSource tag, keeps its look.
            item.Parent.Parent.SubItems.Cast<StiButtonItemX>()
                            .ToList()
                            .ForEach(b =>
                            {
                                if (b.Tag is StiDataSource && b.Text != this.LocField)
                                    b.HotFontBold = b.FontBold = b.Checked = false;
                            });


            if (item.Parent is StiButtonItemX parentItem &&
                parentItem.Tag is StiDataSource &&
                parentItem.Text != this.LocField)
                parentItem.FontBold = parentItem.HotFontBold = true;

            item.Checked = true;
            item.FontBold = item.HotFontBold = true;

            var columnInfo = (StiDataColumnInfo)item.Tag;

            this.ExpressionTextBox.Text = columnInfo.Name;
            (this.ExpressionTextBox as StiEditBox)?.Select(0, 0);

            // Without a function the column's own type is applied: the first combo entry whose
            // wrapped Type matches is selected. If none matches, the current selection stays.
            if (!columnInfo.IsFunctionPresent)
            {
                foreach (StiTypeWrapper typeWrapper in this.ColumnTypeComboBox.Items)
                {
                    if (typeWrapper.Type == columnInfo.Type)
                    {
                        this.ColumnTypeComboBox.SelectedItem = typeWrapper;
                        break;
                    }
                }
            }

            this.EditorForm.RefreshElementView();
        }

        /// <summary>
        /// Shown only while a column is selected. The click duplicates that column through the list
        /// box.
        /// </summary>
        protected virtual void CreateDuplicateFieldMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Duplicate(),
                Text = Loc.Get("Dashboard", "DuplicateField"),
                Visible = this.ColumnList.SelectedDataColumnItem != null,
                BeginGroup = true
            };
            menuItem.Click += (a, b) =>
            {
                if (this.ColumnList.SelectedDataColumnItem != null && this.ColumnList.SelectedDataColumnItem != null)
                    this.ColumnList.DuplicateItem();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        /// <summary>
        /// Opens the expression editor on the text box and refreshes the preview only when the
        /// editor reports a change.
        /// </summary>
        protected virtual void CreateEditExpressionMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Edit(),
                Text = Loc.Get("Dashboard", "EditExpression"),
                Visible = this.ColumnList.SelectedDataColumnItem != null
            };
            menuItem.Click += (a, b) =>
            {
                if (StiTextEditor.EditDashboardExpression(this.Transformation.Dictionary.Report, this.ExpressionTextBox))
                    this.EditorForm.RefreshElementView();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        /// <summary>
        /// Adds two items: remove the selected column, and remove all columns, which is shown only
        /// when the list is non-empty.
        /// </summary>
        protected virtual void CreateRemoveMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Remove(),
                Text = Loc.Get("Dashboard", "RemoveField"),
                Visible = this.ColumnList.SelectedDataColumnItem != null
            };
            menuItem.Click += (a, b) =>
            {
                if (this.ColumnList.SelectedDataColumnItem != null)
                    this.ColumnList.DeleteItem();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);

            var allItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Remove(),
                Text = Loc.Get("Dashboard", "RemoveAllFields"),
                Visible = this.ColumnList.Items.Count > 0
            };
            allItem.Click += (a, b) => this.ColumnList.Clear();

            this.ExpressionMenu.SubItems.Add(allItem);
        }

        /// <summary>
        /// Starts in-place editing of the selected column's name in the list box.
        /// </summary>
        protected virtual void CreateRenameMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Rename(),
                Text = Loc.Get("Buttons", "Rename"),
                Visible = this.ColumnList.SelectedDataColumnItem != null
            };
            menuItem.Click += (a, b) =>
            {
                if (this.ColumnList.SelectedDataColumnItem != null)
                    this.ColumnList.BeginEdit();
            };

            this.ExpressionMenu.SubItems.Add(menuItem);
        }

        /// <summary>
        /// Returns null when no column is selected, and for a dimension whose expression has no
        /// date column. Otherwise it returns the date functions for dimensions, the aggregate set
        /// for measures over a numeric column, and the common measure set for other measures.
        /// </summary>
        private IEnumerable<string> GetFuncs()
        {
            if (this.Column == null)
                return null;

            if (this.Column.Mode == StiDataTransformationMode.Dimension)
            {
                if (StiDataExpressionHelper.IsDateDataColumnInExpression(this.Transformation, this.Column.Expression))
                    return Funcs.GetDateDimensionFunctions();
            }
            else
            {
                if (StiDataExpressionHelper.IsNumericDataColumnInExpression(this.Transformation, this.Column.Expression))
                    return Funcs.GetAggregateMeasureFunctions();
                else
                    return Funcs.GetCommonMeasureFunctions();
            }

            return null;
        }

        /// <summary>
        /// Tries baseName first, then baseName2, baseName3 and so on; the pre-increment skips
        /// suffix 1. Example: with "Column" and "Column2" taken, "Column3" is returned. Names are
        /// compared case-sensitively.
        /// </summary>
        private string GetNewColumnName(string baseName)
        {
            var columns = this.Transformation.Columns.ToList().Cast<StiDataColumn>();

            var name = baseName;
            int index = 1;
            while (true)
            {
                if (columns.All(c => c.Name != name))
                    return name;
                else
                    name = $"{baseName}{++index}";
            }
        }

        private void UpdateTimerTick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per restart instead of repeating every 300
            // ms.
            this.updateTimer.Stop();
            this.ElementsChanged?.Invoke(this, EventArgs.Empty);
            this.EditorForm.RefreshElementView();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Follows the list's current selection and is null when nothing is selected.
        /// </summary>
        protected StiDataTransformationColumn Column => this.ColumnList.SelectedDataColumnItem;

        protected StiDataTransformation Transformation => this.EditorForm.Transformation;

        /// <summary>
        /// Null when the transformation has no dictionary. UseAliases is then null too, and
        /// GetValueOrDefault treats it as false.
        /// </summary>
        protected StiReport Report => this.Transformation.Dictionary?.Report;

        protected StiDataTransformationEditorForm EditorForm { get; }

        protected ButtonItem ExpressionMenu { get; }

        protected Control ExpressionTextBox { get; }

        protected StiDataTransformColumnListBox ColumnList { get; }

        protected StiComboBox ColumnTypeComboBox { get; }

        protected bool? UseAliases => this.Report?.Designer?.UseAliases;

        protected string LocField => Loc.Get("PropertyMain", "Field");

        #endregion

        /// <summary>
        /// Wires the menu to the editor's controls and creates the 300 ms debounce timer without
        /// starting it.
        /// </summary>
        public StiDataTransformationExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox,
            StiDataTransformationEditorForm editorForm, StiDataTransformColumnListBox list, StiComboBox types)
        {
            this.ExpressionMenu = expressionMenu;
            this.ExpressionTextBox = expressionTextBox;
            this.EditorForm = editorForm;
            this.ColumnList = list;
            this.ColumnTypeComboBox = types;
            this.updateTimer = new Timer();
            this.updateTimer.Interval = 300;
            this.updateTimer.Tick += this.UpdateTimerTick;
        }
    }
}
