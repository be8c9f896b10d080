/*
 * Fills a given menu button with items that insert references into the text editor: a data-sources
 * submenu, a variables submenu, then one item per measure and a new-measure item. Submenus are
 * filled lazily: each parent gets a placeholder "Temp" child so it opens as a popup, and its
 * PopupOpen handler clears that child and builds the real entries. Clicking a variable, column or
 * measure item writes a braced reference at the rich text box's selection. The four fields are set
 * once in the constructor and shared by all the handlers. Nothing here clears the menu, so calling
 * Create twice on one menu adds every item again.
 */
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiTextFieldMenu
    {
        #region Methods
        /// <summary>
        /// The call order fixes the layout: data sources, then variables, then measures.
        /// </summary>
        public void Create()
        {
            CreateDataSources();
            CreateVariables();
            CreateMeasures();
        }

        public void CreateDataSources()
        {
            // With no report or no data sources, no submenu is added at all.
            if (report == null || report.Dictionary.DataSources.Count == 0)
                return;

            var itemDataSource = new StiButtonItemX
            {
                Text = Loc.GetMain("DataSources"),
                Image = StiDataImages.Get("DataSource"),
                BeginGroup = true
            };
            itemDataSource.PopupOpen += ItemDataSources_PopupOpen;

            // The placeholder only makes the item expandable; ItemDataSources_PopupOpen replaces
            // it on every opening.
            itemDataSource.SubItems.Add(new StiButtonItemX { Text = "Temp" });
            
            this.menu.SubItems.Add(itemDataSource);
        }

        public void CreateVariables()
        {
            if (report == null || report.Dictionary.Variables.Count == 0)
                return;

            // Tag holds the dictionary itself, which tells ItemVariable_PopupOpen that this is the
            // top level rather than a category.
            var itemVariable = new StiButtonItemX
            {
                Text = Loc.GetMain("Variables"),
                Image = StiDataImages.Get("Variable"),
                Tag = report.Dictionary
            };
            itemVariable.PopupOpen += ItemVariable_PopupOpen;
            itemVariable.SubItems.Add(new StiButtonItemX { Text = "Temp" });

            this.menu.SubItems.Add(itemVariable);
        }

        public void CreateMeasures()
        {
            if (textElement == null)
                return;

            // index only serves to set BeginGroup on the first measure, which separates the
            // measures from the submenus above.
            int index = 0;
            foreach (StiTextMeasureMeter measureMeter in textElement.Measures)
            {
                var itemMeasure = new StiButtonItemX
                {
                    BeginGroup = index == 0,
                    Text = measureMeter.GetUniqueName(),
                    Image = StiReportDesignImages.Meters.Measure(StiImageSize.Normal, false),
                    Tag = measureMeter
                };

                itemMeasure.Click += this.Item_Click;

                this.menu.SubItems.Add(itemMeasure);
                index++;
            }

            // The new-measure item is added even when the element has no measures, so the menu
            // always offers a way to create one.
            var itemAddMeasure = new Report.Design.Controls.StiButtonItemX()
            {
                BeginGroup = true,
                Text = Loc.Get("Dashboard", "NewMeasure")
            };

            itemAddMeasure.Click += this.ItemAddMeasure_Click;

            this.menu.SubItems.Add(itemAddMeasure);
        }

        /// <summary>
        /// Adds a measure preset to "Sum(DataSource.Field)", refreshes and selects it in the
        /// editor, and then switches the editor to its expression view.
        /// </summary>
        private void ItemAddMeasure_Click(object sender, EventArgs e)
        {
            this.textElement.Measures.Add(new StiTextMeasureMeter { Expression = "Sum(DataSource.Field)" });
            this.editor.ReadMeasures();
            this.editor.SelectLastMeter();

            this.editor.GoToExpressionEditor();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The list is rebuilt on every opening, so data sources added since the last one appear;
        /// sources hidden by the dictionary restrictions are skipped.
        /// </summary>
        protected void ItemDataSources_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var itemDataSource = sender as StiButtonItemX;
            itemDataSource.SubItems.Clear();

            foreach (StiDataSource data in this.report.Dictionary.DataSources)
            {
                if (!this.report.Dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.DataSource))
                    continue;

                var item = new StiButtonItemX
                {
                    Text = data.ToString(UseAliases.GetValueOrDefault() && StiOptions.Dictionary.ShowOnlyAliasForDataSource),
                    Image = StiDataImages.Get("DataSource"),
                    Tag = data,
                };

                // Each data source gets its own placeholder, and ItemDataColumn_PopupOpen loads
                // its columns when it is opened.
                item.SubItems.Add(new StiButtonItemX { Text = "Temp" });
                item.PopupOpen += this.ItemDataColumn_PopupOpen;

                itemDataSource.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Serves both the top-level item (Tag is the dictionary) and category items (Tag is the
        /// category variable), which reuse this handler recursively. At the top level, variables
        /// that have a category but are not category entries are skipped. For example, variable A
        /// with no category, variable B in "Sales" and the "Sales" category entry show as A and
        /// Sales, and opening Sales lists its variables.
        /// </summary>
        protected void ItemVariable_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var itemVariable = sender as StiButtonItemX;

            object tag = itemVariable.Tag;
            List<StiVariable> variables = null;
            var categoryVariable = tag as StiVariable;
            if (categoryVariable != null)
                variables = this.report.Dictionary.Variables.GetAllVariablesOfCategory(categoryVariable.Category);

            // This is the fallback when the Tag is not a variable or the category lookup returned
            // null: all variables are used.
            if (variables == null)
                variables = this.report.Dictionary.Variables.ToList();

            itemVariable.SubItems.Clear();

            foreach (StiVariable variable in variables)
            {
                if (tag is StiDictionary && !string.IsNullOrWhiteSpace(variable.Category) && !variable.IsCategory)
                    continue;

                if (!this.report.Dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    continue;

                var item = new StiButtonItemX
                {
                    Text = variable.ToString(UseAliases.GetValueOrDefault() && StiOptions.Dictionary.ShowOnlyAliasForVariable),
                    Tag = variable,
                    Image = variable.IsCategory ? StiDataImages.Get("Category") : StiDataImages.Get(StiDataImages.GetImageKeyFromVariable(variable))
                };

                item.Click += this.Item_Click;
                
                // Category entries get a placeholder and this same handler, so their contents are
                // built only when they are opened.
                if (variable.IsCategory)
                {
                    item.SubItems.Add(new StiButtonItemX { Text = "Temp" });
                    item.PopupOpen += this.ItemVariable_PopupOpen;
                }
                
                itemVariable.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Builds the text to insert from the item's Tag: a variable gives "{Name}", a measure
        /// gives "{uniqueName}" and a column gives "{Source.Column}", with names passed through
        /// ReplaceSymbols. For example, column Id of source Orders gives "{Orders.Id}" when
        /// ReplaceSymbols leaves both names unchanged. Any other Tag leaves the text empty and
        /// nothing is inserted.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            var itemSelect = sender as StiButtonItemX;
            string text = "";

            var itemVariable = itemSelect.Tag as StiVariable;
            if (itemVariable != null)
                text = "{" + StiCodeDomSerializator.ReplaceSymbols(itemVariable.Name) + "}";

            var itemMeasure = itemSelect.Tag as StiTextMeasureMeter;
            if (itemMeasure != null)
            {
                // The name starts as the label shown in the menu, but is replaced by the measure's
                // current unique name, found by reference, so a rename after the menu was built is
                // still followed.
                var name = itemSelect.Text;

                var uniqueNames = StiTextMeasureMeter.GetUniqueNames(this.textElement.Measures);
                foreach (var pair in uniqueNames)
                {
                    if (pair.Value == itemMeasure)
                    {
                        name = pair.Key;
                        break;
                    }
                }

                text = "{" + name + "}";
            }

            var itemColumn = itemSelect.Tag as StiDataColumn;
            if (itemColumn != null)
                text = "{" + StiCodeDomSerializator.ReplaceSymbols(itemColumn.DataSource.Name) + "." + StiCodeDomSerializator.ReplaceSymbols(itemColumn.Name) + "}";

            // Assigning SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected.
            if (!string.IsNullOrEmpty(text))
                this.editor.TextEditorControl.RichTextBox.SelectedText = text;
        }

        private void ItemDataColumn_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var itemColumn = (StiButtonItemX)sender;

            var itemDataSource = sender as StiButtonItemX;
            // The Tag must be the StiDataSource set in ItemDataSources_PopupOpen; otherwise
            // dataSource is null and the loop throws.
            var dataSource = itemDataSource.Tag as StiDataSource;

            itemDataSource.SubItems.Clear();

            foreach (StiDataColumn column in dataSource.Columns)
            {
                string nameForShow = dataSource.Name + "." + column.NameInSource;
                string nameInSource = StiCodeDomSerializator.ReplaceSymbols(dataSource.Name) + "." + StiCodeDomSerializator.ReplaceSymbols(column.NameInSource);

                if (nameInSource != nameForShow)
                    nameForShow = $"[{nameForShow}]";

                // The column itself is kept in Tag so that Item_Click can build the
                // source-qualified reference.
                var item = new StiButtonItemX
                {
                    Image = StiDataImages.GetImageFromColumn(column),
                    Tag = column,
                    Text = column.ToString(UseAliases.GetValueOrDefault() && StiOptions.Dictionary.ShowOnlyAliasForDataColumn)
                };

                itemDataSource.SubItems.Add(item);

                item.Click += this.Item_Click;
            }
        }

        /// <summary>
        /// Null when there is no report or no designer; callers turn that into false through
        /// GetValueOrDefault.
        /// </summary>
        protected bool? UseAliases => report?.Designer?.UseAliases;
        #endregion

        #region Fields
        private StiReport report;
        private ButtonItem menu;
        private StiTextElementEditorForm editor;
        private StiTextElement textElement;
        #endregion

        public StiTextFieldMenu(StiReport report, ButtonItem menu, StiTextElementEditorForm editor, StiTextElement textElement)
        {
            this.report = report;
            this.menu = menu;
            this.editor = editor;
            this.textElement = textElement;
        }
    }
}
