/*
 * Handles the dictionary panel's commands for creating data connections, business objects and
 * relations, rebuilding the data tree, and dragging within that tree. Creation methods add objects
 * to the report dictionary, then call BuildDictionary, which applies the designer's current sort
 * before rebuilding the tree control and refreshing the designer. An internal drag starts in the
 * PreviewMouseMove handler, which records dragNode, startPoint and dragDropStart. DragOver then
 * moves the adorner and asks SelectedItemAtDragDrop to choose an arrow through the ProcessCheck
 * methods, and Drop hands off to DropItem. External file drops take a separate path through
 * dropFilesControl, an overlay that lives from DragEnter until DragLeave or Drop; while it exists,
 * hit testing is switched off on the other panel children.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Viewer;
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using DropDownArrow = Stimulsoft.Report.Wpf.ControlsV2.DropDownArrow;
using StiAction = Stimulsoft.Base.Drawing.StiAction;

namespace ObtaFen.Panels
{
	public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
	{
        #region Methods
		/// <summary>
		/// Scans only the direct children of the data sources node and compares each Tag by
		/// reference to the database. Returns null if that node has not been built or no child
		/// matches.
		/// </summary>
		private StiTreeViewItem FindDataSourceNode(PriviVel database)
		{
			if (this.rootControl.dictionaryControl.dataSourcesNode == null) return null;

			foreach (StiTreeViewItem item in this.rootControl.dictionaryControl.dataSourcesNode.Items)
            {
				if (item.Tag == database) return item;
            }
			return null;
		}

		public async Task<bool> InvokeDataSourceNewAsync()
		{
            // Cleared before the dialog so a value left from an earlier run is not picked up. If
            // it is set while the connection dialog is awaited, that database replaces the one in
            // the result.
            this.MoveToResourceXmlDatabase = null;

            var result = await StiCloudReportNewConnection.CreateNewConnectionAsync(this.Designer, null, null);
            // A null result means the connection dialog was cancelled; nothing is added and the
            // caller gets false.
            if (result == null) return false;

            var database = result.Database;
            if (this.MoveToResourceXmlDatabase != null)
            {
                database = this.MoveToResourceXmlDatabase;
                this.MoveToResourceXmlDatabase = null;
            }

            var dictionary = this.Designer.Report.Dictionary;

            // The undo snapshot is taken before the database is added, so undoing restores the
            // dictionary without it.
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));

			dictionary.Databases.Add(database);
			// The dictionary is connected and the tree rebuilt before SelectedDataByTag, because
			// the node for the new database only exists after the rebuild.
			dictionary.Connect(false, null);
			this.BuildDictionary();

			this.rootControl.dictionaryControl.SelectedDataByTag(database, false);

			// A SQL database with SkipSchemaWizard goes straight to the data source editor. Any
			// other case opens the select-data window modally, and the tree is rebuilt and
			// expanded only when that window reports a confirmed result.
			if (result.SkipSchemaWizard && database is StiSqlDatabase)
				await StiCloudReportNewConnection.InvokeDataStoreSourceEditAsync(this.Designer, null, (StiSqlDatabase)database, null);
			else
			{
                var dataWizard = new StiCloudSelectDataWindow(this.Designer, this.Designer.Report, database) { Owner = this.Designer.Parameters.GetRootWindow() };
                dataWizard.ShowDialog();
                if (dataWizard.ResDialogResult)
                {
                    this.BuildDictionary();
                    this.rootControl.dictionaryControl.SelectedAndExpandedDataByTag(database, true);
                }
            }

            // True is returned once a connection was created, whether or not the follow-up wizard
            // was confirmed.
            return true;
		}
        
		/// <summary>
		/// The parent business object comes from the selection: either a selected business object
		/// node, or the owner of a selected column. Any exception is shown through
		/// StiWpfExceptionProvider instead of propagating.
		/// </summary>
		public void InvokeBusinessObjectNew()
		{
			try
			{
				StiBusinessObject parentBusinessObject = null;
				StiBusinessObjectData parentBusinessObjectData = null;

				if (this.rootControl.dictionaryControl.tvData.SelectedItem != null)
				{
					var tag = ((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Tag;
					if (tag is StiBusinessObject)
						parentBusinessObject = tag as StiBusinessObject;

					else if (tag is StiDataColumn && ((StiDataColumn)tag).BusinessObject != null)
						parentBusinessObject = ((StiDataColumn)tag).BusinessObject;
				}

				// The window receives the resolved parent, so it can offer either that parent's
				// columns or a new top-level object.
				var formTypeOfBusinessObject = new StiCloudSelectTypeOfBusinessObjectWindow(this.Report, parentBusinessObject) { Owner = this.Designer.Parameters.GetRootWindow() };
				// The radio button is read whether or not the dialog was confirmed; dialogResult
				// guards both multi-item branches.
				bool dialogResult = formTypeOfBusinessObject.ShowDialog() == true;

                // Choosing a new business object drops the parent, so the result is top-level. One
                // returned item becomes the name and alias template, zero items leaves the object
                // blank, and several items, when confirmed, are each added as top-level objects
                // with their columns synchronized. That multi-item case returns early, before the
                // undo snapshot and the editor.
                if (formTypeOfBusinessObject.radioButtonNewBusinessObject.IsChecked == true)
                {
                    parentBusinessObject = null;

                    var bos = formTypeOfBusinessObject.GetBusinessObjectsData();
                    if (bos != null && bos.Count == 1)
                        parentBusinessObjectData = bos[0];

                    else if (bos != null && bos.Count == 0)
                        parentBusinessObjectData = null;

                    else if (dialogResult && bos != null)
                    {
                        foreach (var item in bos)
                        {
                            var bo = new StiBusinessObject { Name = item.Name, Alias = item.Alias };
                            this.Report.Dictionary.BusinessObjects.Add(bo);

                            var row = bo.GetBusinessObjectData();
                            if (row != null)
                                this.Report.Dictionary.SynchronizeColumns(row, bo);
                        }
                        this.BuildDictionary();
                        return;
                    }
                }

				// Applies only to a confirmed dialog with a parent. One column becomes the
				// template for a single child, while several columns each become a child business
				// object under the parent, followed by a rebuild and an early return.
				StiDataColumn parentDataColumn = null;
				if (dialogResult && parentBusinessObject != null)
				{
					var columns = formTypeOfBusinessObject.GetColumns();
					if (columns.Count == 1)
						parentDataColumn = columns[0];

					else if (columns.Count > 1)
					{
						foreach (StiDataColumn item in columns)
						{
							var bo = new StiBusinessObject { Name = item.Name, Alias = item.Alias };
							parentBusinessObject.BusinessObjects.Add(bo);

							var row = bo.GetBusinessObjectData();
							if (row != null)
								this.Report.Dictionary.SynchronizeColumns(row, bo);
						}
						this.BuildDictionary();
						return;
					}
				}

				// A cancelled dialog stops here, after the multi-item branches, which themselves
				// require dialogResult.
				if (!dialogResult) return;

				// The undo entry is pushed before the object is added, so
				// OnBusinessObjectEditWindowClosed can pop it if the editor is cancelled.
				this.Designer.UndoRedoSave(StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew")));

				var businessObject = new StiBusinessObject();

				if (parentBusinessObject != null)
				{
					if (parentDataColumn != null)
					{
						businessObject.Name = parentDataColumn.Name;
						businessObject.Alias = parentDataColumn.Alias;
					}
					// A child object is added to its parent's collection, and its columns are
					// synchronized only when GetBusinessObjectData returns data. A top-level
					// object gets no synchronization here.
					parentBusinessObject.BusinessObjects.Add(businessObject);

					var obj = businessObject.GetBusinessObjectData();
					if (obj != null)
						this.Report.Dictionary.SynchronizeColumns(obj, businessObject);
				}
				else
				{
					if (parentBusinessObjectData != null)
					{
						businessObject.Name = parentBusinessObjectData.Name;
						businessObject.Alias = parentBusinessObjectData.Alias;
					}
					this.Report.Dictionary.BusinessObjects.Add(businessObject);
				}

                // The close handler reads this array back by index, so element 0 must be the new
                // object and element 1 its parent, which may be null.
                var editorTag = new object[] { businessObject, parentBusinessObject };
                StiModalDialogLauncher.RunBusinessObjectEditWindow(this.Designer, businessObject, true, null, new EventHandler(this.OnBusinessObjectEditWindowClosed), editorTag);
            }
			catch (Exception e)
			{
				StiWpfExceptionProvider.Show(e);
			}
		}

        /// <summary>
        /// On confirm, rebuilds the tree and selects the new object. On cancel, removes the
        /// provisional object from the same collection it was added to, and pops the undo entry
        /// pushed by InvokeBusinessObjectNew when the stack can undo.
        /// </summary>
        private void OnBusinessObjectEditWindowClosed(object sender, EventArgs e)
        {
            var window = (StiCloudBusinessObjectEditWindow)sender;
            object[] objs = (object[])window.Tag;
            StiBusinessObject bo = (StiBusinessObject)objs[0];
            StiBusinessObject parentBo = (StiBusinessObject)objs[1];

            if (window.ResDialogResult)
            {
                this.BuildDictionary();
                this.rootControl.dictionaryControl.SelectedBusinessObjectsByTag(bo);
            }
            else
            {
                if (parentBo != null)
                    parentBo.BusinessObjects.Remove(bo);
                else
                    this.Report.Dictionary.BusinessObjects.Remove(bo);

                if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo)
                    this.Designer.UndoRedo.UndoStackPop();
            }
        }

		public void InvokeRelationNew()
		{
			// Delegates to the context menu handler with a null sender and null args.
			this.ciRelationNewClick(null, null);
		}

        /// <summary>
        /// Builds a horizontal header with the settings image followed by a drop-down arrow 4 units
        /// to its right. Hit testing is off, so clicks fall through to the element hosting the
        /// panel.
        /// </summary>
        internal static StackPanel GetSettingsContent()
        {
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };
            panel.Children.Add(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Settings()));
            panel.Children.Add(new DropDownArrow { Margin = new Thickness(4, 0, 0, 0) });
            return panel;
        }

        public void BuildDictionary()
		{
			// Without a report there is nothing to build.
			if (this.Report == null) return;

            // The sort is read from the designer's DictionaryPanelService and applied to the
            // dictionary before Build, so the tree shows that order. For None, the switch leaves
            // the order as stored.
            switch (this.Designer.DictionaryPanelService.CurrentSort)
            {
                case StiDictionarySortOrder.Asc:
                    this.Report.Dictionary.SortItems(StiSortOrder.Asc);
                    break;

                case StiDictionarySortOrder.Desc:
                    this.Report.Dictionary.SortItems(StiSortOrder.Desc);
                    break;
            }
			                
			this.rootControl.dictionaryControl.Build(this.Report, false);

            this.Designer.Refresh();
		}
        
        /// <summary>
        /// Picks the editor by type: a virtual adapter first, then a cross-tab data source,
        /// otherwise the data store editor. The data store branch passes the designer report's
        /// dictionary, not the dictionary argument.
        /// </summary>
        private async Task<bool> AdapterEditAsync(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var cubeSource = dataSource as StiCrossTabDataSource;

			if (adapter is StiVirtualAdapterService)
				return StiCloudDataEditors.VirtualAdapterEdit(this.Designer, (StiVirtualAdapterService)adapter, dictionary, dataSource);

            else if (cubeSource != null)
                return StiCloudDataEditors.CrossTabAdapterEdit(this.Designer, dictionary, dataSource, ownerWindow);

            else
                return await StiCloudDataEditors.DataStoreAdapterEditAsync(this.Designer, adapter as StiDataAdapterService, this.Designer.Report.Dictionary, dataSource, ownerWindow);
        }

		/// <summary>
		/// Uses the same selection order as AdapterEditAsync. The virtual branch does not receive
		/// the adapter.
		/// </summary>
		private async Task<bool> AdapterNewAsync(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
		{
            var cubeSource = dataSource as StiCrossTabDataSource;

            if (adapter is StiVirtualAdapterService)
				return StiCloudDataEditors.VirtualAdapterNew(this.Designer, dictionary, dataSource, ownerWindow);

            else if (cubeSource != null)
                return StiCloudDataEditors.CrossTabAdapterNew(this.Designer, dictionary, dataSource, ownerWindow);           

            else
				return await StiCloudDataEditors.DataStoreAdapterNewAsync(this.Designer, adapter as StiDataAdapterService, this.Designer.Report.Dictionary, dataSource, ownerWindow);
		}
        
		//Get current source
		private StiSqlSource GetSqlSource(StiTreeViewItem node)
		{
			// Resolves the SQL source from a data source node, or from a parameter or column
			// through its DataSource. A Parameters group, matched by its localized text, uses its
			// parent node's tag instead. The result is null for a non-SQL data source or when no
			// case matches.
			object tag = node.Tag;
			StiSqlSource data = null;
			if (tag is StiDataSource) 
				data = tag as StiSqlSource;
			else if (tag is StiDataParameter)
				data = ((StiDataParameter)tag).DataSource as StiSqlSource;
            else if (tag is StiDataColumn)
                data = ((StiDataColumn)tag).DataSource as StiSqlSource;
            else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Parameters"))
			{
				var stiNode = node.Parent as StiTreeViewItem;
				data = stiNode.Tag as StiSqlSource;
			}
			
			return data;
		}		

		private void SetTextToNode(StiTreeViewItem item, string text)
		{
			// Two header layouts are handled: a single TextBlock, or two children with the
			// TextBlock second. Any other layout, or a header that is not a StackPanel, is left
			// unchanged.
			var panel = item.Header as StackPanel;
            if (panel != null)
            {
                if (panel.Children.Count == 1 && panel.Children[0] is TextBlock)
                    ((TextBlock)panel.Children[0]).Text = text;

                else if (panel.Children.Count == 2 && panel.Children[1] is TextBlock)
                    ((TextBlock)panel.Children[1]).Text = text;
            }
		}

        #region Main Menu

        /// <summary>
        /// One flag drives both the toolbar button, by enabling it, and the context menu item, by
        /// showing or collapsing it. Collapsed means the item takes no layout space.
        /// </summary>
        private void SetDictionaryDelete(bool visible)
        {
            this.rootControl.buttonDelete.IsEnabled = visible;
            this.rootControl.ciDelete.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetMakeThisRelationActive(bool visible)
        {
            // The chained assignment gives the separator and the menu item the same visibility.
            this.rootControl.separatorMakeThisRelationActive.Visibility = this.rootControl.ciMakeThisRelationActive.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetDictionaryEdit(bool visible)
        {
            this.rootControl.buttonEdit.IsEnabled = visible;
            this.rootControl.ciEdit.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryDuplicate(bool visible)
        {
            this.rootControl.ciDuplicate.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
        #endregion

        #region Events
		public event StiDictionaryDoubleClick DoubleClick;
        #endregion

        #region Drag&Drop
        /// <summary>
        /// True while the file-drop overlay exists, which is from DragEnter until DragLeave or
        /// Drop.
        /// </summary>
        public bool IsDropFilesWizardActive => this.dropFilesControl != null;

		private void OnTvDataPreviewMouseMove(object sender, MouseEventArgs e)
		{
			// A drag starts only while the left button is held and no drag is already running.
			if (e.LeftButton == MouseButtonState.Pressed && !this.dragDropStart)				
			{
				// The dragged node is the selected item, not the item under the cursor. The drag
				// starts only if the cursor is inside that item's desired bounds.
				StiTreeViewItem item = this.rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;
				if (item == null) return;

				Point buttonPosition = Mouse.GetPosition(item);

				if (buttonPosition.X < 0d || buttonPosition.Y < 0d || buttonPosition.X > item.DesiredSize.Width || buttonPosition.Y > item.DesiredSize.Height) return;

                // Nodes without a tag, and root nodes without a parent, are never dragged.
                if (item.Tag != null && item.Parent != null)
                {
                    // Handled is set before the category check, so a variable category node
                    // consumes the move without starting a drag.
                    e.Handled = true;

                    //variable group section
                    var info = item.Tag as StiVariable;
                    if (info != null && info.IsCategory) return;

                    var cursorPosition = e.GetPosition(this.rootControl.dictionaryControl.tvData);
                    var stackPanel = item.Header as StackPanel;
                    var itemWidth = stackPanel != null ? stackPanel.DesiredSize.Width : item.DesiredSize.Width;
                    var itemHeight = stackPanel != null ? stackPanel.DesiredSize.Height : item.DesiredSize.Height;

                    // startPoint ends up as the centre of the dragged header in tree coordinates.
                    // For example, with the tree at screen (100,200), the cursor at (30,45), the
                    // item at screen (110,240) and a header of 80x20, with no scaling: offset =
                    // (110-130+40, 240-245+10) = (20,5), so startPoint = (50,50).
                    itemWidth /= 2d;
                    itemHeight /= 2d;

                    var point = rootControl.dictionaryControl.tvData.PointToScreen(cursorPosition);
                    var itemPoint = item.PointToScreen(new Point(0, 0));

                    Point offset = new Point(itemPoint.X - point.X + itemWidth, itemPoint.Y - point.Y + itemHeight);

                    this.startPoint = new Point(cursorPosition.X + offset.X, cursorPosition.Y + offset.Y);
                    // Seeding oldCurrentPosition with startPoint means a first DragOver at exactly
                    // that point is skipped.
                    this.oldCurrentPosition = this.startPoint;

                    this.dragDropStart = true;
                    this.dragNode = item;

                    // The following adorner is added only for an unsorted tree. When a sort is
                    // active, the ProcessCheck methods reject every reorder anyway.
                    if (this.CurrentSort == StiDictionarySortOrder.None)
                    {
                        this.simpleAdorner = new ObtaFen.Animation.StiCloudSimpleAdorner(dragNode);
                        var layer = AdornerLayer.GetAdornerLayer(dragNode);
                        layer.Add(this.simpleAdorner);
                    }


                    this.StartItemDrag(item);
                    DragAnimationStop();
                }
			}
		}

		private void OnTvDataPreviewDragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are handled here. The Copy effect is set for any non-empty file
			// list, even if no file qualifies.
			if (e.Data == null) return;

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (files != null && files.Length > 0)
			{
				e.Handled = true;
				e.Effects = DragDropEffects.Copy;

				// Set as soon as one file has a lower-cased extension whose resource type can
				// become a data source.
				bool allExtensionsIsOk = false;
				foreach (var file in files)
				{
					var ext = System.IO.Path.GetExtension(file).ToLowerInvariant();
					var type = StiResourceTypeHelper.GetTypeFromExtension(ext);
                    if (type != null && StiResourceTypeHelper.IsPossibleToConvertToDataSource((StiResourceType)type))
                    {
						allExtensionsIsOk = true;
						break;
					}
				}

				// The null check keeps repeated DragEnter events from stacking overlays. Disabling
				// hit testing on the other children routes drag events to the overlay, and RowSpan
				// 2 lets the overlay cover both rows.
				if (allExtensionsIsOk && this.dropFilesControl == null)
                {
					foreach (UIElement element in this.rootControl.panelContent.Children)
						element.IsHitTestVisible = false;

					this.dropFilesControl = new StiCloudDictionaryDropFilesControl(this.Designer, this);
					this.dropFilesControl.SetValue(Grid.RowSpanProperty, 2);
					this.rootControl.panelContent.Children.Add(this.dropFilesControl);
				}
			}
		}

		private void OnTvDataPreviewDragLeave(object sender, DragEventArgs e)
		{
			// Removes the overlay and restores hit testing on the remaining children. Without an
			// overlay this does nothing.
			if (this.dropFilesControl != null)
			{
				this.rootControl.panelContent.Children.Remove(this.dropFilesControl);
				this.dropFilesControl = null;

				foreach (UIElement element in this.rootControl.panelContent.Children)
					element.IsHitTestVisible = true;
			}
		}

		private void OnTvDataPreviewDragOver(object sender, DragEventArgs e)
		{
			// The Copy effect is reported for every DragOver, whether for a file drop or an
			// internal drag.
			e.Effects = DragDropEffects.Copy;
			
			if (this.dropFilesControl != null)
			{
				e.Handled = true;
				this.dropFilesControl.ProcessDragOver(e);
			}
            else
            {
                // DragOver fires repeatedly while the cursor rests, so an unchanged position is
                // ignored.
                if (!this.dragDropStart) return;

                var position = e.GetPosition(this.rootControl.dictionaryControl.tvData);
                if (this.oldCurrentPosition == position)
                    return;

                e.Handled = true;
                if (this.simpleAdorner != null)
                    this.simpleAdorner.SetOffsets(position.X - this.startPoint.X, position.Y - this.startPoint.Y);

                this.oldCurrentPosition = position;
                this.SelectedItemAtDragDrop(position, e);                        
            }
		}

		private void OnTvDataPreviewDrop(object sender, DragEventArgs e)
		{
			e.Handled = true;

			// The report's moving flag and tool action are reset before either drop path runs.
			if (this.Designer.Report != null)
			{
				this.Designer.Report.Info.IsComponentsMoving = false;
                this.Designer.SelectToolService.Action = StiAction.None;
			}

			// A file drop is processed by the overlay before the overlay is removed and hit
			// testing restored. Otherwise the internal drop goes to DropItem and the drag
			// animation is stopped.
			if (this.dropFilesControl != null)
			{
				e.Handled = true;
				this.dropFilesControl.ProcessDrop(e);

				this.rootControl.panelContent.Children.Remove(this.dropFilesControl);
				this.dropFilesControl = null;
				
				foreach (UIElement element in this.rootControl.panelContent.Children)
					element.IsHitTestVisible = true;
			}
            else
            {
                this.DropItem(e);
                this.DragAnimationStop();                        
            }
		}

		private void OnTvDataKeyDown(object sender, KeyEventArgs e)
		{
			// Escape cancels only an internal drag. It is marked handled so the tree does not also
			// act on the key.
			if (e.Key == Key.Escape && this.dragDropStart)
			{
				e.Handled = true;
				DragAnimationStop();
			}
		}

        /// <summary>
        /// Hit-tests in tree coordinates and climbs the visual tree, so a hit on header text or an
        /// image resolves to its containing node. Returns null over empty space.
        /// </summary>
        private StiTreeViewItem GetNode(Point pos)
        {
            DependencyObject rowHit = this.rootControl.dictionaryControl.tvData.InputHitTest(pos) as DependencyObject;

            while (rowHit != null && !(rowHit is StiTreeViewItem))
                rowHit = System.Windows.Media.VisualTreeHelper.GetParent(rowHit);            

            return rowHit as StiTreeViewItem;
        }

        /// <summary>
        /// The first argument is the node under the cursor. An Arrow is returned when that node is
        /// a variable category, or when it is the Variables node and the dragged variable is not a
        /// category; anything else gives Error.
        /// </summary>
        private ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType ProcessCheckVariable(StiTreeViewItem fromNode, StiVariable variable)
        {
            //group
            if (fromNode.Tag is StiVariable && ((StiVariable)fromNode.Tag).IsCategory)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Arrow;

            //variable
            else if (fromNode.InternalTag as string == "Variables" && !variable.IsCategory)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Arrow;

            else return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;
        }
		

        private ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType ProcessCheckDataColumn(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
			// Reordering is refused while a sort is active.
			if (this.Designer.DictionaryPanelService.CurrentSort != StiDictionarySortOrder.None)
				return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;

			// Move is allowed only when the target is a column sharing the dragged node's parent,
			// and that parent is a data source or business object.
			if (fromNode.Tag is StiDataColumn && fromNode.Parent == toNode.Parent)
            {
                var parentNode = (StiTreeViewItem)fromNode.Parent;

                if (parentNode.Tag is StiDataSource || parentNode.Tag is StiBusinessObject)
                    return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Move;
            }

            return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;
        }

        private ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType ProcessCheckDataSource(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
            // A target whose parent node carries DataInfo is refused. Otherwise Move needs an
            // unsorted tree and a data source target under the same parent.
            if (fromNode.Parent is StiTreeViewItem && ((StiTreeViewItem)fromNode.Parent).Tag is StiCloudDictionaryControl.DataInfo)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;

            if (this.Designer.DictionaryPanelService.CurrentSort != StiDictionarySortOrder.None)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;

			if (fromNode.Tag is StiDataSource && fromNode.Parent == toNode.Parent)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Move;

            return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;
        }

        private ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType ProcessCheckBusinessObject(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
            // Dropping a business object onto itself is refused, as is any drop while a sort is
            // active.
            if (this.Designer.DictionaryPanelService.CurrentSort != StiDictionarySortOrder.None || fromNode == toNode)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;

            if (fromNode.Tag is StiBusinessObject && fromNode.Parent == toNode.Parent)
                return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Move;

            return ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;
        }

        /// <summary>
        /// Selects the node under the cursor and scrolls it into view; with no node there, the
        /// adorner is hidden. The check method is chosen by the dragged node's tag type. Other tag
        /// types hide the adorner, and the result stays Error.
        /// </summary>
        private void SelectedItemAtDragDrop(Point pos, DragEventArgs e)
        {
            var item = this.GetNode(pos);
            if (item != null)
            {
                item.IsSelected = true;
                item.BringIntoView();
            }
            else
            {
                this.HideDictionaryAdorner();
                return;
            }

            ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType result = ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Error;
            var tag = dragNode.Tag;

            if (tag is StiVariable)
                result = this.ProcessCheckVariable(item, (StiVariable)this.dragNode.Tag);

            else if (tag is StiDataSource)
                result = this.ProcessCheckDataSource(item, this.dragNode);

            else if (tag is StiBusinessObject)
                result = this.ProcessCheckBusinessObject(item, this.dragNode);

            else if (tag is StiDataColumn)
                result = this.ProcessCheckDataColumn(item, this.dragNode);

            else
                this.HideDictionaryAdorner();

            // Only a Move result uses the half. A cursor Y inside the target above 12 marks the
            // lower part, so Y = 8 gives the upper part and Y = 15 the lower.
            bool upperPart = true;
            if (result == ObtaFen.Animation.StiCloudDictionaryAdorner.ArrowType.Move)
            {
                if (e.GetPosition(item).Y > 12)
                    upperPart = false;
            }

            this.ShowDictionaryAdorner(item, result, upperPart);
        }

        #endregion
    }
}
