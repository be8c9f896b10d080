/*
 * Handles events from the dictionary panel's tree, toolbar and menus, and runs the panel's
 * progress overlay. Tree events act on the object stored in a node's Tag. A double-click either
 * inserts a component bound to a column, parameter or resource into a data band on the current
 * page, or runs the edit action. Option and sort items update designer flags, persisted settings
 * and dictionary order, then rebuild the tree through BuildDictionary. ShowProgress, UpdateMessage
 * and HideProgress share isProgressActive, showProgressTimer and processGuidList, and
 * CreateProgress builds the overlay controls on first use.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService : StiPanelService
    {
        #region Handlers
        /// <summary>
        /// Shared CheckedChanged handler for the option items, dispatched on sender. Any sender
        /// that is not the create-field, aliases or search item is treated as the create-label
        /// item. Exceptions are shown to the user instead of being propagated.
        /// </summary>
        private void ItemOption_CheckedChanged(object sender, EventArgs e)
        {            
            try
            {
                // Without a designer or its config there is nowhere to store the option, so the
                // change is ignored.
                if (Designer == null ||
                    Designer.DesignerConfig == null) 
                    return;

                if (sender == this.itemCreateField)
                    Designer.CreateFieldOnDoubleClick = this.itemCreateField.Checked;

                else if (sender == this.itemUseAliases)
                {
                    this.Designer.UseAliases = this.itemUseAliases.Checked;
                    // Cached alias texts are cleared when aliases are switched off, so the rebuilt
                    // tree cannot show stale alias strings.
                    if (!this.Designer.UseAliases)
                        this.Designer.TextAliasesHash.Clear();
                    // The tree is rebuilt because node texts depend on whether aliases are in use.
                    this.BuildDictionary();
                }

                else if (sender == this.itemSearch)
                {
                    this.Designer.DictionarySearch = this.itemSearch.Checked;
                    // The tree is rebuilt so it reflects the new search setting.
                    this.BuildDictionary();
                }
                else Designer.CreateLabel = this.itemCreateLabel.Checked;                
            }
            catch (Exception e1)
            {
                StiExceptionProvider.Show(e1);
            }
        }
        /// <summary>
        /// Rebuilds the tree for the current report. It enables the tree, toolbar and create-field
        /// item only when a report is loaded.
        /// </summary>
        private void Designer_RefreshDictionary(object sender, EventArgs e)
        {
            if (toolBarMain == null || DictionaryControl == null)
                return;

            #region if (Report != null)
            if (this.Report != null)
            {
                DictionaryControl.CanBuildFormats = false;
                this.UpdateDictionaryEmptyState();
                DictionaryControl.Build(this.Report);

                if (itemCreateField != null)
                {
                    itemCreateField.Enabled = true;
                }
                DictionaryControl.Enabled = true;
                toolBarMain.Enabled = true;
            }
            #endregion

            #region else
            else
            {
                // With no report loaded, the create-field item, tree and toolbar are disabled, so
                // no action can run against a null Report.
                if (itemCreateField != null)
                {
                    itemCreateField.Enabled = false;
                }
                DictionaryControl.Enabled = false;
                toolBarMain.Enabled = false;
            }
            #endregion

            // The empty-state view is refreshed a second time after the enabled flags change. This
            // also covers the no-report branch, where the first call does not run.
            this.UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// When CreateFieldOnDoubleClick is set and the node holds a column, parameter or resource,
        /// this adds a text or image to a data band on the current page and a caption to each
        /// header of that band. It saves an undo state before doing so. Otherwise it selects the
        /// node under the cursor and runs the edit action if editing is enabled.
        /// </summary>
        private void TreeViewData_DoubleClick(object sender, EventArgs e)
        {            
            try
            {
                if (DictionaryControl.tvData.SelectedNode == null)
                    return;

                if (Designer.CreateFieldOnDoubleClick)
                {
                    #region Insert
                    // Other node kinds, such as data sources, variables or relations, change
                    // nothing while create-field mode is on.
                    if (DictionaryControl.tvData.SelectedNode.Tag is StiDataColumn ||
                        DictionaryControl.tvData.SelectedNode.Tag is StiDataParameter ||
                        DictionaryControl.tvData.SelectedNode.Tag is StiResource)
                    {
                        var dataColumn = DictionaryControl.tvData.SelectedNode.Tag as StiDataColumn;
                        var dataParameter = DictionaryControl.tvData.SelectedNode.Tag as StiDataParameter;
                        var resource = DictionaryControl.tvData.SelectedNode.Tag as StiResource;

                        StiDataBand databand = null;
                        StiDataBand datatempBand = null;
                        StiDataBand dataSelectedBand = null;                        

                        // For a resource, dataSource stays null, so the band match below picks the
                        // bands whose DataSource is null.
                        StiDataSource dataSource = null;
                        if (dataColumn != null)
                            dataSource = dataColumn.DataSource;

                        if (dataParameter != null)
                            dataSource = dataParameter.DataSource;

                        // One pass over the current page's components records three things: the
                        // first data band, the first selected data band, and every data band bound
                        // to the node's data source.
                        var alldatabands = new List<StiDataBand>();
                        var components = Designer.Report.GetCurrentPage().GetComponents();
                        foreach (StiComponent comp in components)
                        {
                            var db = comp as StiDataBand;
                            if (db != null)
                            {
                                if (datatempBand == null)
                                    datatempBand = db;

                                if (dataSelectedBand == null && db.IsSelected)
                                    dataSelectedBand = db;

                                if (db.DataSource == dataSource)
                                    alldatabands.Add(db);
                            }
                        }
                        // Among the matching bands the first one wins, unless it is unselected and
                        // a later one is selected. For example, A unselected, B selected, C gives
                        // B, while A selected, B selected gives A.
                        if (alldatabands.Count > 0)
                        {
                            foreach (var databandTemp in alldatabands)
                            {
                                if (databand == null) databand = databandTemp;
                                else
                                {
                                    if (!databand.IsSelected && databandTemp.IsSelected)
                                    {
                                        databand = databandTemp;
                                        break;
                                    }
                                }
                            }
                        }

                        // When no band uses the data source, the first selected data band is used,
                        // else the first data band on the page. If the page has no data bands,
                        // nothing is inserted but the designer is still refreshed.
                        if (databand == null)
                            databand = dataSelectedBand == null ? datatempBand : dataSelectedBand;

                        if (databand != null)
                        {
                            // The new field copies the style of the rightmost component in the
                            // band. An IStiIgnoryStyle component still moves maxRight but does not
                            // change the style.
                            StiBaseStyle style = new StiStyle();
                            // Example: components with Right values 2, 5 and 3 give maxRight 5 and
                            // the style of the component ending at 5. An empty band leaves
                            // maxRight at 0, so the new component starts at the band's left edge.
                            var maxRight = 0D;
                            foreach (StiComponent comp in databand.Components)
                            {
                                if (maxRight < comp.Right)
                                {
                                    maxRight = comp.Right;
                                    if (!(comp is IStiIgnoryStyle))
                                        style = StiStyle.GetStyle(comp);
                                }
                            }
                            // An empty band has no component to copy a style from. The designer's
                            // current style is used when UseLastFormat is on; otherwise a fresh
                            // StiStyle is used.
                            if (databand.Components.Count == 0 && Designer.Info.UseLastFormat)
                                style = Designer.CurrentStyle;

                            // The undo state is saved before the band or its headers are changed.
                            // Its label is the localized Create followed by Resource or Text.
                            if (resource != null)
                                Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + StiLocalization.Get("PropertyMain", "Resource"), true);
                            else
                                Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + StiLocalization.Get("Components", "StiText"), true);

                            // Width is one eighth of the band width passed through AlignToMaxGrid
                            // with the page GridSize. For example, a band 16 wide gives 2 before
                            // alignment.
                            var width = StiAlignValue.AlignToMaxGrid(databand.Width / 8, Designer.Report.GetCurrentPage().GridSize, true);
                            // The component sits at maxRight at the top of the band and is as tall
                            // as the band.
                            var posn = new RectangleD(maxRight, 0, width, databand.Height);
                            // Exactly one of text and image is created: an image for a resource, a
                            // text otherwise. Both use the component types configured in
                            // StiOptions and take posn as their constructor argument.
                            var text = resource == null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, new object[] { posn }) as StiText : null;
                            var image = resource != null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image, new object[] { posn }) as StiImage : null;

                            if (text != null)
                                style.SetStyleToComponent(text);

                            if (image != null)
                                style.SetStyleToComponent(image);

                            #region Insert in Data Band                        
                            if (resource != null)
                            {
                                // The image refers to the resource through the name built by
                                // StiHyperlinkProcessor.CreateResourceName instead of holding the
                                // resource data itself.
                                image.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                                databand.Components.Add(image);
                            }
                            else if (dataColumn != null)
                            {
                                // The doubled braces in the format string produce literal braces,
                                // so a column path such as Customers.Name becomes the expression
                                // {Customers.Name}.
                                text.Text = string.Format("{{{0}}}", StiDataBuilder.GetColumnPathFromNode(DictionaryControl.tvData.SelectedNode));
                                text.Type = StiSystemTextType.DataColumn;
                                databand.Components.Add(text);
                            }
                            else
                            {
                                // A parameter gets the same braced expression built from its node
                                // path, and its text is also typed as DataColumn.
                                text.Text = string.Format("{{{0}}}", StiDataBuilder.GetParameterPathFromNode(DictionaryControl.tvData.SelectedNode));
                                text.Type = StiSystemTextType.DataColumn;
                                databand.Components.Add(text);
                            }
                            #endregion

                            #region Insert in Data band Header
                            // Headers attached to the chosen band come from the V1 data band
                            // builder's GetHeaders. Each header gets a centred caption styled like
                            // its rightmost component.
                            var dataBandHeaders = StiV1Builder.GetBuilder(typeof(StiDataBand)) as StiDataBandV1Builder;
                            var headers = dataBandHeaders.GetHeaders(databand);
                            foreach (StiHeaderBand header in headers)
                            {
                                // maxRight and style are recomputed for each header. If a header
                                // is empty or holds only IStiIgnoryStyle components, style keeps
                                // the value from the previous band or header.
                                maxRight = 0;
                                foreach (StiComponent comp in header.Components)
                                {
                                    if (maxRight < comp.Right)
                                    {
                                        maxRight = comp.Right;
                                        if (!(comp is IStiIgnoryStyle))
                                            style = StiStyle.GetStyle(comp);
                                    }
                                }

                                // The caption height follows the header, not the data band.
                                text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, new object[] { posn }) as StiText;
                                text.Height = header.Height;
                                text.HorAlignment = StiTextHorAlignment.Center;
                                style.SetStyleToComponent(text);

                                // The caption is the alias of the resource or column. For a
                                // parameter it is the name without a leading @, so @Id becomes Id.
                                if (resource != null)
                                    text.Text = resource.Alias;

                                else if (dataColumn != null)
                                    text.Text = dataColumn.Alias;

                                else
                                {
                                    var name = dataParameter.Name;
                                    if (name.StartsWith("@", StringComparison.InvariantCulture))
                                        name = name.Substring(1);

                                    text.Text = name;
                                }

                                header.Components.Add(text);
                            }
                            #endregion
                        }

                        // The designer is redrawn once after the band and all headers are updated.
                        Designer.Refresh();
                    }
                    #endregion
                }
                else
                {
                    // Outside create-field mode, the node under the mouse is selected explicitly,
                    // so the edit acts on the node that was double-clicked.
                    DictionaryControl.tvData.SelectedNode = DictionaryControl.tvData.GetNodeAt(DictionaryControl.tvData.PointToClient(Cursor.Position));
                    if (buttonEdit.Enabled)
                        this.ButtonEdit_Click(sender, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        /// <summary>
        /// Keyboard shortcuts for the tree: Delete, Ctrl+V, Ctrl+C, and F2 for in-place rename.
        /// </summary>
        private void TreeViewData_KeyDown(object sender, KeyEventArgs e)
        {
            var key = e.KeyCode;
            
            switch (key)
            {
                case Keys.Delete:
                    // Delete is consumed only when the delete button is enabled; otherwise the key
                    // passes through unhandled.
                    if (this.buttonDelete.Enabled)
                    {
                        e.Handled = true;
                        this.ButtonDelete_Click(sender, e);
                    }
                    break;

                case Keys.V:
                    // Only the Control bit of ModifierKeys is tested, so combinations such as
                    // Ctrl+Shift+V also paste.
                    if ((Control.ModifierKeys & Keys.Control) > 0)
                    {
                        ButtonPaste_Click(null, null);
                        e.Handled = true;
                    }
                    break;

                case Keys.C:
                    if ((Control.ModifierKeys & Keys.Control) > 0)
                    {
                        ButtonCopy_Click(null, null);
                        e.Handled = true;
                    }
                    break;

                case Keys.F2:
                    {
                        var node = DictionaryControl.tvData.SelectedNode;
                        var obj = node?.Tag;
                        // F2 starts in-place rename only for the object kinds that AfterLabelEdit
                        // can rename. LabelEdit is switched on just for this edit and switched off
                        // again in AfterLabelEdit.
                        if (obj is StiVariable ||
                            obj is PriviVel ||
                            obj is StiDataSource ||
                            obj is StiDataColumn ||
                            obj is StiDataRelation ||
                            obj is StiResource ||
                            obj is StiBusinessObject)
                        {
                            DictionaryControl.tvData.LabelEdit = true;
                            node.BeginEdit();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Applies an in-place rename to the tagged object. The TreeView edit is always cancelled,
        /// so the node text comes from the object rather than the raw typed text. A null or empty
        /// label, as from a cancelled edit, changes nothing.
        /// </summary>
        private void TreeViewData_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true; 
            DictionaryControl.tvData.LabelEdit = false;
            if (string.IsNullOrEmpty(e.Label))
                return;
            
            var tag = e.Node.Tag;

            // A category variable node stands for a whole category. The new category name is
            // parsed from the label, and RenameCategory receives the old and new names.
            if (tag is StiVariable && ((StiVariable)tag).IsCategory)
            {
                var variable = tag as StiVariable;
                var oldLabel = variable.Category;
                e.Node.Text = variable.Category = StiNameAliasParser.GetNameFromText(e.Label);

                this.Report.Dictionary.Variables.RenameCategory(oldLabel, ((StiVariable)tag).Category);
                e.CancelEdit = true;
                this.Report.IsModified = true;
            }
            else
            {
                // Name and alias are both parsed from the edited text with StiNameAliasParser,
                // through the IStiName and IStiAlias casts.
                if (tag is StiVariable || tag is PriviVel || tag is StiDataSource ||
                    tag is StiDataColumn || tag is StiDataRelation || tag is StiResource ||
                    tag is StiBusinessObject)
                {
                    ((IStiName)tag).Name = StiNameAliasParser.GetNameFromText(e.Label);
                    ((IStiAlias)tag).Alias = StiNameAliasParser.GetAliasFromText(e.Label);

                    // Each type's ToString rebuilds the node text. It is passed true only when
                    // that type's ShowOnlyAlias option and the designer's UseAliases are both on.
                    if (tag is StiVariable)
                        e.Node.Text = ((StiVariable)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && this.Designer.UseAliases);            
                    else if (tag is PriviVel)
                        e.Node.Text = ((PriviVel)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && this.Designer.UseAliases);
                    else if (tag is StiDataSource)
                        e.Node.Text = ((StiDataSource)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && this.Designer.UseAliases);
                    else if (tag is StiDataColumn)
                        e.Node.Text = ((StiDataColumn)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && this.Designer.UseAliases);
                    else if (tag is StiDataRelation)
                        e.Node.Text = ((StiDataRelation)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForDataRelation && this.Designer.UseAliases);
                    else if (tag is StiResource)
                        e.Node.Text = ((StiResource)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForResource && this.Designer.UseAliases);
                    else if (tag is StiBusinessObject)
                        e.Node.Text = ((StiBusinessObject)tag).ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && this.Designer.UseAliases);

                    this.Report.IsModified = true;
                }
            }
        } 

        /// <summary>
        /// Enter runs the edit action and is marked handled, so the key goes no further.
        /// </summary>
        private void TreeViewData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.ButtonEdit_Click(sender, e);
                e.Handled = true;
            }
        }
        /// <summary>
        /// DictionaryCheck runs before buttonEdit.Enabled is read for the new node. The node's
        /// object then becomes the designer selection, unless an in-place editor is active.
        /// </summary>
        private void TreeViewData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DictionaryCheck();            

            if (e.Node != null && e.Node.Tag != null && 
                this.buttonEdit.Enabled && !StiInplaceEditor.IsEditorActivated)
            {
                Designer.SelectedObject = e.Node.Tag;
                Designer.InvokeSelectedObjectsChanged();
            }
        }
        /// <summary>
        /// Uses the same conditions as AfterSelect, so a node with no Tag, a disabled edit button
        /// or an active in-place editor is not reselected.
        /// </summary>
        private void TreeViewData_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null && 
                this.buttonEdit.Enabled && !StiInplaceEditor.IsEditorActivated)
            {
                // Clearing the selection and selecting the node again raises AfterSelect, even when
                // it was already selected (under Mono the click has selected it before this event).
                DictionaryControl.tvData.SelectedNode = null;
                DictionaryControl.tvData.SelectedNode = e.Node;
            }
        }        
        
        /// <summary>
        /// Moves the selected node one place up by passing MoveNode the previous sibling; for
        /// example, a node at index 3 is paired with index 2. Exceptions are shown to the user.
        /// </summary>
        private void ButtonUp_Click(object sender, EventArgs e)
        {            
            try
            {
                var selectedNode = DictionaryControl.tvData.SelectedNode;
                if (selectedNode == null || selectedNode.Tag == null) 
                    return;

                int index = selectedNode.Parent.Nodes.IndexOf(selectedNode) - 1;
                MoveNode(selectedNode, selectedNode.Parent.Nodes[index]);
            }
            catch (Exception e1)
            {
                StiExceptionProvider.Show(e1);
            }
        }

        /// <summary>
        /// Moves the selected node one place down by passing MoveNode the next sibling; for
        /// example, a node at index 3 is paired with index 4.
        /// </summary>
        private void ButtonDown_Click(object sender, EventArgs e)
        {            
            try
            {
                var selectedNode = DictionaryControl.tvData.SelectedNode;
                if (selectedNode == null || selectedNode.Tag == null) 
                    return;

                int index = selectedNode.Parent.Nodes.IndexOf(selectedNode) + 1;
                MoveNode(selectedNode, selectedNode.Parent.Nodes[index]);
            }
            catch (Exception e1)
            {
                StiExceptionProvider.Show(e1);
            }
        }

        /// <summary>
        /// Turns sorting off. The check marks are updated even when None is already current, and in
        /// that case nothing else happens. Otherwise DictSortType 2 is stored and SortItems is
        /// called with no order before the rebuild. Unlike the Asc and Desc items, no undo state is
        /// saved.
        /// </summary>
        private void ItemSortNone_Click(object sender, EventArgs e)
        {            
            try
            {
                this.itemSortAsc.Checked = false;
                this.itemSortDesc.Checked = false;
                this.itemSortNone.Checked = true;

                if (CurrentSort == StiDictionarySortOrder.None) return;

                // Across the three sort items DictSortType is stored as 0 for Asc, 1 for Desc and
                // 2 for None. Each write is wrapped in Load and Save.
                StiSettings.Load();
                StiSettings.Set("Designer", "DictSortType", 2, false);
                StiSettings.Save();

                CurrentSort = StiDictionarySortOrder.None;
                this.Report.Dictionary.SortItems();
                this.BuildDictionary();

                StiSettings.Load();
                StiSettings.Save();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Ascending sort stores DictSortType 0 and saves an undo state labelled with the localized
        /// Sort. It then sorts the dictionary and rebuilds the tree. Unlike None, it runs again
        /// even when Asc is already current.
        /// </summary>
        private void ItemSortAsc_Click(object sender, EventArgs e)
        {            
            try
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "DictSortType", 0, false);
                StiSettings.Save();

                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                this.itemSortAsc.Checked = true;
                this.itemSortDesc.Checked = false;
                this.itemSortNone.Checked = false;
                CurrentSort = StiDictionarySortOrder.Asc;
                this.Report.Dictionary.SortItems(StiSortOrder.Asc);
                this.BuildDictionary();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Descending sort follows the same steps as ascending, storing DictSortType 1 and sorting
        /// with StiSortOrder.Desc.
        /// </summary>
        private void ItemSortDesc_Click(object sender, EventArgs e)
        {            
            try
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "DictSortType", 1, false);
                StiSettings.Save();

                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                this.itemSortAsc.Checked = false;
                this.itemSortDesc.Checked = true;
                this.itemSortNone.Checked = false;
                CurrentSort = StiDictionarySortOrder.Desc;
                this.Report.Dictionary.SortItems(StiSortOrder.Desc);
                this.BuildDictionary();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// The three auto-sync items act as a radio group: each click checks one item and clears
        /// the other two. The chosen mode is written to StiOptions.Dictionary.AutoSynchronize, not
        /// to the report.
        /// </summary>
        private void ItemAutoSyncNone_Click(object sender, EventArgs e)
        {
            this.itemAutoSyncNone.Checked = true;
            this.itemAutoSyncIfDictionaryEmpty.Checked = false;
            this.itemAutoSyncAlways.Checked = false;

            StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.None;
        }

        private void ItemAutoSyncIfDictionaryEmpty_Click(object sender, EventArgs e)
        {
            this.itemAutoSyncNone.Checked = false;
            this.itemAutoSyncIfDictionaryEmpty.Checked = true;
            this.itemAutoSyncAlways.Checked = false;

            StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.IfDictionaryEmpty;
        }

        private void ItemAutoSyncAlways_Click(object sender, EventArgs e)
        {
            this.itemAutoSyncNone.Checked = false;
            this.itemAutoSyncIfDictionaryEmpty.Checked = false;
            this.itemAutoSyncAlways.Checked = true;

            StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.Always;
        }
        
        /// <summary>
        /// Clears isShowMore and redraws the empty-state view.
        /// </summary>
        private void ButtonShowMore_Click(object sender, EventArgs e)
        {
            this.isShowMore = false;
            this.UpdateDictionaryEmptyState();
        }
        #endregion

        #region ShowProgress
        /// <summary>
        /// Requests the progress overlay. A non-empty processGuid is registered once, with
        /// duplicates ignored, and keeps the overlay up until the same guid reaches HideProgress.
        /// With useTimer the overlay appears only after 250 ms, and a HideProgress in the meantime
        /// clears isProgressActive so the tick shows nothing.
        /// </summary>
        public void ShowProgress(string message = "", bool useTimer = true, string processGuid = null)
        {
            isProgressActive = true;

            if (!string.IsNullOrEmpty(processGuid) && !this.processGuidList.Contains(processGuid))
                this.processGuidList.Add(processGuid);

            if (useTimer)
            {
                // The timer is created once and reused. Its Tag carries the message, so
                // UpdateMessage can change the text before the delayed tick.
                if (this.showProgressTimer == null)
                {
                    this.showProgressTimer = new Timer();
                    this.showProgressTimer.Tick += delegate
                    {
                        // The timer is one-shot: it stops itself on the first tick, before
                        // checking whether progress is still active.
                        this.showProgressTimer?.Stop();
                        if (!isProgressActive) return;

                        this.ShowProgressImmediately(this.showProgressTimer?.Tag as string);
                    };
                }
                this.showProgressTimer.Tag = message;

                // Stopping before starting restarts the countdown. Each call therefore pushes the
                // show back by a full 250 ms, and the last message set wins.
                this.showProgressTimer.Stop();
                this.showProgressTimer.Interval = 250;
                this.showProgressTimer.Start();
            }
            else          
                this.ShowProgressImmediately(message);
        }

        /// <summary>
        /// Shows the overlay at once. It builds the overlay if needed, sets the message, hides the
        /// toolbar and tree, and turns off drag-and-drop on the panel, designer and current page
        /// view while the operation runs. Any exception is swallowed.
        /// </summary>
        private void ShowProgressImmediately(string message)
        {
            try
            {
                isProgressActive = true;
                CreateProgress();

                // The text is set through Control.Invoke on the label's thread.
                this.labelOperation.Invoke(new Action(() =>
                {
                    this.labelOperation.Text = message;
                }));

                CalculateProgressLocation();

                this.progressOperation.Value = 0;
                this.progressOperation.IsRunning = true;
                this.toolBarMain.Visible = false;
                this.DictionaryControl.Visible = false;
                this.panelOperation.Visible = true;

                this.panelContent.AllowDrop = false;
                this.Designer.AllowDrop = false;
                var pageView = this.Designer.PageView.GetCurrentPageView();                
                if (pageView != null) 
                    pageView.View.AllowDrop = false;

                // The label is hidden when the message is empty or whitespace, leaving only the
                // spinner visible.
                this.labelOperation.Visible = !string.IsNullOrWhiteSpace(this.labelOperation.Text);

                if (this.controlDropFiles != null)
                    this.controlDropFiles.Visible = false;
            }
            catch 
            {
            }            
        }

        /// <summary>
        /// Changes the overlay text only while progress is active. The timer Tag is updated too, so
        /// a delayed show that is still pending uses the new message.
        /// </summary>
        public void UpdateMessage(string message)
        {
            if (isProgressActive)
            {
                if (this.showProgressTimer != null)
                    this.showProgressTimer.Tag = message;

                if (this.labelOperation != null)
                    this.labelOperation.Invoke(new Action(() =>
                    {
                        this.labelOperation.Text = message;
                    }));
            }
        }
        
        /// <summary>
        /// Removes the guid if it is registered; while other guids remain, the overlay stays and
        /// isProgressActive stays true. With none left, it clears isProgressActive, which cancels a
        /// pending timed show. If the overlay was ever created, it then hides it and restores the
        /// toolbar, tree and drag-and-drop. A call without a guid while guids are registered does
        /// nothing.
        /// </summary>
        public void HideProgress(string processGuid = null)
        {
            try
            {
                if (!string.IsNullOrEmpty(processGuid) && this.processGuidList.Contains(processGuid))
                    this.processGuidList.Remove(processGuid);

                if (this.processGuidList.Count > 0)
                    return;

                isProgressActive = false;

                if (this.progressOperation == null)
                    return;

                this.panelOperation.Visible = false;
                this.progressOperation.IsRunning = false;

                if (this.toolBarMain != null)
                    this.toolBarMain.Visible = true;

                if (this.DictionaryControl != null)
                    this.DictionaryControl.Visible = true;

                // Drag-and-drop on the panel and page view is restored from
                // StiOptions.Designer.AllowUseDragDrop. The designer itself is set to true
                // regardless of that option.
                if (this.panelContent != null)
                    this.panelContent.AllowDrop = StiOptions.Designer.AllowUseDragDrop;

                if (this.Designer != null)
                    this.Designer.AllowDrop = true;

                var viewControl = this.Designer?.PageView?.GetCurrentPageView()?.View;
                if (viewControl != null) 
                    viewControl.AllowDrop = StiOptions.Designer.AllowUseDragDrop;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Builds the overlay once, using progressOperation as the created flag, so later calls
        /// return at once. The panel fills DockingContainer, is brought to the front and stays
        /// hidden until ShowProgressImmediately shows it. The spinner and label are positioned by
        /// CalculateProgressLocation. Exceptions are swallowed.
        /// </summary>
        private void CreateProgress()
        {
            try
            {
                if (this.progressOperation != null) return;

                this.panelOperation = new Panel();
                this.panelOperation.BackColor = StiUX.Background;
                this.panelOperation.Dock = DockStyle.Fill;                
                this.panelOperation.Visible = false;
                this.DockingContainer.Controls.Add(this.panelOperation);
                this.panelOperation.BringToFront();                

                this.progressOperation = new CircularProgress();
                this.progressOperation.BackColor = StiUX.Background;
                this.progressOperation.Margin = new System.Windows.Forms.Padding(6);
                this.progressOperation.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
                this.progressOperation.ProgressColor = StiUX.Accent;
                // The spinner is 52 by 52 units, scaled by StiScaleUI for the current display.
                this.progressOperation.Size = new System.Drawing.Size(StiScaleUI.XXI(52), StiScaleUI.YYI(52));
                this.progressOperation.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this.progressOperation.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
                this.panelOperation.Controls.Add(this.progressOperation);

                this.labelOperation = new Label();
                this.labelOperation.ForeColor = StiUX.Foreground;
                this.labelOperation.Height = StiScaleUI.YYI(24);
                this.labelOperation.BackColor = StiUX.Background;
                this.labelOperation.AutoSize = false;
                this.labelOperation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.panelOperation.Controls.Add(this.labelOperation);

                // This subscription runs only on the first creation, so the handler is attached
                // once.
                this.DockingContainer.SizeChanged += this.DockingContainer_SizeChanged;
            }
            catch 
            {}
        }
        #endregion
    }
}
