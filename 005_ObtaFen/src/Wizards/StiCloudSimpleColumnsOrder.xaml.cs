/*
 * Keeps a flat, user-ordered list of selected data columns in tvColumnsOrder. SetChangeValue adds
 * an entry when a column node's checkbox is checked and removes it when unchecked, tagging each
 * entry with that column node. The up and down buttons and drag and drop reorder the entries, and
 * CheckState enables the buttons from the current selection after each selection change. Entry
 * captions come from GetColumnPathFromNode, which walks the column node's ancestors to build a
 * dotted path; the DataBand field changes how cloud data sources appear in that path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Helpers;
using ObtaFen.Dictionary;
using ObtaFen.Images;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    internal sealed partial class StiCloudSimpleColumnsOrder : UserControl
    {
        public StiCloudSimpleColumnsOrder()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Lets a right click select a tree item as well as a left click.
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumnsOrder);
            tvColumnsOrder.SelectedItemChanged += new RoutedPropertyChangedEventHandler<Object>(tvColumnsOrderSelectedItemChanged);
            // Nothing is selected yet at this point, so both move buttons start disabled.
            CheckState();
            DoScale();
        }
        private void DoScale()
        {
            buttonUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            buttonDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        /// <summary>
        /// Builds the leaf name as "Name [Alias]" when the alias differs, else just the name, then
        /// walks up the parents, prepending each relation name and stopping at the first data
        /// source or business object. For example, column Id with alias ID under relation Rel under
        /// source Orders gives "Orders.Rel.Id [ID]". With useRelationName set, a relation's
        /// NameInSource is used instead of its Name.
        /// </summary>
        private string GetColumnPathFromNode(StiTreeViewItem node, bool useRelationName = false)
        {
            string namePlain = string.Empty;
            string nameWithAlias = string.Empty;

            if (node.Tag is StiDataColumn)
            {
                StiDataColumn column = (StiDataColumn)node.Tag;
                
                namePlain = Stimulsoft.Report.StiNameValidator.CorrectName(column.Name, false);
                nameWithAlias = column.Name != column.Alias ? $"{namePlain} [{column.Alias}]" : namePlain;
            }
            else if (node.Tag is StiDataSource ds)
            {
                namePlain = Stimulsoft.Report.StiNameValidator.CorrectName(ds.Name, false);
                nameWithAlias = ds.Name != ds.Alias ? $"{namePlain} [{ds.Alias}]" : namePlain;
            }
            else if (node.Tag is StiBusinessObject bo)
            {
                // Unlike columns and data sources, a business object's own name is not passed
                // through the name validator.
                namePlain = bo.Name;
                nameWithAlias = bo.Name != bo.Alias ? $"{namePlain} [{bo.Alias}]" : namePlain;
            }
            // The loop ends when a source or business object ancestor is found, or when the tree
            // root is passed and node becomes null.
            while (node != null)
            {
                node = node.Parent as StiTreeViewItem;
                if (node != null && node.Tag is StiDataRelation)
                {
                    if (useRelationName)
                        nameWithAlias = Stimulsoft.Report.StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource, false) + "." + nameWithAlias;
                    else
                        nameWithAlias = Stimulsoft.Report.StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name, false) + "." + nameWithAlias;
                }
                if (node != null && node.Tag is StiDataSource)
                {
                    var dataSource = (StiDataSource)node.Tag;
                    // Cloud data sources contribute their Alias instead of their Name, but only
                    // while DataBand is set.
                    if (DataBand != null && dataSource.IsCloud)
                    {
                        nameWithAlias = Stimulsoft.Report.StiNameValidator.CorrectName((dataSource).Alias, false) + "." + nameWithAlias;
                        break;
                    }
                    else
                    {
                        nameWithAlias = Stimulsoft.Report.StiNameValidator.CorrectName((dataSource).Name, false) + "." + nameWithAlias;
                        break;
                    }
                }
                else if (node != null && node.Tag is StiBusinessObject)
                {
                    // A business object ancestor contributes its full corrected name, so nothing
                    // above it is walked.
                    nameWithAlias = Stimulsoft.Report.StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + nameWithAlias;
                    break;
                }
            }
            return nameWithAlias;
        }

        /// <summary>
        /// The checkbox is read as the first child of the node's StackPanel header, so nd must have
        /// that header layout. A checked node gets a new entry whose Tag is nd itself, which is how
        /// the matching entry is found by reference when the node is later unchecked. A null column
        /// makes no change.
        /// </summary>
        public void SetChangeValue(StiTreeViewItem nd, StiDataColumn column)
        {
            if (column == null)
                return;

            if (((StiCheckBox)((StackPanel)((StiTreeViewItem)nd).Header).Children[0]).IsChecked == true)
            {
                var column2 = new StiTreeViewItem();

                // The caption uses relation Names rather than NameInSource, plus an icon chosen
                // for the column.
                column2.Header = StiCloudTreeViewContentCreator.GetNodeContent(GetColumnPathFromNode(nd, false), StiCloudDataBuilderEx.GetImagePathFromColumn(column));
                column2.Tag = nd;

                tvColumnsOrder.Items.Add(column2);
                // Selecting the new entry raises SelectedItemChanged, which refreshes the move
                // buttons.
                column2.IsSelected = true;
            }
            else
            {
                // Only the first entry tagged with nd is removed; the break also stops the foreach
                // before it touches the modified collection.
                foreach (StiTreeViewItem node2 in tvColumnsOrder.Items)
                {
                    if (node2.Tag == nd)
                    {
                        tvColumnsOrder.Items.Remove(node2);
                        // The buttons are refreshed directly after a removal.
                        CheckState();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Up is enabled only for an entry without children that is not first among its siblings,
        /// and down only for one that is not last. With three top-level entries and the third
        /// selected, up is enabled and down is disabled.
        /// </summary>
        private void CheckState()
        {
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var par = item.Parent as StiTreeViewItem;
                var count = item.Items.Count;
                if (par == null)
                {
                    buttonUp.IsEnabled = count == 0 && tvColumnsOrder.Items.IndexOf(item) != 0;
                    buttonDown.IsEnabled = count == 0 && tvColumnsOrder.Items.IndexOf(item) != tvColumnsOrder.Items.Count - 1;
                }
                else
                {
                    buttonUp.IsEnabled = count == 0 && (par.Items).IndexOf(item) != 0;
                    buttonDown.IsEnabled = count == 0 && (par.Items).IndexOf(item) != (par.Items).Count - 1;
                }
            }
            else
            {
                buttonUp.IsEnabled = false;
                buttonDown.IsEnabled = false;
            }
        }
        
        private void tvColumnsOrderSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            CheckState();
        }
        
        /// <summary>
        /// Moves the selected entry one place down by removing it and reinserting it at its old
        /// index plus one. This relies on the button being disabled for the last entry, since that
        /// index would then be past the end of the shortened collection.
        /// </summary>
        private void buttonDownClick(object sender, RoutedEventArgs e)
        {
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var par = item.Parent as StiTreeViewItem;
                if (par == null)
                {
                    var index = tvColumnsOrder.Items.IndexOf(item);
                    tvColumnsOrder.Items.Remove(item);
                    tvColumnsOrder.Items.Insert(index + 1, item);
                }
                else
                {
                    var index = par.Items.IndexOf(item);
                    par.Items.Remove(item);
                    par.Items.Insert(index + 1, item);
                }
                // Puts the selection back on the moved entry after it is reinserted.
                item.IsSelected = true;
            }
        }
        
        /// <summary>
        /// The mirror of buttonDownClick: the entry is reinserted at its old index minus one, which
        /// relies on the button being disabled for the first entry.
        /// </summary>
        private void buttonUpClick(object sender, RoutedEventArgs e)
        {
            var item = tvColumnsOrder.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var par = item.Parent as StiTreeViewItem;
                if (par == null)
                {
                    var index = tvColumnsOrder.Items.IndexOf(item);
                    tvColumnsOrder.Items.Remove(item);
                    tvColumnsOrder.Items.Insert(index - 1, item);
                }
                else
                {
                    var index = par.Items.IndexOf(item);
                    par.Items.Remove(item);
                    par.Items.Insert(index - 1, item);
                }
                item.IsSelected = true;
            }
        }

        #region DragDrop
        /// <summary>
        /// When set, GetColumnPathFromNode writes cloud data sources by their alias.
        /// </summary>
        internal Stimulsoft.Report.Components.StiDataBand DataBand;

        /// <summary>
        /// Position of the last left-button press, used as the origin for the drag distance check.
        /// </summary>
        private Point lastMouseDown;
        private void TreeViewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var treeView = sender as StiTreeView;
                lastMouseDown = e.GetPosition(treeView);
            }
        }
        /// <summary>
        /// A drag starts only while the left button is held with an entry selected, and only after
        /// the pointer has moved past the system minimum drag distance on either axis. The dragged
        /// data is the selected entry itself.
        /// </summary>
        private void TreeViewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || tvColumnsOrder.SelectedItem == null)
                return;

            Point currentPosition = e.GetPosition(tvColumnsOrder);
            if ((Math.Abs(currentPosition.X - lastMouseDown.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                (Math.Abs(currentPosition.Y - lastMouseDown.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                // Pointer positions within a scrollbar button width plus two pixels of the right
                // edge start no drag.
                if (tvColumnsOrder.ActualWidth - SystemParameters.HorizontalScrollBarButtonWidth - 2 < currentPosition.X)
                    return;
                if (tvColumnsOrder.SelectedItem != null)
                    DragDrop.DoDragDrop(tvColumnsOrder, tvColumnsOrder.SelectedItem, DragDropEffects.Move);
            }
        }
        /// <summary>
        /// Allows a move over any target and selects the entry under the pointer, so the drop
        /// handler can treat the current selection as the drop target.
        /// </summary>
        private void TreeViewCheckDropTarget(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;

            var item = e.Source as StiTreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// Accepts only entries already in this list. The source is removed first, then the
        /// target's index decides the new position: before the target when dropped on its upper
        /// half, after it otherwise. For example, in A, B, C, dropping A on the lower half of C
        /// leaves B, C, and C's index 1 plus one puts A at 2, giving B, C, A. With no target the
        /// source is appended.
        /// </summary>
        private void TreeViewDrop(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;

            var sourceItemContainer = e.Data.GetData(typeof(StiTreeViewItem)) as StiTreeViewItem;

            if (sourceItemContainer == null || !tvColumnsOrder.Items.Contains(sourceItemContainer))
                return;

            var targetItemContainer = tvColumnsOrder.SelectedItem as StiTreeViewItem;

            // Dropping an entry onto itself leaves the order unchanged.
            if (targetItemContainer == sourceItemContainer)
                return;

            tvColumnsOrder.Items.Remove(sourceItemContainer);

            if (targetItemContainer != null)
            {
                var pointDrop = e.GetPosition(targetItemContainer);

                var index = tvColumnsOrder.Items.IndexOf(targetItemContainer);

                if (pointDrop.Y < targetItemContainer.ActualHeight / 2)
                {
                    // A target that is not a top-level entry has index -1 here, which is moved to
                    // the front.
                    if (index < 0) index = 0;
                }
                else
                {
                    index += 1;
                    if (index > tvColumnsOrder.Items.Count) index = tvColumnsOrder.Items.Count;
                }
                tvColumnsOrder.Items.Insert(index, sourceItemContainer);
            }
            else
                tvColumnsOrder.Items.Add(sourceItemContainer);

            sourceItemContainer.IsSelected = true;
        }
        #endregion
    }
}
