/*
 * Builds the drop-down menu attached to an expression editor in a dashboard element editor form.
 * It offers commands to duplicate, rename and remove the selected meter or filter, submenus
 * listing data source columns and report variables, and a list of functions that fit the type of
 * the current expression. The menu is bound to exactly one list, either a meter list or a filter
 * list depending on the constructor, plus the text control that holds the expression. Submenus are
 * created with one placeholder child and rebuilt in their PopupOpen handlers. Picking a function,
 * column or variable rewrites the expression text, may create a new field when nothing is
 * selected, and then refreshes the editor form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    /// <summary>
    /// Subclasses tune behaviour by overriding the virtual flags, CreateNewField and the item
    /// factories; the base builds all menu entries into ExpressionMenu.SubItems.
    /// </summary>
    public abstract class StiExpressionMenu
    {
        #region Properties
        /// <summary>
        /// Null when the menu was built over a filter list, because MeterList is then never
        /// assigned, or when no meter item is selected.
        /// </summary>
        protected StiMeter Meter => MeterList?.SelectedMeterItem?.Meter;

        protected StiDataFilterRule Filter => FilterList?.SelectedFilterItem?.Filter;

        protected IStiElement Element => EditorForm.Element;

        /// <summary>
        /// Later cast explicitly to IStiQueryObject so that expression helpers can resolve columns
        /// against the dashboard's data.
        /// </summary>
        protected IStiDashboard Dashboard => Element.Page as IStiDashboard;

        protected StiReport Report => Element.Report?.Dictionary?.Report;

        protected StiElementEditorForm EditorForm { get; }

        protected ButtonItem ExpressionMenu { get; }

        protected Control ExpressionTextBox { get; }

        protected StiDataFilterListBox FilterList { get; }

        protected StiMeterListBox MeterList { get; }

        protected StiMeterItem SelectedMeterItem => MeterList?.SelectedMeterItem;

        protected StiDataFilterItem SelectedFilterItem => FilterList?.SelectedFilterItem;

        /// <summary>
        /// Prefers the meter selection over the filter selection; null when neither list has a
        /// selected item, which hides most commands.
        /// </summary>
        protected object SelectedItem => SelectedMeterItem == null ? (object)SelectedFilterItem : SelectedMeterItem;

        /// <summary>
        /// Null when there is no report or designer; every use treats null as false.
        /// </summary>
        protected bool? UseAliases => this.Report?.Designer?.UseAliases;

        /// <summary>
        /// Also serves as an identifier: the top-level field item is recognized by comparing its
        /// Text with this localized string.
        /// </summary>
        protected string LocField => Loc.GetMain("Field");

        protected string LocVariable => Loc.GetMain("Variable");

        protected virtual bool AllowCreateField => false;

        protected virtual bool AllowMarkDataColumn => true;

        protected virtual bool AllowMarkVariable => true;

        /// <summary>
        /// When true, column and variable items of non-numeric types stay in the menu but are
        /// disabled.
        /// </summary>
        protected virtual bool OnlyNumeric => false;

        /// <summary>
        /// When true, only Image-compatible, string and byte[] items stay enabled.
        /// </summary>
        protected virtual bool OnlyImage => false;

        /// <summary>
        /// When true, only date and date-range typed items stay enabled.
        /// </summary>
        protected virtual bool OnlyDate => false;

        #endregion
        #region Methods.Virtual
        /// <summary>
        /// Call order fixes the order of entries in the menu; a factory that does not apply returns
        /// null and adds nothing.
        /// </summary>
        public virtual void CreateItems()
        {
            CreateDuplicateFieldMenuItem();
            CreateRenameMenuItem();
            CreateRemoveMenuItem();
            CreateRemoveAllFieldsMenuItem();
            CreateFieldMenuItem();
            CreateVariableMenuItem();
            CreateFuncMenuItems();
        }

        protected virtual void CreateFuncMenuItems()
        {
            // Null means no meter is selected or no function fits the expression type, so no
            // function entries are added.
            var funcs = GetFuncs();
            if (funcs == null) return;

            // The last date dimension function marks the end of that group; the entry after it
            // starts a new separator group.
            var dateDimensionFunctions = Funcs.GetDateDimensionFunctions().LastOrDefault();

            var index = 0;
            // The function currently in the expression is matched case-insensitively through
            // Funcs.ToLowerCase to check and bold its entry.
            var currentFunction = StiExpressionHelper.GetFunction(ExpressionTextBox.Text);
            string prevFunction = null;
            foreach (var funcName in funcs)
            {
                var selected = currentFunction != null && Funcs.ToLowerCase(funcName) == Funcs.ToLowerCase(currentFunction);

                var newItem = new StiButtonItemX
                {
                    AutoCollapseOnClick = false,
                    AutoCheckOnClick = true,
                    BeginGroup = index == 0 || prevFunction == dateDimensionFunctions || funcName == "SumTime",
                    Checked = selected,
                    FontBold = selected,
                    HotFontBold = selected,
                    Text = Funcs.Localize(funcName),
                    Tag = funcName
                };

                // Selecting a function may change the meter kind in a table editor before the
                // expression is rewritten.
                newItem.Click += (sender, args) =>
                {
                    var senderMenuItem = sender as StiButtonItemX;
                    senderMenuItem.Checked = true;
                    // Function entries sit directly in ExpressionMenu, so this clears checked and
                    // bold state on every other entry there, including field and variable entries.
                    senderMenuItem.Parent.SubItems.Cast<StiButtonItemX>().Where(b => b != senderMenuItem).ToList().ForEach(b => b.FontBold = b.HotFontBold = b.Checked = false);
                    senderMenuItem.HotFontBold = senderMenuItem.FontBold = true;

                    var func = (string)senderMenuItem.Tag;

                    // A date dimension function applied to a measure turns it into a dimension; an
                    // aggregate function applied to a dimension turns it into a measure.
                    var isDimFunc = Funcs.GetDateDimensionFunctions().Contains(func);
                    var isMeasureFunc = Funcs.GetAggregateMeasureFunctions().Contains(func);

                    if (EditorForm is StiTableElementEditorForm editorForm)
                    {
                        if (isDimFunc && Meter is IStiMeasureMeter)
                        {
                            editorForm.SwitchCurrentMeterToDimension();
                        }
                        else if (isMeasureFunc && Meter is IStiDimensionMeter)
                        {
                            editorForm.SwitchCurrentMeterToMeasure();
                        }

                        // Compared in lower case, so any casing of the tag triggers the
                        // percent-of-grand-total switch.
                        if (func.ToLowerInvariant() == "percentofgrandtotal")
                        {
                            editorForm.SwitchToPercentOfGrandTotal();
                        }
                    }

                    if (EditorForm is StiPivotTableElementDesignerForm editorForm2 && func.ToLowerInvariant() == "percentofgrandtotal")
                    {
                        editorForm2.SwitchToPercentOfGrandTotal();
                    }

                    // Only the function part of the expression is replaced; settings are pushed to
                    // the element before the view is redrawn so the preview shows the new
                    // function.
                    ExpressionTextBox.Text = StiExpressionHelper.ReplaceFunction(ExpressionTextBox.Text, func);
                    SetPositionInExpressionAtBegin();
                    EditorForm.SetSettingsFromEditorToElement();
                    EditorForm.RefreshElementView();
                };
                ExpressionMenu.SubItems.Add(newItem);

                index++;
                prevFunction = funcName;
            }
        }

        /// <summary>
        /// Returns null without adding anything when the report has no data sources. With exactly
        /// one data source its Tag holds that source and opening it lists the columns directly;
        /// otherwise opening it lists the data sources first.
        /// </summary>
        protected virtual StiButtonItemX CreateFieldMenuItem()
        {
            if (Report.Dictionary.DataSources.Count == 0) return null;

            var dataColumn = GetCurrentDataColumn();
            // Bold when the column resolved from the current expression belongs to any data source
            // and column marking is allowed.
            var selected = Element.Report.Dictionary.DataSources.ToList().Any(d => dataColumn != null && d.Columns.Contains(dataColumn as StiDataColumn))
                && AllowMarkDataColumn;

            var menuItem = new StiButtonItemX
            {
                Text = LocField,
                Visible = SelectedItem != null,
                BeginGroup = true,
                FontBold = selected,
                HotFontBold = selected,
                Tag = Report.Dictionary.DataSources.Count == 1 ? this.Report.Dictionary.DataSources.ToList().FirstOrDefault() : null
            };

            if (menuItem.Tag is StiDataSource)
                menuItem.PopupOpen += MenuItemDataSource_PopupOpen;
            else
                menuItem.PopupOpen += MenuItemField_PopupOpen;

            // Placeholder child so the item shows as a submenu; the PopupOpen handler clears it
            // and fills real entries.
            menuItem.SubItems.Add(new StiButtonItemX());
            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }

        protected virtual StiButtonItemX CreateVariableMenuItem()
        {
            // Category entries are not counted, so a dictionary holding only categories yields no
            // variable menu.
            var variables = this.Report.Dictionary.Variables.ToList().Where(v => !v.IsCategory).ToList();
            if (!variables.Any())
                return null;

            // Bold when the expression text, with one pair of enclosing brackets stripped, equals
            // a variable name.
            var selected = this.Report.Dictionary.Variables.ToList().Any(v => v.Name == GetCurrentVariable());

            var menuItem = new StiButtonItemX
            {
                Text = LocVariable,
                Visible = SelectedItem != null,
                Tag = this.Report.Dictionary,
                FontBold = selected,
                HotFontBold = selected
            };

            menuItem.PopupOpen += MenuItemVariable_PopupOpen;

            menuItem.SubItems.Add(new StiButtonItemX());
            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }

        /// <summary>
        /// True for the top-level field item or any item directly under it; used to let column
        /// picks from that branch close the menu.
        /// </summary>
        protected bool IsNewFieldItem(StiButtonItemX parent)
        {
            var field = Loc.GetMain("Field");
            return parent?.Text == field || parent?.Parent?.Text == field;
        }

        /// <summary>
        /// Removes one leading "[" and one trailing "]" only, so "[Var1]" becomes "Var1"; null
        /// stays null.
        /// </summary>
        private static string ExtractVariableName(string variableName)
        {
            if (variableName == null) return null;
            if (variableName.StartsWith("[")) variableName = variableName.Substring(1);
            if (variableName.EndsWith("]")) variableName = variableName.Substring(0, variableName.Length - 1);

            return variableName;
        }

        protected virtual StiButtonItemX CreateDuplicateFieldMenuItem()
        {
            // Duplication is offered only on meter lists that accept more than one element.
            if (MeterList == null) return null;

            if (!MeterList.AllowMultipleElements) return null;

            var menuItem = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "DuplicateField"),
                Image = StiReportDesignImages.Actions.Duplicate(StiImageSize.Normal, true),
                Visible = SelectedItem != null,
                BeginGroup = true
            };

            menuItem.Click += (a, b) =>
            {
                // Selection is checked again at click time, since it may have changed after the
                // menu was built.
                if (SelectedItem != null) MeterList.DuplicateItem();
            };

            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }

        protected virtual StiButtonItemX CreateRemoveMenuItem()
        {
            // Filter menus show a generic delete caption; every other subclass shows the
            // remove-field caption.
            var menuItem = new StiButtonItemX
            {
                Image = StiReportDesignImages.Actions.Remove(StiImageSize.Normal, true),
                Text = this is StiDataFiltersExpressionMenu ? Loc.GetCleaned("MainMenu", "menuEditDelete") : Loc.GetCleaned("Dashboard", "RemoveField"),
                Visible = SelectedItem != null
            };

            menuItem.Click += (a, b) =>
            {
                // Each list is checked on its own; since only one list is ever assigned, at most
                // one deletion happens.
                if (SelectedMeterItem != null) MeterList.DeleteItem();
                if (SelectedFilterItem != null) FilterList.DeleteItem();
            };

            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }

        protected virtual StiButtonItemX CreateRemoveAllFieldsMenuItem()
        {
            if (MeterList == null) return null;

            var menuItem = new StiButtonItemX
            {
                Text = Loc.Get("Dashboard", "RemoveAllFields"),
                Visible = MeterList.Items.Count > 0
            };

            menuItem.Click += (a, b) =>
            {
                this.MeterList.Clear();
            };

            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }

        protected virtual StiButtonItemX CreateRenameMenuItem()
        {
            var menuItem = new StiButtonItemX
            {
                BeginGroup = false,
                Image = StiReportDesignImages.Actions.Rename(StiImageSize.Normal, true),
                Text = Loc.Get("Buttons", "Rename"),
                Visible = SelectedItem != null
            };

            menuItem.Click += (a, b) =>
            {
                // Renaming applies to meter lists only; on a filter menu MeterList is null and the
                // click does nothing.
                if (SelectedItem != null) MeterList?.BeginEdit();
            };

            ExpressionMenu.SubItems.Add(menuItem);
            return menuItem;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Example paths: a dimension meter over a date column gets the date dimension functions; a
        /// value or target gauge over a date column gets First, Last, Min and Max; a numeric column
        /// gets the aggregate measures plus PercentOfGrandTotal; a non-numeric, non-time, non-date
        /// column gets the common measures.
        /// </summary>
        protected virtual IEnumerable<string> GetFuncs()
        {
            var funcs = new List<string>();

            if (Meter == null) return null;

            // Union keeps each name once even when later groups repeat names already added.
            if (Meter is IStiDimensionMeter && StiDataExpressionHelper.IsDateDataColumnInExpression((IStiQueryObject)Dashboard, Meter.Expression))
                funcs = funcs.Union(Funcs.GetDateDimensionFunctions()).ToList();

            if ((Meter is StiValueGaugeMeter || Meter is StiTargetGaugeMeter) && StiDataExpressionHelper.IsDateDataColumnInExpression((IStiQueryObject)Dashboard, Meter.Expression))
            {
                funcs.Add("First");
                funcs.Add("Last");
                funcs.Add("Min");
                funcs.Add("Max");
            }
            else
            {
                // Sparklines columns get none of the measure functions from this branch.
                if (!(Meter is StiSparklinesColumn))
                {
                    if (StiDataExpressionHelper.IsNumericDataColumnInExpression((IStiQueryObject)Dashboard, Meter.Expression))
                    {
                        funcs = funcs.Union(Funcs.GetAggregateMeasureFunctions()).ToList();
                        funcs.Add("PercentOfGrandTotal");
                    }
                    else if (StiDataExpressionHelper.IsTimeDataColumnInExpression((IStiQueryObject)Dashboard, Meter.Expression))
                    {
                        // Time and date columns get aggregate functions only on measure meters; on
                        // dimensions these branches add nothing.
                        if (Meter is IStiMeasureMeter)
                        {
                            funcs = funcs.Union(Funcs.GetTimeAggregateMeasureFunctions()).ToList();
                        }
                    }
                    else if (StiDataExpressionHelper.IsDateDataColumnInExpression((IStiQueryObject)Dashboard, Meter.Expression))
                    {
                        if (Meter is IStiMeasureMeter)
                        {
                            funcs = funcs.Union(Funcs.GetDateAggregateMeasureFunctions()).ToList();
                        }
                    }
                    else
                    {
                        funcs = funcs.Union(Funcs.GetCommonMeasureFunctions()).ToList();
                    }
                }
            }

            // An empty list is turned into null so the caller adds no entries.
            if (!funcs.Any()) return null;

            return funcs;
        }

        protected virtual string GetCurrentFunction()
        {
            return StiExpressionHelper.GetFunction(ExpressionTextBox?.Text);
        }

        /// <summary>
        /// Resolves the column from the expression text against the dashboard; the result is
        /// compared by reference with dictionary columns in the popups.
        /// </summary>
        protected virtual IStiAppDataColumn GetCurrentDataColumn()
        {
            return StiDataExpressionHelper.GetDataColumnFromExpression((IStiQueryObject)Dashboard, ExpressionTextBox?.Text);
        }

        protected virtual string GetCurrentVariable()
        {
            return ExtractVariableName(ExpressionTextBox?.Text);
        }

        /// <summary>
        /// Intentionally empty in the base; overrides create a new meter or filter and select it so
        /// the click handlers can fill it in.
        /// </summary>
        protected virtual void CreateNewField()
        {
        }

        /// <summary>
        /// A new field is needed only when neither a meter nor a filter is selected.
        /// </summary>
        protected virtual bool IsNeedCreateField(StiButtonItemX item)
        {
            return Meter == null && Filter == null;
        }

        protected void SetPositionInExpressionAtBegin()
        {
            SetPositionInExpression(0);
        }

        /// <summary>
        /// For the exact text "Sum()" the caret goes to index 4, between the parentheses; any other
        /// text puts it at the start.
        /// </summary>
        protected void SetPositionInSumExpression()
        {
            if (ExpressionTextBox.Text == "Sum()")
                SetPositionInExpression(4);
            else
                SetPositionInExpressionAtBegin();
        }

        /// <summary>
        /// A zero-length selection places the caret; controls other than TextBox and
        /// StiMultiEditBox are left untouched.
        /// </summary>
        protected void SetPositionInExpression(int start)
        {
            var textbox = ExpressionTextBox as TextBox;
            if (textbox != null)
            {
                textbox.Select(start, 0);
                return;
            }

            var multiEdit = ExpressionTextBox as StiMultiEditBox;
            if (multiEdit != null)
            {
                multiEdit.Select(start, 0);
            }
        }

        /// <summary>
        /// Creates a field, puts the caret at the start, focuses the editor and redraws the
        /// element.
        /// </summary>
        protected void MenuItemField_Click(object sender, EventArgs e)
        {
            CreateNewField();
            SetPositionInExpressionAtBegin();
            ExpressionTextBox?.Focus();
            EditorForm.RefreshElementView();
        }

        /// <summary>
        /// The submenu is rebuilt on every open, so data sources added since the menu was built
        /// appear too.
        /// </summary>
        protected void MenuItemField_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var menuItem = sender as StiButtonItemX;
            menuItem.SubItems.Clear();

            var currentDataColumn = GetCurrentDataColumn();
            foreach (StiDataSource dataSource in Element.Report.Dictionary.DataSources)
            {
                // A data source is bolded when it contains the column in the current expression.
                var selected = currentDataColumn != null && dataSource.Columns.Contains(currentDataColumn as StiDataColumn)
                    && AllowMarkDataColumn;

                var dataSourceItem = new StiButtonItemX
                {
                    Text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && (UseAliases ?? false)),
                    Image = StiDataImages.Get("DataSource"),
                    FontBold = selected,
                    HotFontBold = selected,
                    Tag = dataSource
                };
                menuItem.SubItems.Add(dataSourceItem);
                // Placeholder so each data source opens as a submenu whose columns are filled by
                // MenuItemDataSource_PopupOpen.
                dataSourceItem.SubItems.Add(new StiButtonItemX());
                dataSourceItem.PopupOpen += MenuItemDataSource_PopupOpen;
            }
        }

        /// <summary>
        /// Serves the top-level variable item, whose Tag is the dictionary, and each category item,
        /// whose Tag is the category variable, so nesting reuses this handler.
        /// </summary>
        protected void MenuItemVariable_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var menuItem = sender as StiButtonItemX;
            menuItem.SubItems.Clear();

            var parent = menuItem.Tag;

            List<StiVariable> variables = null;

            // Inside a category only that category's variables are listed; otherwise all variables
            // are taken.
            if (parent is StiVariable) variables = Report.Dictionary.Variables.GetAllVariablesOfCategory((parent as StiVariable).Category);
            if (variables == null) variables = Report.Dictionary.Variables.ToList();

            var currentVariable = GetCurrentVariable();
            foreach (StiVariable variable in variables)
            {
                // At the top level, variables that belong to a category are skipped because they
                // appear under their category entry; category entries themselves are kept.
                if (parent is StiDictionary && !string.IsNullOrWhiteSpace(variable.Category) && !variable.IsCategory) continue;

                var disabled = false;

                // Category entries are exempt from the numeric and image checks so they stay open
                // for browsing.
                if (OnlyNumeric && !variable.Type.IsNumericOrIntegerType() && !variable.Type.IsNumericOrIntegerRangeType() && !variable.IsCategory) disabled = true;
                if (OnlyImage && !typeof(Image).IsAssignableFrom(variable.Type) && variable.Type != typeof(string) && variable.Type != typeof(byte[]) && !variable.IsCategory) disabled = true;
                if (OnlyDate && !variable.Type.IsDateType() && !variable.Type.IsDateRangeType()) disabled = true;

                var selected = currentVariable == variable.Name;

                var variableItem = new StiButtonItemX
                {
                    Text = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && (UseAliases ?? false)),
                    FontBold = selected && AllowMarkDataColumn,
                    HotFontBold = selected && AllowMarkDataColumn,
                    Tag = variable,
                    Enabled = !disabled,
                    Image = variable.IsCategory ? StiDataImages.Get("Category") : StiDataImages.Get(StiDataImages.GetImageKeyFromVariable(variable))
                };

                if (variable.IsCategory)
                {
                    // Placeholder that makes the category expandable until its own popup fills it.
                    variableItem.SubItems.Add(new StiButtonItemX { Text = "Temp" });
                    variableItem.PopupOpen += MenuItemVariable_PopupOpen;

                    var variables2 = this.Report.Dictionary.Variables.GetAllVariablesOfCategory(variable.Category);
                    // A category is bolded when any variable in it matches the current expression.
                    var catSelected = variables2.Any(v => v.Name == GetCurrentVariable());
                    variableItem.FontBold = catSelected && AllowMarkDataColumn;
                    variableItem.HotFontBold = catSelected && AllowMarkDataColumn;
                }

                variableItem.Click += MenuItemVariable_Click;

                menuItem.SubItems.Add(variableItem);
            }
        }

        /// <summary>
        /// Clicking a category does nothing; a variable click writes its expression, creates a
        /// field when nothing is selected, and refreshes the form.
        /// </summary>
        protected virtual void MenuItemVariable_Click(object sender, EventArgs e)
        {
            var item = (StiButtonItemX)sender;
            var var = item.Tag as StiVariable;

            if (var.IsCategory) return;

            // Unmarks sibling entries at the same level before marking this one.
            item.Parent.SubItems.Cast<StiButtonItemX>().Where(b => b != item).ToList().ForEach(b => b.FontBold = b.HotFontBold = b.Checked = false);
            item.Checked = true;
            item.FontBold = item.HotFontBold = AllowMarkDataColumn;

            // The expression is written before a new field is created, so the caret and text are
            // set even when no field exists yet.
            ExpressionTextBox.Text = Funcs.ToExpression(var.Name);
            SetPositionInExpressionAtBegin();
            if (IsNeedCreateField(item))
            {
                CreateNewField();
                if (Meter != null)
                {
                    // A newly created meter takes the variable name as its expression and the menu
                    // text as its label; a new filter takes the name as its path.
                    Meter.Expression = (item.Tag as StiVariable)?.Name ?? (item.Tag as string);
                    Meter.Label = item.Text;
                }
                else if (Filter != null)
                {
                    Filter.Path = (item.Tag as StiVariable)?.Name ?? (item.Tag as string);
                }
            }

            // Keeps the list caption in step with the meter's current label.
            MeterList?.SetSelectedText(StiLabelHelper.GetLabel(Meter));

            if (Filter != null)
            {
                FilterList?.SetSelectedText(Filter.GetStringRepresentation());
            }

            (EditorForm as StiDataFiltersEditorForm)?.ClearLoadedFilterValues();
            (EditorForm as StiTableElementEditorForm)?.RefreshNodeImage();
            // Redraws the element and then the side panel so both reflect the new expression.
            EditorForm.RefreshElementView();
            EditorForm.RefreshUiPanel();
        }

        /// <summary>
        /// Builds one entry per column, whose Tag holds the full expression to insert: the column
        /// reference wrapped in the current function if there is one.
        /// </summary>
        protected void MenuItemDataSource_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var menuItem = sender as StiButtonItemX;
            var dataSource = menuItem.Tag as StiDataSource;
            var currentFunc = GetCurrentFunction();
            var currentDataColumn = GetCurrentDataColumn();
            menuItem.SubItems.Clear();

            foreach (StiDataColumn column in dataSource.Columns)
            {
                // When escaping changes either the data source or the column name, the reference
                // is bracketed; otherwise it stays plain, so "Orders.Price" with current function
                // "Sum" yields "Sum(Orders.Price)".
                var columnName = $"{dataSource.Name}.{column.NameInSource}";
                var columnName2 = $"{StiCodeDomSerializator.ReplaceSymbols(dataSource.Name)}.{StiCodeDomSerializator.ReplaceSymbols(column.NameInSource)}";
                if (columnName2 != columnName) columnName = $"[{columnName}]";

                var disabled = false;
                if (OnlyNumeric && !column.Type.IsNumericOrIntegerType() && !column.Type.IsNumericOrIntegerRangeType()) disabled = true;
                if (OnlyImage && !typeof(Image).IsAssignableFrom(column.Type) && column.Type != typeof(string) && column.Type != typeof(byte[])) disabled = true;
                if (OnlyDate && !column.Type.IsDateType() && !column.Type.IsDateRangeType()) disabled = true;

                // Marked only when it is the same column object the expression resolves to.
                var selected = currentDataColumn == column && AllowMarkDataColumn;

                var columnItem = new StiButtonItemX
                {
                    AutoCollapseOnClick = IsNewFieldItem(menuItem),
                    Checked = selected,
                    Image = StiDataImages.GetImageFromColumn(column),
                    FontBold = selected,
                    HotFontBold = selected,
                    Tag = string.IsNullOrWhiteSpace(currentFunc) ? columnName : $"{currentFunc}({columnName})",
                    Text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && (UseAliases ?? false)),
                    Enabled = !disabled
                };

                columnItem.Click += MenuItemDataColumn_Click;

                menuItem.SubItems.Add(columnItem);
            }
        }

        /// <summary>
        /// Marks the picked column, updates bold state on data source entries, creates a field when
        /// needed and writes the column expression into the editor.
        /// </summary>
        protected virtual void MenuItemDataColumn_Click(object sender, EventArgs e)
        {
            var item = (StiButtonItemX)sender;

            item.Parent.SubItems.Cast<StiButtonItemX>().Where(b => b != item).ToList().ForEach(b => b.FontBold = b.HotFontBold = b.Checked = false);
            // Resets marks on data source entries one level up, skipping the field item, which is
            // found by text and keeps its own marking.
            item.Parent.Parent.SubItems.Cast<StiButtonItemX>().ToList().ForEach(b =>
            {
                if (b.Tag is StiDataSource && b.Text != LocField)
                    b.FontBold = b.HotFontBold = b.Checked = false;
            });

            var datasourceItem = item.Parent as StiButtonItemX;
            // The owning data source is bolded unless it is the field item itself, as in the
            // single-source case.
            if (datasourceItem.Tag is StiDataSource && datasourceItem.Text != LocField && AllowMarkDataColumn)
                datasourceItem.FontBold = datasourceItem.HotFontBold = true;

            item.Checked = true;
            item.FontBold = item.HotFontBold = AllowMarkDataColumn;

            // A newly created meter takes the expression and the column text as its label; a new
            // filter takes the expression as its path.
            if (IsNeedCreateField(item))
            {
                CreateNewField();
                if (Meter != null)
                {
                    Meter.Expression = item.Tag as string;
                    Meter.Label = item.Text;
                }
                else if (Filter != null)
                {
                    Filter.Path = item.Tag as string;
                }
            }

            // A label equal to the last dotted segment of the old expression is treated as
            // auto-derived and replaced; for example, expression "Orders.Price" with label "Price"
            // takes the new column's text, while a custom label is kept.
            if (Meter != null && ExpressionTextBox.Text.EndsWith("." + Meter.Label))
            {
                Meter.Label = item.Text;
            }

            // Written after the label check, since that check reads the old expression text.
            ExpressionTextBox.Text = item.Tag as string;
            SetPositionInExpressionAtBegin();

            MeterList?.SetSelectedText(StiLabelHelper.GetLabel(Meter));

            if (Filter != null)
            {
                FilterList?.SetSelectedText(Filter.GetStringRepresentation());
            }

            (EditorForm as StiDataFiltersEditorForm)?.ClearLoadedFilterValues();
            (EditorForm as StiTableElementEditorForm)?.RefreshNodeImage();
            EditorForm.RefreshElementView();
            EditorForm.RefreshUiPanel();
        }
        #endregion

        /// <summary>
        /// Filter variant: MeterList stays null, so meter-only commands are skipped.
        /// </summary>
        public StiExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm editorForm, StiDataFilterListBox list)
        {
            ExpressionMenu = expressionMenu;
            ExpressionTextBox = expressionTextBox;
            EditorForm = editorForm;
            FilterList = list;
        }

        /// <summary>
        /// Meter variant: FilterList stays null, so Filter is always null.
        /// </summary>
        public StiExpressionMenu(ButtonItem expressionMenu, Control expressionTextBox, StiElementEditorForm editorForm, StiMeterListBox list)
        {
            ExpressionMenu = expressionMenu;
            ExpressionTextBox = expressionTextBox;
            EditorForm = editorForm;
            MeterList = list;
        }
    }
}
