/*
 * Handles drops onto the dictionary panel and drag-and-drop reordering of variables in the
 * dictionary tree. OnPanelDrop first lets an overlay drop control claim the drop. If it does not,
 * dropped files are imported by extension as a dictionary, databases or resources. Any other drop
 * finishes an in-tree drag through DropItem. While dragging, SelectedItemAtDragDrop hit-tests the
 * cursor against the tree and shows an arrow adorner, whose move state later decides whether
 * DropItem moves a variable or adds it under a category. The fields dragDropStart, dragElement,
 * arrowAnimation, arrowAnimationItem and simpleAdorner hold the drag state between these calls,
 * and DragAnimationStop resets it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.WpfDesign.Animation;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.Windows.Threading;
using Stimulsoft.Controls.Wpf;
using System.Windows.Documents;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Base.Drawing;
using DragEventArgs = System.Windows.DragEventArgs;
using TreeView = System.Windows.Controls.TreeView;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Key = System.Windows.Input.Key;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Event Handlers
        private void OnPanelDrop(object sender, DragEventArgs e)
        {
            e.Handled = true;

            // The overlay is removed and the other children are made hit-testable again whether or
            // not it handled the drop. Only a processed drop stops the handler here; otherwise the
            // drop falls through to the file and tree logic below.
            if (this.dropFilesControl != null)
            {
                e.Handled = true;
                var isDropProcessed = this.dropFilesControl.ProcessDrop(e);

                this.panelContent.Children.Remove(this.dropFilesControl);
                this.dropFilesControl = null;
                foreach (UIElement child in this.panelContent.Children)
                {
                    child.IsHitTestVisible = true;
                }

                if (isDropProcessed)
                    return;
            }

            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                var dropPaths = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
                foreach (string path in dropPaths)
                {
                    // The path is lower-cased once so every extension test is case-insensitive,
                    // e.g. "Orders.JSON" becomes "orders.json" and matches ".json".
                    var fileStr = path.ToLowerInvariant();
                    if (fileStr.EndsWith(".dct", System.StringComparison.InvariantCulture))
                    {
                        // A missing .dct file ends the whole handler, so any remaining dropped
                        // paths are not processed.
                        if (!System.IO.File.Exists(path)) return;

                        // Without an open report a fresh StiReport is filled, and it is handed to
                        // the designer only after the dictionary loaded without throwing.
                        var report = this.Designer.Report ?? new StiReport();

                        try
                        {
                            // The undo snapshot is taken before loading, so the loaded dictionary
                            // can be undone as one step labelled with the open-file menu text.
                            this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));
                            report.Dictionary.Load(path);

                            if (this.Designer.Report == null)
                                this.Designer.Report = report;

                            BuildDictionary();

                        }
                        catch (Exception ex)
                        {
                            Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex, null, false);
                        }
                        // The handler returns after the first .dct path, whether loading succeeded
                        // or failed, so later paths in the same drop are ignored.
                        return;
                    }
                    else if (fileStr.EndsWith(".dbf") || fileStr.EndsWith(".csv") ||
                        fileStr.EndsWith(".xml") || fileStr.EndsWith(".json") ||
                        fileStr.EndsWith(".xls") || fileStr.EndsWith(".xlsx")
                    )
                    {
                        try
                        {
                            // A null result ends the whole handler rather than skipping to the
                            // next path.
                            var dataBase = NewDatabaseFromExtension(path);
                            if (dataBase == null) return;

                            dataBase.Name = dataBase.Alias = GetNewDatabaseName(path);
                            dataBase.PathData = path;

                            bool isDemoXml = false;
                            if (fileStr.EndsWith(".xml") && dataBase is StiXmlDatabase)
                            {
                                var xmlDataBase = dataBase as StiXmlDatabase;
                                xmlDataBase.XmlType = StiXmlType.AdoNetXml;
                                // The schema is looked up among the other dropped paths by
                                // swapping the extension, e.g. "C:\D\Orders.xml" becomes
                                // "c:\d\orders.xsd" and matches a dropped "C:\D\Orders.XSD"; the
                                // original casing is kept, and PathSchema is null when no .xsd was
                                // dropped.
                                xmlDataBase.PathSchema = dropPaths.FirstOrDefault(f => f.ToLowerInvariant() == Path.ChangeExtension(fileStr, "xsd"));
                                // Only a demo.xml dropped together with a demo.xsd counts as the
                                // demo pair.
                                if (fileStr.ToLowerInvariant().EndsWithInvariant("demo.xml") &&
                                    (xmlDataBase.PathSchema != null && xmlDataBase.PathSchema.ToLowerInvariant().EndsWithInvariant("demo.xsd")))
                                {
                                    isDemoXml = true;
                                }
                            }

                            var report = this.Designer.Report ?? new StiReport();
                            // The database is added to the dictionary before CreateDataSources so
                            // the new data sources are built against that same dictionary.
                            report.Dictionary.Databases.Add(dataBase);
                            dataBase.CreateDataSources(report.Dictionary);

                            if (this.Designer.Report == null)
                                this.Designer.Report = report;

                            if (isDemoXml)
                            {
                                // Relations are synchronized only for the demo pair;
                                // Designer.Report is set by this point because of the assignment
                                // just above.
                                this.Designer.Report.Dictionary.SynchronizeRelations(dataBase.Name);
                            }

                            BuildDictionary();
                            // After the rebuild, the "DataSources" node is selected unless the
                            // current selection is tagged PriviVel; that node is then expanded and
                            // the new database's node is selected.
                            if (this.DictionaryControl.tvData.SelectedItem == null || 
                                !((this.DictionaryControl.tvData.SelectedItem as StiTreeViewItem).Tag is PriviVel))
                            {
                                this.DictionaryControl.SelectedDataByTag("DataSources");
                            }

                            (this.DictionaryControl.tvData.SelectedItem as StiTreeViewItem).IsExpanded = true;
                            this.DictionaryControl.SelectedDataByTag(dataBase);
                        }
                        catch
                        {
                            // On any failure the tree is rebuilt so it shows what was added before
                            // the exception, and the loop moves on to the next path.
                            BuildDictionary();
                        }
                    }
                    else if (
                        StiFileDialogHelper.ImageExts.Any(ext => fileStr.EndsWith(ext)) ||
                        StiFileDialogHelper.FontExts.Any(ext => fileStr.EndsWith(ext)) ||
                        StiFileDialogHelper.ReportExts.Any(ext => fileStr.EndsWith(ext)) ||
                        StiFileDialogHelper.TextExts.Any(ext => fileStr.EndsWith(ext)) ||
                        StiFileDialogHelper.DocumentExts.Any(ext => fileStr.EndsWith(ext)))
                    {
                        try
                        {
                            var res = new StiResource();
                            // The resource name and alias come from the file name without its
                            // extension, made unique by StiNameCreation; the type comes from the
                            // extension, falling back to the enum's default value when the
                            // extension is unknown.
                            res.Name = res.Alias = StiNameCreation.CreateResourceName(this.Designer.Report, Path.GetFileNameWithoutExtension(path));
                            res.Type = StiResourceTypeHelper.GetTypeFromExtension(Path.GetExtension(path)).GetValueOrDefault();
                            // The whole file is read into memory as the resource content.
                            res.Content = File.ReadAllBytes(path);

                            var report = this.Designer.Report ?? new StiReport();
                            report.Dictionary.Resources.Add(res);

                            if (this.Designer.Report == null)
                                this.Designer.Report = report;

                            BuildDictionary();
                            DictionaryControl.SelectedResourcesByTag(res);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // This branch finishes a drag that started inside the tree. It clears the
                // component-moving flag and resets the select tool before the item is placed.
                this.Designer.Report.Info.IsComponentsMoving = false;
                Designer.SelectTool.Action = StiAction.None;

                // DropItem must run before DragAnimationStop, because it reads arrowAnimation and
                // dragElement, which the stop call clears.
                this.DropItem(e);
                this.DragAnimationStop();
            }
        }

        private void OnTvDataKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter during a drag cancels it: the adorners are removed and the drag
            // fields are cleared.
            if (e.Key == Key.Enter && dragDropStart)
            {
                e.Handled = true;
                this.DragAnimationStop();
            }
        }

        private void SelectedItemAtDragDrop(DragEventArgs e)
        {
            // The system cursor position in screen coordinates is compared with each item's screen
            // rectangle, built from the item's top-left corner and its actual size.
            var pScreen = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            var p = new Point(0, 0);
            foreach (StiTreeViewItem item in DictionaryControl.tvData.Items)
            {
                var rectItem = new Rect(item.PointToScreen(p), new Size(item.ActualWidth, item.ActualHeight));
                if (rectItem.Contains(pScreen))
                {
                    // A top-level hit is selected and gets a variable-style arrow only if it holds
                    // a variable or is the "Variables" header; other top-level hits get the
                    // non-variable arrow.
                    if (item.Tag is StiVariable || this.GetTextHeaderTreeViewItem(item))
                    {
                        item.IsSelected = true;
                        this.ShowAnimationArrow(item, true);
                    }
                    else
                        this.ShowAnimationArrow(item, false);

                    break;
                }
                else if (item.IsExpanded)
                {
                    // Expanded items are searched recursively, and the scan stops at the first
                    // hit.
                    bool isSelected = GetSelectedTreeViewItem(item, pScreen);
                    if (isSelected) break;
                }
            }
        }

        /// <summary>
        /// Depth-first search below item. A hit is selected only if it holds a variable and is not
        /// already selected, and nested hits always get the non-variable arrow. Returns true on a
        /// hit so callers stop scanning.
        /// </summary>
        private bool GetSelectedTreeViewItem(StiTreeViewItem item, Point pScreen)
        {
            var p = new Point(0, 0);
            foreach (StiTreeViewItem it in item.Items)
            {
                var rectItem = new Rect(it.PointToScreen(p), new Size(it.ActualWidth, it.ActualHeight));
                if (rectItem.Contains(pScreen))
                {
                    if (!it.IsSelected && it.Tag is StiVariable) it.IsSelected = true;
                    this.ShowAnimationArrow(it, false);

                    return true;
                }
                else if (it.IsExpanded)
                {
                    bool isSelected = GetSelectedTreeViewItem(it, pScreen);
                    if (isSelected) return true;
                }
            }

            return false;
        }

        private void ShowAnimationArrow(StiTreeViewItem item, bool isVariable)
        {
            if (item == null)
            {
                this.HideAnimationArrow();
                return;
            }

            // The same item keeps its existing adorner even if isVariable differs; a different
            // item replaces the old adorner with a new one.
            if (this.arrowAnimationItem != item)
            {
                this.HideAnimationArrow();

                this.arrowAnimationItem = item;
                this.arrowAnimation = new StiWpfMoveVariablesAdorner(item, isVariable);

                var layer = AdornerLayer.GetAdornerLayer(this.arrowAnimationItem);
                layer.Add(this.arrowAnimation);
            }
        }

        /// <summary>
        /// Removes the arrow from its own element's adorner layer, allowing for a missing layer.
        /// The item is always cleared so the next ShowAnimationArrow builds a fresh adorner.
        /// </summary>
        private void HideAnimationArrow()
        {
            if (this.arrowAnimation != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.arrowAnimation.AdornedElement);
                if (layer != null)
                    layer.Remove(this.arrowAnimation);

                this.arrowAnimation = null;
            }
            this.arrowAnimationItem = null;
        }

        private void DropItem(DragEventArgs e)
        {
            // Only a leaf variable item dragged from the tree can be dropped; the move state is
            // read from the arrow before DragAnimationStop clears it, and None means nothing
            // changes.
            if (dragDropStart && this.dragElement != null && this.dragElement.Tag is StiVariable && this.dragElement.Items.Count == 0)
            {
                var dragItem = this.dragElement;
                StiWpfMoveState state = StiWpfMoveState.None;
                if (this.arrowAnimation != null)
                    state = this.arrowAnimation.moveState;

                this.DragAnimationStop();

                if (state == StiWpfMoveState.None) return;

                var targetItem = this.GetTreeViewItemAtPoint();
                if (targetItem != null && dragItem != targetItem)
                {
                    switch (state)
                    {
                        case StiWpfMoveState.Move:
                            {
                                (dragItem.Parent as StiTreeViewItem).Items.Remove(dragItem);
                                // The index is taken after removal, so sibling order stays right,
                                // e.g. [A,B,C] with A dropped on B becomes [B,C], B is at 0, and A
                                // goes to 1, giving [B,A,C]. Move only rearranges tree items and
                                // leaves the variable's Category untouched.
                                var index = (targetItem.Parent as StiTreeViewItem).Items.IndexOf(targetItem);
                                (targetItem.Parent as StiTreeViewItem).Items.Insert(index + 1, dragItem);
                                break;
                            }

                        case StiWpfMoveState.Add:
                            {
                                var varDrag = dragItem.Tag as StiVariable;
                                var varTarget = targetItem.Tag as StiVariable;

                                // Adding under a category variable copies its Category; adding
                                // under anything else clears the category.
                                if (varDrag != null && varTarget != null && this.IsCategoryVariable(varTarget))
                                    varDrag.Category = varTarget.Category;
                                else
                                    varDrag.Category = string.Empty;

                                (dragItem.Parent as StiTreeViewItem).Items.Remove(dragItem);
                                targetItem.Items.Add(dragItem);
                                break;
                            }
                    }
                }
                // The dragged item is reselected even when no target was found.
                dragItem.IsSelected = true;
            }
        }

        private bool IsCategoryVariable(StiVariable var)
        {
            // A category variable is a placeholder with a category and an empty name and alias,
            // e.g. Category "Sales", Name "", Alias "" returns true.
            return !string.IsNullOrEmpty(var.Category) && var.Name.Length == 0 && var.Alias.Length == 0;
        }

        private bool GetTextHeaderTreeViewItem(StiTreeViewItem item)
        {
            // The Variables root is recognised by its displayed text: the header must be a
            // StackPanel whose second child is a TextBlock showing the localized "Variables"
            // caption.
            var headerPanel = item.Header as StackPanel;
            if (headerPanel == null) return false;

            var tbHeader = headerPanel.Children[1] as TextBlock;
            if (tbHeader == null) return false;

            return tbHeader.Text == StiLocalization.Get("PropertyMain", "Variables");
        }

        private void DragAnimationStarted()
        {
            // No drag adorner is shown while the dictionary is sorted.
            if (this.CurrentSort != StiDictionarySortOrder.None)
                return;

            this.simpleAdorner = new StiWpfSimpleAdorner(this.dragElement);
            var layer = AdornerLayer.GetAdornerLayer(this.dragElement);
            layer.Add(this.simpleAdorner);
        }

        private void DragAnimationStop()
        {
            // This can run more than once. Each removal checks for null first, so a second call
            // only clears the fields again.
            this.HideAnimationArrow();
            if (this.dragElement != null) this.dragElement.IsSelected = true;

            if (this.simpleAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.simpleAdorner.AdornedElement);
                if (layer != null)
                    layer.Remove(this.simpleAdorner);

                this.simpleAdorner = null;
            }
            this.dragDropStart = false;
            this.dragElement = null;
        }

        /// <summary>
        /// Unlike SelectedItemAtDragDrop, this only finds the item under the cursor, with no
        /// selection or arrow. A top-level item is tested before its children.
        /// </summary>
        private StiTreeViewItem GetTreeViewItemAtPoint()
        {
            var pScreen = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            var p = new Point(0, 0);
            foreach (StiTreeViewItem item in this.DictionaryControl.tvData.Items)
            {
                var rectItem = new Rect(item.PointToScreen(p), new Size(item.ActualWidth, item.ActualHeight));
                if (rectItem.Contains(pScreen))
                {
                    return item;
                }
                if (item.IsExpanded)
                {
                    StiTreeViewItem tvi = this.GetChildTreeViewItemAtPoint(item, pScreen);
                    if (tvi != null) return tvi;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first match in depth-first order, or null when nothing under item contains
        /// the point.
        /// </summary>
        private StiTreeViewItem GetChildTreeViewItemAtPoint(StiTreeViewItem item, Point pScreen)
        {
            var p = new Point(0, 0);
            foreach (StiTreeViewItem it in item.Items)
            {
                var rectItem = new Rect(it.PointToScreen(p), new Size(it.ActualWidth, it.ActualHeight));
                if (rectItem.Contains(pScreen))
                {
                    return it;
                }
                if (it.IsExpanded)
                {
                    StiTreeViewItem tvi = this.GetChildTreeViewItemAtPoint(it, pScreen);
                    if (tvi != null) return tvi;
                }
            }

            return null;
        }

        #endregion
    }
}
