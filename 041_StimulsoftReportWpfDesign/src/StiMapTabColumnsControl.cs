/*
 * Lets a user bind five column properties of a map component (key, name, value, group and color)
 * by dragging data columns onto five list boxes, and unbind each one with its delete button. The
 * constructor fills each list box from the map's current properties through CreateColumnItem.
 * During a drag, DragEnter records in isActiveDragDrop whether the dragged text is a braced column
 * reference that resolves in the report dictionary. DragOver uses that flag to set the drag effect
 * and highlights the list box under the pointer. Drop and delete both save an undo step, write the
 * map property and refresh the designer through StiWpfUpdater.SimpleUpdate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Styles;
using StiDashboardDataListBox = Stimulsoft.Controls.Wpf.ControlsV3.StiDashboardDataListBox;
using StiDashboardDataListBoxItem = Stimulsoft.Controls.Wpf.ControlsV3.StiDashboardDataListBoxItem;

namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiMapTabColumnsControl : UserControl, IComponentConnector
    {
        #region Fields
        /// <summary>
        /// Designer that owns the map; used for undo snapshots and refreshes after each change.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        private Report.Maps.StiMap map;
        /// <summary>
        /// Set by OnControlDragEnter when the dragged text names an existing dictionary column;
        /// read by DragOver and Drop to choose the drag effect, and cleared on leave and drop.
        /// </summary>
        private bool isActiveDragDrop;
        #endregion

        public StiMapTabColumnsControl(StiWpfDesignerControl designerControl, Report.Maps.StiMap map)
        {
            this.InitializeComponent();
            // In design mode the method returns before the fields are assigned, so they stay null
            // and no list box is filled.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.map = map;

            Localize();
            
            // Each call shows the column already stored on the map, or the drag-and-drop hint if
            // that property is null or empty.
            CreateColumnItem(this.listBoxKeys, this.labelColumnKeyDragDrop, this.map.KeyDataColumn);
            CreateColumnItem(this.listBoxNames, this.labelColumnNameDragDrop, this.map.NameDataColumn);
            CreateColumnItem(this.listBoxValues, this.labelColumnValueDragDrop, this.map.ValueDataColumn);
            CreateColumnItem(this.listBoxGroups, this.labelColumnGroupsDragDrop, this.map.GroupDataColumn);
            CreateColumnItem(this.listBoxColors, this.labelColumnColorDragDrop, this.map.ColorDataColumn);
        }

        public void Localize()
        {
            // Localized captions are stripped of colons, so a text such as "Name:" is shown as
            // "Name".
            this.labelColumnKey.Text = StiLocalization.Get("PropertyMain", "Key").Replace(":", string.Empty);
            this.labelColumnName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", string.Empty);
            this.labelColumnValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", string.Empty);
            this.labelColumnGroup.Text = StiLocalization.Get("FormTitles", "GroupConditionForm").Replace(":", string.Empty);
            this.labelColumnColor.Text = StiLocalization.Get("Report", "LabelColor").Replace(":", string.Empty);
            // All five drop hints share one localized string.
            this.labelColumnColorDragDrop.Text = this.labelColumnGroupsDragDrop.Text = this.labelColumnValueDragDrop.Text =
                this.labelColumnNameDragDrop.Text = this.labelColumnKeyDragDrop.Text = StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
        }
        
        private void CreateColumnItem(StiDashboardDataListBox listBox, TextBlock labelDragDrop, string text)
        {
            // Clearing first keeps each list box at no more than one item, so a new drop replaces
            // the previous column.
            listBox.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                // A name that is not found in the dictionary still gets an item, but with the
                // string icon because dataColumn is null.
                var dataColumn = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, text, false);
                var type = dataColumn == null ? typeof(string) : dataColumn.Type;

                var image = GetScaleImage(type).ToImage();
                image.VerticalAlignment = VerticalAlignment.Center;

                var tb = new TextBlock { Text = text }; 
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(6, 0, 4, 0);

                var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
                stackPanel.VerticalAlignment = VerticalAlignment.Center;
                stackPanel.Children.Add(image);
                stackPanel.Children.Add(tb);

                var item = new StiDashboardDataListBoxItem { Content = stackPanel };
                // The delete button of the item routes to OnItemColumnDeleteClick, which finds the
                // matching map property by the item's parent list box.
                item.DeleteClick += new EventHandler(this.OnItemColumnDeleteClick);
                listBox.Items.Add(item);

                // The hint is hidden while an item is shown and made visible again when the list
                // is empty.
                labelDragDrop.Visibility = Visibility.Collapsed;
            }
            else
            {
                labelDragDrop.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Picks an icon by exact type match, so only DateTime has a nullable form listed. Types
        /// such as int?, short or double fall through to the string icon.
        /// </summary>
        private StiScaleImage GetScaleImage(Type type)
        {
            if (type == typeof(byte[])) return StiControlsWpfImages.Dictionary.DataColumnBinary();
            if (type == typeof(bool)) return StiControlsWpfImages.Dictionary.DataColumnBool();
            if (type == typeof(char)) return StiControlsWpfImages.Dictionary.DataColumnChar();
            if (type == typeof(DateTime) || type == typeof(DateTime?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime();
            if (type == typeof(decimal)) return StiControlsWpfImages.Dictionary.DataColumnDecimal();
            if (type == typeof(float)) return StiControlsWpfImages.Dictionary.DataColumnFloat();
            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage();
            if (type == typeof(int) || type == typeof(long)) return StiControlsWpfImages.Dictionary.DataColumnInt();

            return StiControlsWpfImages.Dictionary.DataColumnString();
        }

        /// <summary>
        /// Highlights only the list box under the pointer, checked in the order keys, names,
        /// values, groups, colors. If the pointer is over none of them, the flags keep their
        /// previous values.
        /// </summary>
        private void ProcessDragOver(DragEventArgs e)
        {
            if (this.Contains(e, this.listBoxKeys))
            {
                this.listBoxKeys.IsDragActive = true;
                this.listBoxNames.IsDragActive = false;
                this.listBoxValues.IsDragActive = false;
                this.listBoxGroups.IsDragActive = false;
                this.listBoxColors.IsDragActive = false;
                return;
            }
            if (this.Contains(e, this.listBoxNames))
            {
                this.listBoxKeys.IsDragActive = false;
                this.listBoxNames.IsDragActive = true;
                this.listBoxValues.IsDragActive = false;
                this.listBoxGroups.IsDragActive = false;
                this.listBoxColors.IsDragActive = false;
                return;
            }
            if (this.Contains(e, this.listBoxValues))
            {
                this.listBoxKeys.IsDragActive = false;
                this.listBoxNames.IsDragActive = false;
                this.listBoxValues.IsDragActive = true;
                this.listBoxGroups.IsDragActive = false;
                this.listBoxColors.IsDragActive = false;
                return;
            }
            if (this.Contains(e, this.listBoxGroups))
            {
                this.listBoxKeys.IsDragActive = false;
                this.listBoxNames.IsDragActive = false;
                this.listBoxValues.IsDragActive = false;
                this.listBoxGroups.IsDragActive = true;
                this.listBoxColors.IsDragActive = false;
                return;
            }
            if (this.Contains(e, this.listBoxColors))
            {
                this.listBoxKeys.IsDragActive = false;
                this.listBoxNames.IsDragActive = false;
                this.listBoxValues.IsDragActive = false;
                this.listBoxGroups.IsDragActive = false;
                this.listBoxColors.IsDragActive = true;
                return;
            }
        }

        /// <summary>
        /// Hit-tests in the list box's own coordinates: for a 200×40 box, a position of (50, -5)
        /// lies above it and returns false.
        /// </summary>
        private bool Contains(DragEventArgs e, StiDashboardDataListBox listBox)
        {
            return new Rect(0, 0, listBox.ActualWidth, listBox.ActualHeight).Contains(e.GetPosition(listBox));
        }

        private bool ProcessDrop(DragEventArgs e)
        {
            // Drag text has the form "{column}"; removing the first and last characters turns
            // "{Orders.Id}" (length 11) into "Orders.Id" via Substring(1, 9).
            var column = StiWpfDesignerDragDrop.DragText.Substring(1, StiWpfDesignerDragDrop.DragText.Length - 2);

            if (this.Contains(e, this.listBoxKeys))
            {
                // The same column-name string is used both for the displayed item and for the map
                // property.
                this.CreateColumnItem(this.listBoxKeys, this.labelColumnKeyDragDrop, column);
                // UndoRedoSave runs before the property is assigned, so it is called while the map
                // still holds the old column.
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.KeyDataColumn = column;
                return true;
            }
            else if (this.Contains(e, this.listBoxNames))
            {
                this.CreateColumnItem(this.listBoxNames, this.labelColumnNameDragDrop, column);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.NameDataColumn = column;
                return true;
            }
            else if (this.Contains(e, this.listBoxValues))
            {
                this.CreateColumnItem(this.listBoxValues, this.labelColumnValueDragDrop, column);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.ValueDataColumn = column;
                return true;
            }
            else if (this.Contains(e, this.listBoxGroups))
            {
                this.CreateColumnItem(this.listBoxGroups, this.labelColumnGroupsDragDrop, column);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.GroupDataColumn = column;
                return true;
            }
            else if (this.Contains(e, this.listBoxColors))
            {
                this.CreateColumnItem(this.listBoxColors, this.labelColumnColorDragDrop, column);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.ColorDataColumn = column;
                return true;
            }
            // Returns false when the drop lands outside all five list boxes; the caller then skips
            // the designer refresh.
            return false;
        }

        private void OnItemColumnDeleteClick(object sender, EventArgs e)
        {
            // The sender is the item whose delete button was clicked; its Parent is cast to the
            // list box holding it.
            var dataListBoxItem = (StiDashboardDataListBoxItem)sender;
            var dataListBox = (StiDashboardDataListBox)dataListBoxItem.Parent;

            // The undo step is saved before the list is cleared and the property is reset to an
            // empty string.
            this.designerControl.UndoRedoSave("StiMap", true);
            dataListBox.Items.Clear();

            if (dataListBox == this.listBoxKeys)
            {
                this.map.KeyDataColumn = string.Empty;
                this.labelColumnKeyDragDrop.Visibility = Visibility.Visible;
            }
            else if (dataListBox == this.listBoxNames)
            {
                this.map.NameDataColumn = string.Empty;
                this.labelColumnNameDragDrop.Visibility = Visibility.Visible;
            }
            else if (dataListBox == this.listBoxValues)
            {
                this.map.ValueDataColumn = string.Empty;
                this.labelColumnValueDragDrop.Visibility = Visibility.Visible;
            }
            else if (dataListBox == this.listBoxGroups)
            {
                this.map.GroupDataColumn = string.Empty;
                this.labelColumnGroupsDragDrop.Visibility = Visibility.Visible;
            }
            else if (dataListBox == this.listBoxColors)
            {
                this.map.ColorDataColumn = string.Empty;
                this.labelColumnColorDragDrop.Visibility = Visibility.Visible;
            }

            // Refreshes the designer once, after whichever property was cleared.
            StiWpfUpdater.SimpleUpdate(this.designerControl, this.map);
        }

        #region Events

        private void OnControlDragEnter(object sender, DragEventArgs e)
        {
            // Accepts only text wrapped in braces; the inner name must also resolve to a
            // dictionary column for the flag to be set.
            if (StiWpfDesignerDragDrop.IsActive && StiWpfDesignerDragDrop.DragText != null && StiWpfDesignerDragDrop.DragText.StartsWith("{") && StiWpfDesignerDragDrop.DragText.EndsWith("}"))
            {
                var column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, StiWpfDesignerDragDrop.DragText.Substring(1, StiWpfDesignerDragDrop.DragText.Length - 2), false);
                if (column != null)
                {                    
                    // Only the flag changes here; the effect stays None until OnControlDragOver
                    // sets it from the flag.
                    this.isActiveDragDrop = true;
                    e.Effects = DragDropEffects.None;
                    return;
                }
            }

            e.Effects = DragDropEffects.None;
            this.isActiveDragDrop = false;
        }

        private void OnControlDragLeave(object sender, DragEventArgs e)
        {
            // Leaving the control ends the drag state and removes every highlight, so none stays
            // lit after the pointer exits.
            this.isActiveDragDrop = false;

            this.listBoxKeys.IsDragActive = false;
            this.listBoxNames.IsDragActive = false;
            this.listBoxValues.IsDragActive = false;
            this.listBoxGroups.IsDragActive = false;
            this.listBoxColors.IsDragActive = false;
        }

        private void OnControlDragOver(object sender, DragEventArgs e)
        {
            // Copy, Move and Scroll are allowed only while the dragged item was accepted on enter;
            // otherwise the cursor shows that no drop is possible.
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll : DragDropEffects.None;
            this.ProcessDragOver(e);
        }

        private void OnControlDrop(object sender, DragEventArgs e)
        {
            // The effect is set from the flag before the flag is reset.
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll : DragDropEffects.None;
            this.isActiveDragDrop = false;

            // Highlights are cleared before processing, so they are gone whether or not the drop
            // hits a list box.
            this.listBoxKeys.IsDragActive = false;
            this.listBoxNames.IsDragActive = false;
            this.listBoxValues.IsDragActive = false;
            this.listBoxGroups.IsDragActive = false;
            this.listBoxColors.IsDragActive = false;

            // The map is refreshed only when ProcessDrop assigned a column.
            if (this.ProcessDrop(e))
                StiWpfUpdater.SimpleUpdate(this.designerControl, this.map);
        }
        #endregion
    }
}
