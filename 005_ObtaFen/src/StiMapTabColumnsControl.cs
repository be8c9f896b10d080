/*
 * Lets the user bind a map's key, name, value, group and color slots to dictionary columns by
 * dragging a column from the designer dictionary onto one of five list boxes. The constructor
 * calls Init, which stores the designer and map, localizes the labels and fills each list box from
 * the map's current column names. The drag handlers share the isActiveDragDrop flag: DragEnter
 * sets it only when the dragged text is a braced name that resolves to a dictionary column.
 * DragOver uses the flag to pick the allowed effects and highlights the box under the pointer, and
 * Drop writes the name into the matching map property and refreshes the map visual. An item's
 * delete button empties its slot again.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using SWC = System.Windows.Controls;

namespace ObtaFen
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiMapTabColumnsControl : UserControl
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiMap map;
        /// <summary>
        /// Set by OnControlDragEnter and cleared on leave and drop; OnControlDragOver and
        /// OnControlDrop read it to choose between copy/move effects and none.
        /// </summary>
        private bool isActiveDragDrop;
        #endregion

        #region Methods
        /// <summary>
        /// Colons are stripped from the localized captions, so a caption "Key:" shows as "Key". All
        /// five drop hints share one localized string.
        /// </summary>
        public void Localize()
        {
            this.labelColumnKey.Text = StiLocalization.Get("PropertyMain", "Key").Replace(":", "");
            this.labelColumnName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelColumnValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", "");
            this.labelColumnGroup.Text = StiLocalization.Get("FormTitles", "GroupConditionForm").Replace(":", "");
            this.labelColumnColor.Text = StiLocalization.Get("Report", "LabelColor").Replace(":", "");
            this.labelColumnNameDragDrop.Text =
                this.labelColumnValueDragDrop.Text =
                this.labelColumnGroupsDragDrop.Text =
                this.labelColumnColorDragDrop.Text =
                this.labelColumnKeyDragDrop.Text = StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
        }

        /// <summary>
        /// Rebuilds a slot's list box so it holds zero or one item. Null or empty text leaves the
        /// box empty and shows the drop hint; otherwise one item with a type icon and the name is
        /// added and the hint is collapsed.
        /// </summary>
        private void CreateColumnItem(StiDashboardDataListBox listBox, System.Windows.Controls.TextBlock labelDragDrop, string text)
        {
            listBox.Items.Clear();
            if (!string.IsNullOrEmpty(text))
            {
                // The name is resolved only to find the column's type for the icon; a name that
                // resolves to no column still gets an item, shown with the string icon.
                var column = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, text, false);
                var type = column == null ? typeof(string) : column.Type;

                var image = GetImage(type);
                image.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                var textBlock = new SWC::TextBlock()
                {
                    Text = text,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Margin = new Thickness(6, 0, 4, 0)
                };

                var stackPanel = new SWC::StackPanel()
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                };
                stackPanel.Children.Add(image);
                stackPanel.Children.Add(textBlock);

                var listBoxItem = new StiDashboardDataListBoxItem { Content = stackPanel };
                // Each item's delete button routes to OnItemColumnDeleteClick, which works out the
                // slot from the item's parent list box.
                listBoxItem.DeleteClick += OnItemColumnDeleteClick;
                listBox.Items.Add(listBoxItem);

                labelDragDrop.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                labelDragDrop.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Picks the icon by exact type equality, checked top to bottom, with the string icon as
        /// fallback. Nullable forms other than DateTime? do not match, so int? or double falls
        /// through to the string icon, as does short.
        /// </summary>
        private SWC::Image GetImage(Type type)
        {
            if (type == typeof(byte[])) return StiControlsWpfImages.Dictionary.DataColumnBinary().ToImage();
            if (type == typeof(bool)) return StiControlsWpfImages.Dictionary.DataColumnBool().ToImage();
            if (type == typeof(char)) return StiControlsWpfImages.Dictionary.DataColumnChar().ToImage();
            if (type == typeof(DateTime) || type == typeof(DateTime?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime().ToImage();
            if (type == typeof(decimal)) return StiControlsWpfImages.Dictionary.DataColumnDecimal().ToImage();
            if (type == typeof(float)) return StiControlsWpfImages.Dictionary.DataColumnFloat().ToImage();
            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage().ToImage();
            if (type == typeof(int) || type == typeof(long)) return StiControlsWpfImages.Dictionary.DataColumnInt().ToImage();
            return StiControlsWpfImages.Dictionary.DataColumnString().ToImage();
        }

        /// <summary>
        /// The fields must be set before the CreateColumnItem calls, because CreateColumnItem reads
        /// this.map.Report.Dictionary.
        /// </summary>
        private void Init(StiDesignerControl designerControl, StiMap map)
        {
            this.designerControl = designerControl;
            this.map = map;
            this.Localize();

            // Each call shows the column name currently stored in the map, so reopening the
            // control reflects earlier drops and deletes.
            this.CreateColumnItem(this.listBoxKeys, this.labelColumnKeyDragDrop, this.map.KeyDataColumn);
            this.CreateColumnItem(this.listBoxNames, this.labelColumnNameDragDrop, this.map.NameDataColumn);
            this.CreateColumnItem(this.listBoxValues, this.labelColumnValueDragDrop, this.map.ValueDataColumn);
            this.CreateColumnItem(this.listBoxGroups, this.labelColumnGroupsDragDrop, this.map.GroupDataColumn);
            this.CreateColumnItem(this.listBoxColors, this.labelColumnColorDragDrop, this.map.ColorDataColumn);
        }

        /// <summary>
        /// Hit-tests the list boxes in a fixed order and highlights only the first one under the
        /// pointer. If the pointer is over none of them, every highlight keeps its previous value.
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
        /// The pointer is taken relative to the list box and tested against its laid-out size, so
        /// for a 200 by 40 box the point (50, -3) is outside and (50, 10) is inside.
        /// </summary>
        private bool Contains(DragEventArgs e, StiDashboardDataListBox listBox)
        {
            return new Rect(0, 0, listBox.ActualWidth, listBox.ActualHeight).Contains(e.GetPosition(listBox));
        }

        /// <summary>
        /// Strips the first and last characters of the drag text, so "{Orders.City}" becomes
        /// "Orders.City". Returns false when the drop lands outside all five boxes, and the caller
        /// then skips the refresh.
        /// </summary>
        private bool ProcessDrop(DragEventArgs e)
        {
            var text = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Substring(1, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Length - 2);
            if (this.Contains(e, this.listBoxKeys))
            {
                this.CreateColumnItem(this.listBoxKeys, this.labelColumnKeyDragDrop, text);
                // The undo point is saved after the list box is rebuilt and before the map
                // property is assigned.
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.KeyDataColumn = text;
                return true;
            }
            if (this.Contains(e, this.listBoxNames))
            {
                this.CreateColumnItem(this.listBoxNames, this.labelColumnNameDragDrop, text);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.NameDataColumn = text;
                return true;
            }
            if (this.Contains(e, this.listBoxValues))
            {
                this.CreateColumnItem(this.listBoxValues, this.labelColumnValueDragDrop, text);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.ValueDataColumn = text;
                return true;
            }
            if (this.Contains(e, this.listBoxGroups))
            {
                this.CreateColumnItem(this.listBoxGroups, this.labelColumnGroupsDragDrop, text);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.GroupDataColumn = text;
                return true;
            }
            if (this.Contains(e, this.listBoxColors))
            {
                this.CreateColumnItem(this.listBoxColors, this.labelColumnColorDragDrop, text);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.ColorDataColumn = text;
                return true;
            }
            return false;
        }
        #endregion

        #region Events
        /// <summary>
        /// The slot is found by comparing the item's parent with each list box by reference. The
        /// cleared property is set to an empty string, which CreateColumnItem would also treat as
        /// unbound.
        /// </summary>
        private void OnItemColumnDeleteClick(object sender, EventArgs e)
        {
            var listBoxItem = (StiDashboardDataListBoxItem)sender;
            var listBox = (StiDashboardDataListBox)listBoxItem.Parent;
            listBox.Items.Clear();

            if (listBox == this.listBoxKeys)
            {
                this.map.KeyDataColumn = string.Empty;
                this.labelColumnKeyDragDrop.Visibility = System.Windows.Visibility.Visible;
            }
            else if (listBox == this.listBoxNames)
            {
                this.map.NameDataColumn = string.Empty;
                this.labelColumnNameDragDrop.Visibility = System.Windows.Visibility.Visible;
            }
            else if (listBox == this.listBoxValues)
            {
                this.map.ValueDataColumn = string.Empty;
                this.labelColumnValueDragDrop.Visibility = System.Windows.Visibility.Visible;
            }
            else if (listBox == this.listBoxGroups)
            {
                this.map.GroupDataColumn = string.Empty;
                this.labelColumnGroupsDragDrop.Visibility = System.Windows.Visibility.Visible;
            }
            else if (listBox == this.listBoxColors)
            {
                this.map.ColorDataColumn = string.Empty;
                this.labelColumnColorDragDrop.Visibility = System.Windows.Visibility.Visible;
            }
            // Redraws the map in the designer after its column binding changed.
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.map);
        }

        /// <summary>
        /// Accepts a drag only while the designer drag is active and its text is wrapped in braces
        /// whose inner name resolves to a column in the report dictionary.
        /// </summary>
        private void OnControlDragEnter(object sender, DragEventArgs e)
        {
            if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.IsActive &&
                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText != null &&
                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.StartsWith("{") &&
                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.EndsWith("}"))
            {
                var dataColumn = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Substring(1, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Length - 2), false);
                if (dataColumn != null)
                {
                    this.isActiveDragDrop = true;
                    // The effect is None in both branches; only the flag differs, and
                    // OnControlDragOver sets the real effects on the next event.
                    e.Effects = System.Windows.DragDropEffects.None;
                    return;
                }
            }
            e.Effects = System.Windows.DragDropEffects.None;
            this.isActiveDragDrop = false;
        }

        /// <summary>
        /// Leaving the control cancels the drag state, so a later DragOver or Drop without a new
        /// DragEnter shows no allowed effect and no highlight.
        /// </summary>
        private void OnControlDragLeave(object sender, DragEventArgs e)
        {
            this.isActiveDragDrop = false;
            this.listBoxKeys.IsDragActive = false;
            this.listBoxNames.IsDragActive = false;
            this.listBoxValues.IsDragActive = false;
            this.listBoxGroups.IsDragActive = false;
            this.listBoxColors.IsDragActive = false;
        }

        private void OnControlDragOver(object sender, DragEventArgs e)
        {
            // Scroll, Copy and Move are all offered together while a valid column is being
            // dragged; otherwise None is set.
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move : System.Windows.DragDropEffects.None;
            // Highlighting runs even when isActiveDragDrop is false.
            this.ProcessDragOver(e);
        }

        private void OnControlDrop(object sender, DragEventArgs e)
        {
            // Highlights are cleared before the drop is applied, so no list box stays highlighted
            // whether or not the drop hits a slot.
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move : System.Windows.DragDropEffects.None;
            this.isActiveDragDrop = false;
            this.listBoxKeys.IsDragActive = false;
            this.listBoxNames.IsDragActive = false;
            this.listBoxValues.IsDragActive = false;
            this.listBoxGroups.IsDragActive = false;
            this.listBoxColors.IsDragActive = false;

            // The designer refresh happens only when a slot actually received the dropped column.
            if (this.ProcessDrop(e))
                StiVisualUpdater.SimpleUpdate(this.designerControl, this.map);
        }
        #endregion

        public StiMapTabColumnsControl(StiDesignerControl designerControl, StiMap map)
        {
            this.InitializeComponent();
            // When hosted by the XAML designer the control stops after building its layout, so no
            // designer control or map is needed there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Init(designerControl, map);
        }
    }
}
