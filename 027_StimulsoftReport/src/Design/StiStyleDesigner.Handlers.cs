/*
 * Manages the style designer's tree of styles and mirrors it in two structures. HashStyles maps a
 * group name to its list of styles, with the empty key holding ungrouped root styles, and
 * HashAllStyles holds every style flat. PrepareStyles fills both from Styles, and Build redraws
 * the whole tree from them: sorted group folders first, then root styles, each filtered by
 * showStyles and the search text. AddStyle, ProcessDropStyleTo and the CollectionName case of the
 * property-grid handler change the lists and insert one node at a computed position instead of
 * rebuilding. Closing the form either undoes back to a saved key or saves and applies the styles.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
#endregion

namespace Stimulsoft.Report.Design
{
    public partial class StiStyleDesigner : Design.Inplace.StiInplaceToolForm
    {
        #region Methods.AddStyle
        /// <summary>
        /// When styleType is given and StiStyleBasedHelper returns info for it, the style passed in
        /// is replaced by the one built in StiCreateStyleBasedForm. Otherwise the passed style is
        /// used as is. The style is then named, registered, made visible by type, placed in the
        /// selected group and given its own tree node.
        /// </summary>
        private void AddStyle(StiBaseStyle style, Type styleType, string baseName = null)
        {
            // With no base name, the localized "Style" text is used as the stem for the generated
            // name.
            if (baseName == null)
                baseName = StiLocalization.Get("FormStyleDesigner", "Style");

            if (styleType != null)
            {
                // The helper info depends on whether the current page is a dashboard. A null
                // result skips the dialog and keeps the passed style.
                var isDashboard = Designer.Report.GetCurrentPage().IsDashboard;
                var info = StiStyleBasedHelper.GetInfo(styleType, isDashboard);
                if (info != null)
                {
                    using (var form = new StiCreateStyleBasedForm(info, isDashboard))
                    {
                        form.Owner = this;
                        // Cancelling returns before any name, list or node is touched, so nothing
                        // is added.
                        if (form.ShowDialog() != DialogResult.OK) return;
                        style = form.ResultStyle;
                    }
                }
            }

            style.Name = GenerateNewStyleName(baseName);
            // The selected group name is used as the key into HashStyles below, so that key must
            // already exist in the dictionary.
            var groupStyle = GetCurrentSelectedGroup();

            HashAllStyles.Add(style);
            // If the new style's type is not in showStyles, the matching show menu item is
            // checked. If the type is still missing from showStyles afterwards, FilterStyles below
            // drops the style and the method returns at the -1 check without adding a node.
            var t = style.GetType();
            if (t == chartStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowChartStyle.Checked = true;
                }
            }
            else if (t == indicatorStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowIndicatorStyle.Checked = true;
                }
            }
            else if (t == progressStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowProgressStyle.Checked = true;
                }
            }
            else if (t == crossTabStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowCrossTabStyle.Checked = true;
                }
            }
            else if (t == dialogStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowDialogStyle.Checked = true;
                }
            }
            else if (t == watermarkStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowWatermarkStyle.Checked = true;
                }
            }
            else if (t == gaugeStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowGaugeStyle.Checked = true;
                }
            }
            else if (t == mapStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowMapStyle.Checked = true;
                }
            }
            else if (t == componentStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowComponentStyle.Checked = true;
                }
            }
            else if (t == tableStyleType || t == tableElementStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowTableStyle.Checked = true;
                }
            }
            else if (t == cardsStyleType)
            {
                if (!showStyles.Contains(t))
                {
                    miShowCardsStyle.Checked = true;
                }
            }
            else
            {
                // Custom style types have their own show buttons, each carrying its Type in Tag.
                // The first button whose type matches is checked.
                foreach (ButtonItem b in customShowItems)
                {
                    if (t == (Type)b.Tag)
                    {
                        b.Checked = true;
                        break;
                    }
                }
            }

            // In both branches CollectionName is set to the selected group. When moving is allowed
            // and the selected node is a style with no group, the new style goes into the root
            // list instead.
            if (AllowMoveStyles)
            {
                style.CollectionName = groupStyle;

                TreeNode dropTo = treeViewStyles.SelectedNode;
                if (dropTo == null || dropTo.Tag is string)
                {
                    HashStyles[groupStyle].Add(style);
                }
                else
                {
                    var baseStyle = (StiBaseStyle)dropTo.Tag;
                    if (string.IsNullOrEmpty(baseStyle.CollectionName))
                    {
                        HashStyles[string.Empty].Add(style);
                    }
                    else
                    {
                        HashStyles[groupStyle].Add(style);
                    }
                }
            }
            else
            {
                style.CollectionName = groupStyle;
                HashStyles[groupStyle].Add(style);
            }

            // The tree position comes from the style's index in the filtered, sorted list, so the
            // node lands where Build would have put it.
            var list = FilterStyles(HashStyles[groupStyle]);
            var index = list.IndexOf(style);
            if (index == -1) return;

            // At the top level, root styles follow the group folders, so the index is shifted by
            // the number of group keys. For example, with keys "", "A" and "B", Count is 3 and
            // filtered index 0 becomes tree index 2.
            if (groupStyle == string.Empty)
                index += HashStyles.Count - 1;

            var newNode = new TreeNode(style.Name)
            {
                Tag = style
            };
            if (groupStyle == string.Empty)
            {
                treeViewStyles.Nodes.Insert(index, newNode);
            }
            else
            {
                var folderNode = FindGroupNode(groupStyle);
                folderNode.Nodes.Insert(index, newNode);
            }

            treeViewStyles.SelectedNode = newNode;
            // Marks that the style set was modified in this session.
            changed = true;

            UpdateNoStyleState();
            UpdateState();
        }
        #endregion

        #region Methods.PrepareStyles
        /// <summary>
        /// Collects into hashUsedStylesInReport the name of every style referenced by the report's
        /// components, adding each name only once. Sources are condition styles, the type-specific
        /// style of cross-tabs, gauges, maps and charts, the component style, a dashboard element's
        /// custom style, and odd/even styles.
        /// </summary>
        private void FillUsedStylesInReport()
        {
            var components = Report.GetComponents();
            foreach (StiComponent comp in components)
            {
                foreach (var item in comp.Conditions)
                {
                    var cond = item as StiCondition;
                    // Condition style names that both start and end with "##" are skipped, as are
                    // empty names.
                    if (cond != null && !string.IsNullOrEmpty(cond.Style) && !(cond.Style.StartsWith("##") && cond.Style.EndsWith("##")) && !hashUsedStylesInReport.Contains(cond.Style))
                        hashUsedStylesInReport.Add(cond.Style);
                }

                var crossTab = comp as StiCrossTab;
                var gauge = comp as StiGauge;
                var map = comp as StiMap;
                var chart = comp as StiChart;

                // These branches are exclusive. A cross-tab, gauge, map or chart with a non-empty
                // specific style does not also record its ComponentStyle or odd/even styles. With
                // an empty specific style it falls through to the generic branch.
                if (crossTab != null && !string.IsNullOrEmpty(crossTab.CrossTabStyle))
                {
                    if (!hashUsedStylesInReport.Contains(crossTab.CrossTabStyle))
                        hashUsedStylesInReport.Add(crossTab.CrossTabStyle);
                }
                else if (gauge != null && !string.IsNullOrEmpty(gauge.CustomStyleName))
                {
                    if (!hashUsedStylesInReport.Contains(gauge.CustomStyleName))
                        hashUsedStylesInReport.Add(gauge.CustomStyleName);
                }
                else if (map != null && !string.IsNullOrEmpty(map.CustomStyleName))
                {
                    if (!hashUsedStylesInReport.Contains(map.CustomStyleName))
                        hashUsedStylesInReport.Add(map.CustomStyleName);
                }
                else if (chart != null && !string.IsNullOrEmpty(chart.CustomStyleName))
                {
                    if (!hashUsedStylesInReport.Contains(chart.CustomStyleName))
                        hashUsedStylesInReport.Add(chart.CustomStyleName);
                }
                else
                {
                    if (!string.IsNullOrEmpty(comp.ComponentStyle) && !hashUsedStylesInReport.Contains(comp.ComponentStyle))
                        hashUsedStylesInReport.Add(comp.ComponentStyle);

                    if (comp is IStiDashboardElementStyle)
                    {
                        var dashboardStyle = (IStiDashboardElementStyle)comp;

                        // A dashboard element's custom style name counts only when its Style ident
                        // is Custom.
                        if (dashboardStyle.Style == StiElementStyleIdent.Custom && !string.IsNullOrEmpty(dashboardStyle.CustomStyleName) && !hashUsedStylesInReport.Contains(dashboardStyle.CustomStyleName))
                            hashUsedStylesInReport.Add(dashboardStyle.CustomStyleName);
                    }

                    var st = comp as IStiOddEvenStyles;
                    if (st != null)
                    {
                        if (!string.IsNullOrEmpty(st.OddStyle) && !hashUsedStylesInReport.Contains(st.OddStyle))
                            hashUsedStylesInReport.Add(st.OddStyle);
                        if (!string.IsNullOrEmpty(st.EvenStyle) && !hashUsedStylesInReport.Contains(st.EvenStyle))
                            hashUsedStylesInReport.Add(st.EvenStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Splits Styles into HashStyles by CollectionName and adds each one to HashAllStyles.
        /// Dictionary.Add throws if the empty key already exists, so this expects an empty
        /// HashStyles.
        /// </summary>
        private void PrepareStyles()
        {
            var rootStyles = new List<StiBaseStyle>();
            HashStyles.Add(string.Empty, rootStyles);

            foreach (StiBaseStyle style in Styles)
            {
                var dictStyle = style;

                HashAllStyles.Add(dictStyle);

                if (string.IsNullOrEmpty(dictStyle.CollectionName))
                {
                    rootStyles.Add(dictStyle);
                }
                else
                {
                    // Group lists are created the first time their name appears. Within each list,
                    // styles keep their order in Styles.
                    List<StiBaseStyle> hash;
                    HashStyles.TryGetValue(dictStyle.CollectionName, out hash);
                    if (hash == null)
                    {
                        hash = new List<StiBaseStyle>();
                        HashStyles.Add(dictStyle.CollectionName, hash);
                    }
                    hash.Add(dictStyle);
                }
            }
        }

        /// <summary>
        /// Type equality is exact, so a derived style type is shown only when that exact type is in
        /// showStyles.
        /// </summary>
        private bool AllowShowingStyle(Type type)
        {
            return showStyles.Contains(type);
        }

        /// <summary>
        /// Returns a new list and leaves the input unchanged. Styles are filtered by shown type,
        /// then by a case-insensitive substring of findText when it is not null. An empty findText
        /// matches every style. Results are then ordered by name for Asc or Desc; any other sort
        /// order keeps the list's own order. For example, "head" matches "PageHeader".
        /// </summary>
        private List<StiBaseStyle> FilterStyles(List<StiBaseStyle> list)
        {
            var filteredStyles = list.Where(x => AllowShowingStyle(x.GetType()));

            if (findText != null)
            {
                var lowerFindText = findText.ToLowerInvariant();
                filteredStyles = filteredStyles.Where(x => x.Name.ToLowerInvariant().Contains(lowerFindText));
            }

            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return filteredStyles.OrderBy(x => x.Name).ToList();

                case StiDictionarySortOrder.Desc:
                    return filteredStyles.OrderByDescending(x => x.Name).ToList();
            }

            return filteredStyles.ToList();
        }

        /// <summary>
        /// Returns the group names without the root key. They are sorted like the styles; otherwise
        /// they keep the dictionary's enumeration order.
        /// </summary>
        private List<string> GetSortCategories()
        {
            var keys = HashStyles.Keys.ToList();
            keys.Remove(string.Empty);

            switch (sortType)
            {
                case StiDictionarySortOrder.Asc:
                    return keys.OrderBy(x => x).ToList();

                case StiDictionarySortOrder.Desc:
                    return keys.OrderByDescending(x => x).ToList();
            }

            return keys;
        }
        #endregion

        #region Methods.Other
        /// <summary>
        /// Rebuilds the tree from HashStyles and tries to reselect the previously selected node by
        /// comparing its Tag. Group names match as strings and styles match by object.
        /// selectedNodeTag is cleared at the first match, so only one node is reselected.
        /// lockUpdateState stays true during the rebuild and is cleared before the single
        /// UpdateState call at the end.
        /// </summary>
        private void Build()
        {
            lockUpdateState = true;
            if (treeViewStyles.SelectedNode != null)
                selectedNodeTag = treeViewStyles.SelectedNode.Tag;

            treeViewStyles.BeginUpdate();
            treeViewStyles.Nodes.Clear();

            var sortCategories = GetSortCategories();
            if (sortCategories.Count > 0)
            {
                foreach (string collectionName in sortCategories)
                {
                    var list = FilterStyles(HashStyles[collectionName]);
                    // A group whose styles are all filtered out gets no folder node.
                    if (list.Count > 0)
                    {
                        var groupNode = new TreeNode(collectionName)
                        {
                            Tag = collectionName
                        };
                        treeViewStyles.Nodes.Add(groupNode);

                        if (selectedNodeTag != null && selectedNodeTag.Equals(collectionName))
                        {
                            selectedNodeTag = null;
                            treeViewStyles.SelectedNode = groupNode;
                        }

                        foreach (StiBaseStyle item in list)
                        {
                            var styleNode = new TreeNode(item.Name)
                            {
                                Tag = item
                            };
                            groupNode.Nodes.Add(styleNode);
                            if (selectedNodeTag != null && selectedNodeTag.Equals(item))
                            {
                                selectedNodeTag = null;
                                treeViewStyles.SelectedNode = styleNode;
                            }
                        }

                        // A group is expanded if the user had expanded it, or while a search is
                        // active so that matches are visible. lockExpand keeps
                        // TreeViewStyles_AfterExpand from recording these programmatic expansions.
                        if (this.hashExpandedCollections.Contains(collectionName) ||
                            !string.IsNullOrEmpty(this.findText))
                        {
                            this.lockExpand = true;
                            groupNode.Expand();
                            this.lockExpand = false;
                        }
                    }
                }
            }

            // Root styles are added after all folders, which is the layout the index offsets
            // elsewhere rely on.
            var styles = FilterStyles(HashStyles[string.Empty]);
            if (styles.Count > 0)
            {
                foreach (StiBaseStyle item in styles)
                {
                    var node = new TreeNode(item.Name)
                    {
                        Tag = item
                    };
                    treeViewStyles.Nodes.Add(node);

                    if (selectedNodeTag != null && selectedNodeTag.Equals(item))
                    {
                        selectedNodeTag = null;
                        treeViewStyles.SelectedNode = node;
                    }
                }
            }

            lockUpdateState = false;
            selectedNodeTag = null;
            treeViewStyles.EndUpdate();
            UpdateState();
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// Moves the dragged style out of its current list and into the list given by the drop
        /// target. There are three cases: the root (no target, or a root style as target), a group
        /// folder (the style is appended), or a grouped style (the style goes before it when isUp,
        /// after it otherwise). For example, a target at index 2 with isUp false puts the style at
        /// index 3.
        /// </summary>
        internal void ProcessDropStyleTo(TreeNode dragNode, TreeNode dropTo, bool isUp)
        {
            var style = (StiBaseStyle)dragNode.Tag;

            if (string.IsNullOrEmpty(style.CollectionName))
            {
                HashStyles[string.Empty].Remove(style);
            }
            else
            {
                var styles = HashStyles[style.CollectionName];
                styles.Remove(style);
                if (styles.Count == 0)
                {
                    // A group emptied by the drag loses its key and folder node, unless the drop
                    // target is that same folder. In that case the string branch below adds the
                    // style back to the list, so the key must stay.
                    if (dropTo == null || !(dropTo.Tag is string && (string)dropTo.Tag == style.CollectionName))
                    {
                        var folderNode = FindGroupNode(style.CollectionName);
                        treeViewStyles.Nodes.Remove(folderNode);

                        HashStyles.Remove(style.CollectionName);
                    }
                }
            }
            // CollectionName is cleared first; the group branches below set it again.
            style.CollectionName = string.Empty;

            if (dropTo == null || (dropTo.Tag is StiBaseStyle &&
                string.IsNullOrEmpty(((StiBaseStyle)dropTo.Tag).CollectionName)))
            {
                var styles = (List<StiBaseStyle>)HashStyles[string.Empty];

                if (dropTo != null)
                {
                    var index = styles.IndexOf((StiBaseStyle)dropTo.Tag);
                    if (!isUp) index++;
                    styles.Insert(index, style);
                }
                else
                {
                    styles.Add(style);
                }

                // The tree index uses the style's place in the unfiltered root list, plus the
                // number of group keys. For example, with root list [a, style] and keys "", "G1"
                // and "G2", the index is 1 + 2 = 3.
                var index2 = styles.IndexOf(style) + (HashStyles.Count - 1);

                var node = new TreeNode(style.Name) { Tag = style };
                treeViewStyles.Nodes.Insert(index2, node);
                treeViewStyles.SelectedNode = node;
            }
            else if (dropTo.Tag is string)
            {
                var collectionName = (string)dropTo.Tag;
                var list = HashStyles[collectionName];
                list.Add(style);

                // The style was just appended, so this index is the last position in the group.
                var index = list.IndexOf(style);
                style.CollectionName = collectionName;

                var folderNode = FindGroupNode(collectionName);
                var node = new TreeNode(style.Name) { Tag = style };
                folderNode.Nodes.Insert(index, node);
                treeViewStyles.SelectedNode = node;
            }
            else
            {
                var dropStyle = (StiBaseStyle)dropTo.Tag;
                var collectionName = dropStyle.CollectionName;

                var list = HashStyles[collectionName];
                var pos = list.IndexOf(dropStyle);
                if (isUp == false) pos++;

                style.CollectionName = collectionName;
                list.Insert(pos, style);

                var node = new TreeNode(style.Name) { Tag = style };
                var folderNode = FindGroupNode(collectionName);
                folderNode.Nodes.Insert(pos, node);
                treeViewStyles.SelectedNode = node;
            }
            UpdateState();
        }
        #endregion

        #region Handlers.MainButtons
        /// <summary>
        /// Both OK and Cancel only close the form. Whether edits are kept is decided in
        /// This_FormClosed from DialogResult.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.StyleDesigner);
        }

        /// <summary>
        /// Saves form placement and the sort order, then does the close work once under the shared
        /// closing lock. The IsFormClosed flag stops a second pass. Collect runs after the lock is
        /// released.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
            // Settings are loaded before the sort value is set, so the saved file keeps the other
            // stored values.
            StiSettings.Load();
            StiSettings.Set("StiStyleDesigner", "Sort", (int)sortType);
            StiSettings.Save();

            lock (StiInplaceEditorForm.FormClosingObject)
            {
                StiPropertiesPanelService.SetDisplayValue(Designer, null);
                StiPropertiesPanelService.UnlockRefreshing(Designer);

                if (IsFormClosed) return;
                IsFormClosed = true;

                // Without OK, the designer's undo stack is rolled back to cancelUndoRedoKey, which
                // discards every change made in this form.
                if (DialogResult != DialogResult.OK)
                    StiActions.Clipboard.InvokeUndoToSpecificKey(Designer, cancelUndoRedoKey);
                else
                {
                    // On OK the styles are saved before the report reapplies them, so components
                    // pick up the edited versions.
                    SaveStyles();
                    PropertyGrid.SelectedObject = this.Original;
                    Designer.Refresh();
                    Report.ApplyStyles();
                }

                // The handler is detached before the grid goes back to Original. Otherwise the
                // reselection could still reach this form's property-change logic.
                this.PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
                this.PropertyGrid.SelectedObject = this.Original;
                this.Designer.InvokeSelectedObjectsChanged();
                this.Designer?.FindForm()?.Activate();
            }
            Collect();
        }
        #endregion

        #region Handlers.Keys
        /// <summary>
        /// Enter in the search box is swallowed. Escape clears an active search, rebuilding the
        /// tree if ProcessCleanFind returns true, and closes the form when the box is empty. Other
        /// shortcuts work only while the tree has focus.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && textBoxFindComponent.Focused)
            {
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                if (textBoxFindComponent.Text.Length > 0)
                {
                    if (ProcessCleanFind())
                        Build();
                }
                else
                {
                    Close();
                }
                return;
            }

            if (treeViewStyles.Focused)
            {
                // Ctrl+Up and Ctrl+Down move the selected style, and Ctrl+Insert pastes. The
                // return means Ctrl+Delete does not reach the Delete check.
                if ((ModifierKeys & Keys.Control) > 0)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Up:
                            e.Handled = true;
                            {
                                ProcessMoveUp();
                            }
                            break;

                        case Keys.Down:
                            e.Handled = true;
                            {
                                ProcessMoveDown();
                            }
                            break;

                        case Keys.Insert:
                            e.Handled = true;
                            {
                                ProcessStylePaste();
                            }
                            break;
                    }
                    return;
                }
                else if ((ModifierKeys & Keys.Shift) > 0)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Insert:
                            e.Handled = true;
                            {
                                ProcessStyleCopy();
                            }
                            break;
                        case Keys.C:
                            e.Handled = true;
                            {
                                ProcessStyleCopy();
                            }
                            break;
                        case Keys.V:
                            e.Handled = true;
                            {
                                ProcessStylePaste();
                            }
                            break;
                        case Keys.X:
                            e.Handled = true;
                            {
                                ProcessStyleCut();
                            }
                            break;
                    }
                }
                // Delete reuses the Remove button handler; the null sender and args are not read
                // there.
                if (e.KeyCode == Keys.Delete)
                {
                    e.Handled = true;
                    ButtonRemove_Click(null, null);
                }
            }
        }
        #endregion

        #region Handlers.ToolBarButtons
        /// <summary>
        /// Custom style buttons and menu items store the style Type in Tag, which selects the kind
        /// of style to create.
        /// </summary>
        private void ButtonAddCustomStyle_Click(object sender, EventArgs e)
        {
            var button = (ButtonItem)sender;
            ProcessNewCustomStyle((Type)button.Tag);
        }

        private void MenuItemAddCustomStyle_Click(object sender, EventArgs e)
        {
            var button = (ButtonItem)sender;
            ProcessNewCustomStyle((Type)button.Tag);
        }

        private void ButtonAddComponentStyle_Click(object sender, EventArgs e)
        {
            ProcessNewComponentStyle();
        }

        private void ButtonAddMapStyle_Click(object sender, EventArgs e)
        {
            ProcessNewMapStyle();
        }

        private void ButtonAddTableStyle_Click(object sender, EventArgs e)
        {
            ProcessNewTableStyle();
        }

        private void ButtonAddCardsStyle_Click(object sender, EventArgs e)
        {
            ProcessNewCardsStyle();
        }

        private void ButtonAddChartStyle_Click(object sender, EventArgs e)
        {
            ProcessNewChartStyle();
        }

        private void ButtonAddIndicatorStyle_Click(object sender, EventArgs e)
        {
            ProcessNewIndicatorStyle();
        }

        private void ButtonAddProgressStyle_Click(object sender, EventArgs e)
        {
            ProcessNewProgressStyle();
        }

        private void ButtonAddGaugeStyle_Click(object sender, EventArgs e)
        {
            ProcessNewGaugeStyle();
        }

        private void ButtonAddCrossTabStyle_Click(object sender, EventArgs e)
        {
            ProcessNewCrossTabStyle();
        }

        private void ButtonAddDialogStyle_Click(object sender, EventArgs e)
        {
            ProcessNewDialogStyle();
        }

        private void ButtonAddWatermarkStyle_Click(object sender, EventArgs e)
        {
            ProcessNewWatermarkStyle();
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            ProcessRemove();
        }

        private void ButtonStyleDuplicate_Click(object sender, EventArgs e)
        {
            ProcessStyleDuplicate();
        }

        private void ButtonStyleCut_Click(object sender, EventArgs e)
        {
            ProcessStyleCut();
        }

        private void ButtonStyleCopy_Click(object sender, EventArgs e)
        {
            ProcessStyleCopy();
        }

        private void ButtonStylePaste_Click(object sender, EventArgs e)
        {
            ProcessStylePaste();
        }

        private void ButtonStyleSave_Click(object sender, EventArgs e)
        {
            ProcessStyleSave();
        }

        private void ButtonStyleOpen_Click(object sender, EventArgs e)
        {
            ProcessStyleOpen();
        }

        private void ButtonStyleGet_Click(object sender, EventArgs e)
        {
            ProcessStyleGet();
        }

        private void ButtonStylesCreate_Click(object sender, EventArgs e)
        {
            ProcessStylesCreate();
        }
        #endregion

        #region Handlers.PropertyGrid
        /// <summary>
        /// Every change first goes through CheckUndoRedo. Border re-reads the style settings, Name
        /// validates and records renames, and CollectionName moves the style's node and list entry
        /// to the new group. The tree is then repainted and the element view refreshed.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            CheckUndoRedo();

            switch (e.ChangedItem.PropertyDescriptor.Name)
            {
                case "Border":
                    {
                        ReadStyleSettings();
                        UpdateState();
                    }
                    break;

                case "Name":
                    {
                        var result = true;

                        // This assumes the selected node holds a style, not a group name.
                        var style = (StiBaseStyle)treeViewStyles.SelectedNode.Tag;
                        var newName = e.ChangedItem.Value as string;
                        // A name is rejected if it is empty or equals the name of any other style;
                        // the comparison is case-sensitive.
                        if (string.IsNullOrEmpty(newName) || HashAllStyles.FirstOrDefault(x => x != style && x.Name == newName) != null)
                            result = false;

                        if (result)
                        {
                            var oldName = (string)e.OldValue;
                            // Renames are chained. If an entry already renamed something to the
                            // old name, that entry is updated, so A to B and then B to C leaves
                            // one entry, A to C.
                            var style4 = hashChangeName.FirstOrDefault(x => x.NewName == oldName);
                            if (style4 != null)
                            {
                                style4.NewName = newName;
                            }
                            else
                            {
                                hashChangeName.Add(new StiStyleDesignerChangeName(oldName, newName));
                            }
                        }
                        else
                        {
                            // A rejected name is reverted on the style itself.
                            style.Name = (string)e.OldValue;
                        }
                    }
                    break;

                case "CollectionName":
                    // From here on, the selected style node is removed and re-inserted under its
                    // new group.
                    if (treeViewStyles.SelectedNode == null) return;

                    var node = treeViewStyles.SelectedNode;
                    var baseStyle = (StiBaseStyle)node.Tag;
                    var oldNode = treeViewStyles.SelectedNode.Parent;
                    if (oldNode != null) oldNode.Nodes.Remove(node);
                    else treeViewStyles.Nodes.Remove(node);

                    // Removes the style from whichever list holds it. An emptied group, never the
                    // root, loses its key and folder. The break follows right after changing the
                    // dictionary, because continuing the enumeration would throw
                    // InvalidOperationException.
                    foreach (KeyValuePair<string, List<StiBaseStyle>> pair in HashStyles)
                    {
                        if (pair.Value.Contains(baseStyle))
                        {
                            pair.Value.Remove(baseStyle);
                            if (pair.Value.Count == 0 && pair.Key != string.Empty)
                            {
                                HashStyles.Remove(pair.Key);
                                treeViewStyles.Nodes.Remove(oldNode);
                            }
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(baseStyle.CollectionName))
                    {
                        var list = HashStyles[string.Empty];
                        list.Add(baseStyle);

                        var list2 = FilterStyles(list);
                        // Uses the same root offset as AddStyle: filtered index plus the number of
                        // group keys.
                        var index = list2.IndexOf(baseStyle) + (HashStyles.Count - 1);

                        var newnode = new TreeNode(baseStyle.Name) { Tag = baseStyle };
                        treeViewStyles.Nodes.Insert(index, newnode);
                        treeViewStyles.SelectedNode = newnode;
                    }
                    else
                    {
                        List<StiBaseStyle> list = null;

                        foreach (KeyValuePair<string, List<StiBaseStyle>> pair in HashStyles)
                        {
                            // Group names are matched ignoring case, so typing a different case
                            // joins the existing group and the style takes the group's name.
                            if (pair.Key.ToLowerInvariant() == baseStyle.CollectionName.ToLowerInvariant())
                            {
                                baseStyle.CollectionName = pair.Key;
                                list = pair.Value;
                                break;
                            }
                        }
                        if (list == null)
                        {
                            list = new List<StiBaseStyle>();
                            list.Add(baseStyle);
                            HashStyles.Add(baseStyle.CollectionName, list);

                            // A new group name gets a new list and folder node before the style
                            // node is placed.
                            CreateNewGroupNode(baseStyle.CollectionName);
                        }
                        else
                        {
                            list.Add(baseStyle);
                        }

                        var list2 = FilterStyles(list);
                        var index = list2.IndexOf(baseStyle);

                        var newnode = new TreeNode(baseStyle.Name) { Tag = baseStyle };
                        var folderNode = FindGroupNode(baseStyle.CollectionName);
                        // If no folder node is found for the group, one is created before
                        // inserting.
                        if (folderNode == null)
                            folderNode = CreateNewGroupNode(baseStyle.CollectionName);
                        folderNode.Nodes.Insert(index, newnode);
                        treeViewStyles.SelectedNode = newnode;
                    }
                    break;
            }

            this.treeViewStyles.Invalidate();
            RefreshElementView();
        }
        #endregion

        #region Handlers.TreeView
        /// <summary>
        /// Repaints the tree after a resize.
        /// </summary>
        private void TreeViewStyles_SizeChanged(object sender, EventArgs e)
        {
            this.treeViewStyles.Invalidate();
        }

        /// <summary>
        /// Keeps hashExpandedCollections in step with group folders the user expands, so Build can
        /// expand them again. Style nodes, whose Tag is not a string, are ignored. Programmatic
        /// expansions under lockExpand are ignored too.
        /// </summary>
        private void TreeViewStyles_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (this.lockExpand) return;

            var node = e.Node;

            var collectionName = node.Tag as string;

            if (collectionName == null) return;

            if (node.IsExpanded)
            {
                if (!hashExpandedCollections.Contains(collectionName))
                    hashExpandedCollections.Add(collectionName);
            }
            else
            {
                if (hashExpandedCollections.Contains(collectionName))
                    hashExpandedCollections.Remove(collectionName);
            }
        }
        #endregion
    }
}
