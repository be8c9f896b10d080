/*
 * Keeps the dictionary panel's toolbar buttons and its context and main menu items in step with
 * the selected tree node, and handles drags that start from the tree or that bring files onto the
 * panel. DictionaryCheck reads the selected node's Tag, applies the per-type Show flags and the
 * inherited state, and then narrows edit, delete and move through the report dictionary's
 * Restrictions. Every change goes through the Set helpers, which combine the requested state with
 * panel-wide switches. A mouse move on the tree starts an item drag and records a start point and
 * a drag element, which OnPanelDragOver later uses to move the adorner. A file drag adds a
 * drop-files overlay on enter and removes it on leave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Animation;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Methods
        /// <summary>
        /// Writes text into the header's TextBlock. A StackPanel with one child is taken as that
        /// TextBlock, and one with two children has its text at index 1. Any other header shape is
        /// left unchanged without an error.
        /// </summary>
        private void SetTextToNode(StiTreeViewItem item, string text)
        {
            if (item.Header is StackPanel stack)
            {
                if (stack.Children.Count == 1 && stack.Children[0] is TextBlock block)
                {
                    block.Text = text;
                }
                else if (stack.Children.Count == 2 && stack.Children[1] is TextBlock block2)
                {
                    block2.Text = text;
                }
            }
        }

        /// <summary>
        /// Recomputes every command that depends on the selection. The order matters: the early
        /// sections set btEdit, btDelete, btUp and btDown from the tag type and the Show flags. The
        /// final block only narrows buttons that are already enabled, using Restrictions, so
        /// restrictions can turn a command off but never back on.
        /// </summary>
        private void DictionaryCheck()
        {
            var node = DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            IStiInherited inheritedObj = null;
            if (node != null)
            {
                inheritedObj = node.Tag as IStiInherited;
            }

            // No selection, or a tag that does not implement IStiInherited, counts as not
            // inherited. Inherited objects disable Properties and pass false to Edit and Delete
            // through !isInherited.
            var isInherited = inheritedObj != null && inheritedObj.Inherited;

            #region Properties
            // When this is false, SetDictionaryProperties is not called, so ciProperties keeps its
            // previous Visibility but is disabled.
            ciProperties.IsEnabled = node != null && node.Tag != null && !isInherited;
            if (ciProperties.IsEnabled)
            {
                var tag = node?.Tag;
                // The first matching type decides. A tag of an unlisted type, or one whose Show
                // flag is off, hides Properties.
                if (tag is StiVariable && ShowPropertiesForVariable)
                    SetDictionaryProperties(true);
                else if (tag is StiDataSource && ShowPropertiesForDataSource)
                    SetDictionaryProperties(true);
                else if (tag is StiBusinessObject && ShowPropertiesForBusinessObject)
                    SetDictionaryProperties(true);
                else if (tag is StiDataColumn && ShowPropertiesForDataColumn)
                    SetDictionaryProperties(true);
                else if (tag is StiDataRelation && ShowPropertiesForDataRelation)
                    SetDictionaryProperties(true);
                else if (tag is StiDataParameter && ShowPropertiesForDataParameter)
                    SetDictionaryProperties(true);
                else if (tag is PriviVel && ShowPropertiesForDataConnection)
                    SetDictionaryProperties(true);
                else
                    SetDictionaryProperties(false);
            }
            #endregion

            #region Up/Down
            // Only columns, data sources and variables can be moved, and only while the tree is
            // unsorted (CurrentSort None). Under any sort, positions follow the sort order, so
            // both buttons are disabled.
            if (node != null && (node.Tag is StiDataColumn || node.Tag is StiDataSource || node.Tag is StiVariable))
            {
                if (CurrentSort == StiDictionarySortOrder.None)
                {
                    // For a column, startIndex counts the siblings before the first column node,
                    // so Up stops at the first column. For example, with parent items [X, Y, Col1,
                    // Col2], startIndex is 2: Col1 at index 2 cannot move up, and Col2 at index 3
                    // can. Down is enabled unless the node is the last of all siblings.
                    var startIndex = 0;
                    if (node.Tag is StiDataColumn)
                    {
                        foreach (StiTreeViewItem item in ((StiTreeViewItem)node.Parent).Items)
                        {
                            if (item.Tag is StiDataColumn) break;
                            startIndex++;
                        }
                    }
                    int nodeIndex = ((StiTreeViewItem)node.Parent).Items.IndexOf(node);
                    btUp.IsEnabled = (nodeIndex > startIndex);
                    btDown.IsEnabled = (nodeIndex < ((StiTreeViewItem)node.Parent).Items.Count - 1);
                }
                else
                {
                    btUp.IsEnabled = false;
                    btDown.IsEnabled = false;
                }
            }
            else
            {
                btUp.IsEnabled = false;
                btDown.IsEnabled = false;
            }
            #endregion

            #region Delete
            if (node != null)
            {
                bool flag = false;
                // Root-level group nodes are compared by their displayed text against the current
                // localization. The System Variables and Aggregate Functions roots are never
                // deletable, and flag stays false, so the type checks below are skipped for them.
                if (DictionaryControl.tvData.Items.Contains(node))
                {
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "SystemVariables") ||
                        StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "AggregateFunctions"))
                    {
                        SetDictionaryDelete(false);
                    }
                    else
                        flag = true;
                }
                else
                    flag = true;

                if (flag)
                {
                    // The first type whose ShowDelete flag is on decides, passing !isInherited.
                    // Business object categories follow ShowDeleteForBusinessObject. The Business
                    // Objects and Variables group nodes are matched by localized header text and
                    // pass true without any inheritance check.
                    var tag = node?.Tag;
                    if (tag is StiVariable && ShowDeleteForVariable)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiDataSource && ShowDeleteForDataSource)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiBusinessObject && ShowDeleteForBusinessObject)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiBusinessObjectCategory && ShowDeleteForBusinessObject)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiDataColumn && ShowDeleteForDataColumn)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiDataRelation && ShowDeleteForDataRelation)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiDataParameter && ShowDeleteForDataParameter)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is PriviVel && ShowDeleteForDataConnection)
                        SetDictionaryDelete(!isInherited);
                    else if (tag is StiResource && ShowDeleteForResource)
                        SetDictionaryDelete(!isInherited);
                    else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("Report", "BusinessObjects"))
                        SetDictionaryDelete(true);
                    else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Variables"))
                        SetDictionaryDelete(true);
                    else
                        SetDictionaryDelete(false);
                }
            }
            else
            {
                SetDictionaryDelete(false);
            }
            #endregion

            #region MakeThisRelationActive
            // A relation offers "make active" only while it is inactive. Any other selection,
            // including none, passes true, so the item's visibility then rests only on
            // ShowMakeThisRelationActive.
            var tag2 = node?.Tag;
            if (tag2 != null && tag2 is StiDataRelation relation)
                SetMakeThisRelationActive(!relation.Active);
            else
                SetMakeThisRelationActive(true);
            #endregion

            #region Edit
            // showSaveResource marks that a resource is selected and its edit flag is on. It gates
            // both the Save Resource item and the items that create a data source from a resource.
            bool showSaveResource = false;
            var tag3 = node?.Tag;
            if (tag3 is StiVariable && ShowEditForVariable)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiDataSource && ShowEditForDataSource)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiBusinessObject && ShowEditForBusinessObject)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiBusinessObjectCategory && ShowEditForBusinessObject)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiDataColumn && ShowEditForDataColumn)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiDataRelation && ShowEditForDataRelation)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiDataParameter && ShowEditForDataParameter)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is PriviVel && ShowEditForDataConnection)
                SetDictionaryEdit(!isInherited);
            else if (tag3 is StiResource && ShowEditForResource)
            {
                showSaveResource = true;
                SetDictionaryEdit(!isInherited);
            }
            else
                SetDictionaryEdit(false);

            // These resource-related items may be null, so every access below is guarded.
            if (ciSaveResource != null)
                ciSaveResource.Visibility = ShowSaveResource && showSaveResource ? Visibility.Visible : Visibility.Collapsed;

            if (showSaveResource)
            {
                var resource = (StiResource)tag3;
                // For a resource type that can become a data source, the header is the localized
                // new-data-source text with "..." removed, followed by the resource name in
                // brackets. For a resource named Orders, that gives "<text> [Orders]". The icon is
                // looked up as "Resource" plus the icon name, and a null icon name gives no icon.
                if (StiResourceTypeHelper.IsPossibleToConvertToDataSource(resource.Type))
                {
                    string destinationType = StiResourceTypeHelper.GetDataSourceIconName(resource.Type);
                    string header = $"{StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty)} [{resource.Name}]";
                    var image = destinationType == null ? null : StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.GetByName($"Resource{destinationType}"));
                    if (ciDatabaseNewFromResource != null)
                    {
                        ciDatabaseNewFromResource.Visibility = Visibility.Visible;
                        ciDatabaseNewFromResource.Header = header;
                        ciDatabaseNewFromResource.Icon = image;
                    }
                    if (miDatabaseNewFromResource != null)
                    {
                        miDatabaseNewFromResource.Visibility = Visibility.Visible;
                        miDatabaseNewFromResource.Header = header;
                        miDatabaseNewFromResource.Icon = image;
                    }
                }
                else
                {
                    if (ciDatabaseNewFromResource != null)
                        ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                    if (miDatabaseNewFromResource != null)
                        miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (ciDatabaseNewFromResource != null)
                    ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                if (miDatabaseNewFromResource != null)
                    miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
            }
            #endregion

            #region ColumnNew
            // tag2 is the same node Tag captured for the relation section. A selected data source,
            // business object or column offers both new column and new calculated column.
            if (tag2 is StiDataSource || tag2 is StiBusinessObject || tag2 is StiDataColumn)
                SetDictionaryColumnNew(true);
            else
                SetDictionaryColumnNew(false);
            #endregion

            #region DataParameter
            // The Parameters group node is matched by its localized text. Even for a matching
            // node, creating a parameter is offered only when GetSqlSource finds an SQL source for
            // the node.
            if (tag2 is StiSqlSource || tag2 is StiDataColumn || tag2 is StiDataParameter ||
                (node != null && StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Parameters")))
            {
                var sqlSource = GetSqlSource(node);
                if (sqlSource != null)
                    SetDictionaryDataParameterNew(true);
                else
                    SetDictionaryDataParameterNew(false);
            }
            else
                SetDictionaryDataParameterNew(false);
            #endregion

            #region ViewData
            if (tag2 is StiDataSource || tag2 is StiBusinessObject)
                SetDictionaryViewData(true);
            else
                SetDictionaryViewData(false);
            #endregion

            // Builds the qualified name and kind passed to Restrictions. A column is named
            // "Owner.Column": column Name of data source Customers gives "Customers.Name". A
            // column with neither a data source nor a business object, or a tag of any unlisted
            // type, leaves fullName null, so the restriction checks below are skipped.
            if (node != null)
            {
                string fullName = null;
                StiDataType dataType = StiDataType.BusinessObject;

                if (node.Tag is StiDataColumn dataColumn)
                {
                    if (dataColumn.DataSource != null)
                        fullName = dataColumn.DataSource.Name + "." + dataColumn.Name;

                    else if (dataColumn.BusinessObject != null)
                        fullName = dataColumn.BusinessObject.Name + "." + dataColumn.Name;

                    dataType = StiDataType.Column;
                }

                if (node.Tag is StiDataSource dataSource)
                {
                    fullName = dataSource.Name;
                    dataType = StiDataType.DataSource;
                }

                if (node.Tag is StiBusinessObject businessObject)
                {
                    fullName = businessObject.Name;
                    dataType = StiDataType.BusinessObject;
                }

                if (node.Tag is StiDataRelation dataRelation)
                {
                    fullName = dataRelation.Name;
                    dataType = StiDataType.DataRelation;
                }

                if (node.Tag is PriviVel database)
                {
                    fullName = database.Name;
                    dataType = StiDataType.Database;
                }

                if (node.Tag is StiVariable variable)
                {
                    fullName = variable.Name;
                    dataType = StiDataType.Variable;
                }

                if (node.Tag is StiResource resource)
                {
                    fullName = resource.Name;
                    dataType = StiDataType.Resource;
                }

                if (fullName != null)
                {
                    // Restrictions are consulted only when the earlier checks enabled the button,
                    // so they can only disable it. SetDictionaryEdit also updates ciEdit's
                    // visibility from the result.
                    if (btEdit.IsEnabled)
                    {
                        SetDictionaryEdit(Designer.Report.Dictionary.Restrictions.IsAllowEdit(fullName, dataType));
                    }

                    if (btDelete.IsEnabled)
                    {
                        SetDictionaryDelete(Designer.Report.Dictionary.Restrictions.IsAllowDelete(fullName, dataType));
                    }

                    // One move permission applies to both Up and Down. A button that is already
                    // disabled stays disabled even if moving is allowed.
                    if (CurrentSort == StiDictionarySortOrder.None)
                    {
                        bool val = Designer.Report.Dictionary.Restrictions.IsAllowMove(fullName, dataType);
                        if (btUp.IsEnabled)
                        {
                            btUp.IsEnabled = val;
                        }
                        if (btDown.IsEnabled)
                        {
                            btDown.IsEnabled = val;
                        }
                    }
                    else
                    {
                        btUp.IsEnabled = false;
                        btDown.IsEnabled = false;
                    }                   
                }
            }
        }

        private void BusinessObjectsCheck()
        {
            // Creating a business object is offered only for EngineV2 reports with
            // ShowBusinessObjectNewMenuItem on. A null Report hides both the context item and the
            // menu item.
            ciBusinessObjectNew.Visibility = this.Report != null && this.Report.EngineVersion == StiEngineVersion.EngineV2 && ShowBusinessObjectNewMenuItem
                ? Visibility.Visible
                : Visibility.Collapsed;

            miBusinessObjectNew.Visibility = this.Report != null && this.Report.EngineVersion == StiEngineVersion.EngineV2 && ShowBusinessObjectNewMenuItem
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        private void RelationCheck()
        {
            // Creating a relation is hidden while the dictionary is empty, even if the switch is
            // on.
            miRelationNew.Visibility = ShowRelationNewMenuItem && !IsEmptyDictionary ? Visibility.Visible : Visibility.Collapsed;
            ciRelationNew.Visibility = ShowRelationNewMenuItem && !IsEmptyDictionary ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The requested state is combined with separate switches: ShowDeleteButton for the toolbar
        /// button and ShowDeleteMenuItem for the context item. Either one can stay available while
        /// the other is off.
        /// </summary>
        public void SetDictionaryDelete(bool visible)
        {
            btDelete.IsEnabled = visible && ShowDeleteButton;
            ciDelete.Visibility = visible && ShowDeleteMenuItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryProperties(bool visible)
        {
            ciProperties.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetMakeThisRelationActive(bool visible)
        {
            // The chained assignment gives the separator and the item the same visibility, so the
            // separator never shows on its own.
            separatorMakeThisRelationActive.Visibility = ciMakeThisRelationActive.Visibility = visible && ShowMakeThisRelationActive ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryEdit(bool visible)
        {
            btEdit.IsEnabled = visible && ShowEditButton;
            ciEdit.Visibility = visible && ShowEditMenuItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryColumnNew(bool visible)
        {
            // The plain and calculated column items, both context and menu, always share one
            // visibility.
            ciColumnNew.Visibility = ciCalcColumnNew.Visibility = visible && ShowColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            miColumnNew.Visibility = miCalcColumnNew.Visibility = visible && ShowColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryDataParameterNew(bool visible)
        {
            miDataParameterNew.Visibility = ciDataParameterNew.Visibility = visible && ShowDataParameterNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryDatabaseNew(bool visible)
        {
            miDatabaseNew.Visibility = ciDatabaseNew.Visibility = visible && ShowConnectionNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetDictionaryViewData(bool visible)
        {
            ciViewData.Visibility = visible && ShowViewDataMenuItem ? Visibility.Visible : Visibility.Collapsed;
            // The separator may be absent. When present, it copies ciViewData's computed
            // visibility.
            if (separatorViewData != null)
                separatorViewData.Visibility = ciViewData.Visibility;
        }
        #endregion

        #region DragDrop
        /// <summary>
        /// Starts a drag of the selected item while the left button is held. dragDropStart blocks a
        /// second start from later move events.
        /// </summary>
        private void OnTvDataPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && !dragDropStart)
            {
                var item = DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
                if (item == null) return;

                var mousePosition = Mouse.GetPosition(item);
                // The cursor must lie within the item's desired size, measured from its top-left
                // corner. Otherwise no drag starts, so pressing elsewhere and moving does not drag
                // the selection.
                if (mousePosition.X < 0 || mousePosition.Y < 0 || mousePosition.X > item.DesiredSize.Width || mousePosition.Y > item.DesiredSize.Height) return;

                // Items with no Tag or no Parent cannot be dragged, and neither can a variable
                // with an empty name.
                if (item.Tag != null && item.Parent != null)
                {
                    if (item.Tag is StiVariable variable && variable.Name == string.Empty)
                        return;

                    // startPoint is set to the centre of the header in tree coordinates: the
                    // cursor's tree position plus the gap from the cursor to the item's top-left,
                    // plus half the header size. For example, with the cursor at (50,40), the
                    // item's corner 30 left and 10 above it, and a 100x20 header, the offset is
                    // (20,0) and startPoint is (70,40).
                    var treePosition = e.GetPosition(DictionaryControl.tvData);
                    var header = item.Header as StackPanel;
                    var headerWidth = header != null ? header.DesiredSize.Width : item.DesiredSize.Width;
                    var headerHeight = header != null ? header.DesiredSize.Height : item.DesiredSize.Height;

                    headerWidth = headerWidth / 2;
                    headerHeight = headerHeight / 2;

                    var treeScreenPosition = DictionaryControl.tvData.PointToScreen(treePosition);
                    var cursorPosition = item.PointToScreen(new Point(0, 0));
                    var offset = new Point(cursorPosition.X - treeScreenPosition.X + headerWidth, cursorPosition.Y - treeScreenPosition.Y + headerHeight);

                    this.startPoint = new Point(treePosition.X + offset.X, treePosition.Y + offset.Y);
                    // Starting oldCurrentPosition at startPoint lets OnPanelDragOver tell real
                    // movement from a repeated position.
                    this.oldCurrentPosition = this.startPoint;

                    dragDropStart = true;

                    this.dragElement = item;
                    // isDragVariables is read by OnPanelDragOver to select items under the cursor,
                    // and it is cleared once StartItemDrag returns.
                    this.isDragVariables = this.dragElement.Tag is StiVariable;

                    // The drag animation is started before StartItemDrag and stopped after it, so
                    // it brackets the drag call.
                    DragAnimationStarted();

                    StartItemDrag(item);

                    DragAnimationStop();

                    this.isDragVariables = false;
                    e.Handled = true;
                }
            }
        }

        private void OnPanelDragEnter(object sender, DragEventArgs e)
        {
            // Drag data can be null here, and such events are ignored.
            if (e.Data == null)
                return;

            if (e.Data.GetData(DataFormats.FileDrop) is string[] paths && paths.Length > 0)
            {
                e.Handled = true;
                e.Effects = DragDropEffects.Move;

                // The overlay is added only if at least one file has an extension, lowercased
                // first (".CSV" becomes ".csv"), that maps to a resource type convertible to a
                // data source. It is created once per drag. Turning off hit testing on the other
                // panel children lets the overlay receive the drop events, and RowSpan 2 stretches
                // it over two grid rows.
                bool proceed = false;
                foreach (string path in paths)
                {
                    string extension = Path.GetExtension(path).ToLowerInvariant();
                    var resourceType = StiResourceTypeHelper.GetTypeFromExtension(extension);
                    if (resourceType != null && StiResourceTypeHelper.IsPossibleToConvertToDataSource(resourceType.Value))
                    {
                        proceed = true;
                        break;
                    }
                }

                if (proceed && dropFilesControl == null)
                {
                    foreach (UIElement children in panelContent.Children)
                    {
                        children.IsHitTestVisible = false;
                    }
                    dropFilesControl = new StiDictionaryDropFilesControl(Designer, this);
                    dropFilesControl.SetValue(Grid.RowSpanProperty, 2);
                    panelContent.Children.Add(dropFilesControl);
                }
            }
        }

        private void OnPanelDragLeave(object sender, DragEventArgs e)
        {
            // Removes the overlay and restores hit testing on the remaining children. Nothing
            // happens if no overlay exists.
            if (dropFilesControl != null)
            {
                panelContent.Children.Remove(dropFilesControl);
                dropFilesControl = null;
                foreach (UIElement children in panelContent.Children)
                {
                    children.IsHitTestVisible = true;
                }
            }
        }

        private void OnPanelDragOver(object sender, DragEventArgs e)
        {
            // Move is the default effect. While the overlay exists, it handles the event instead.
            e.Effects = DragDropEffects.Move;

            if (dropFilesControl != null)
            {
                e.Handled = true;
                dropFilesControl.ProcessDragOver(e);
                return;
            }

            // With no overlay, file drags get All if any path ends, compared case-insensitively,
            // with one of the listed extensions. Otherwise the effect stays Move.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                foreach (var path in data)
                {
                    string lowerPath = path.ToLowerInvariant();
                    if (lowerPath.EndsWith(".dct") || lowerPath.EndsWith(".xls") || lowerPath.EndsWith(".json") ||
                        lowerPath.EndsWith(".xml") || lowerPath.EndsWith(".csv") || lowerPath.EndsWith(".dbf"))
                    {
                        e.Effects = DragDropEffects.All;
                    }
                }
            }
            else
            {
                // Internal drags are refused while the tree is sorted, matching the disabled Up
                // and Down buttons.
                if (CurrentSort != StiDictionarySortOrder.None)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }

                var currentPosition = e.GetPosition(DictionaryControl.tvData);
                // The adorner follows the pointer relative to startPoint, and only when the
                // position has changed since the last event. Selecting the item under the cursor
                // happens only while variables are being dragged.
                if (currentPosition != this.oldCurrentPosition)
                {
                    e.Handled = true;

                    if (this.simpleAdorner != null)
                        this.simpleAdorner.SetOffsets(currentPosition.X - this.startPoint.X, currentPosition.Y - this.startPoint.Y);

                    this.oldCurrentPosition = currentPosition;

                    if (this.isDragVariables)
                        SelectedItemAtDragDrop(e);
                }
            }
        }
        #endregion
    }
}
