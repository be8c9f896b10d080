/*
 * Binds a map's latitude and longitude to dictionary data columns through drag and drop, and shows
 * each bound column in its own list box with a type icon. A drag from the designer dictionary is
 * accepted only when its text is a brace-wrapped name that resolves to a data column; the
 * drag-enter handler records this in a flag that the drag-over and drop handlers read. On drop,
 * the pointer position picks the target list box, the list is rebuilt, an undo point is saved and
 * the map property is set. Deleting an item clears the property and shows the drag hint again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiMapTabOnlineControl : UserControl
    {
        #region Fields
        StiWpfDesignerControl designerControl;
        StiMap map;

        /// <summary>
        /// Set on drag enter when the dragged text names an existing column, and cleared on leave
        /// and drop; it decides which drop effects the drag-over and drop handlers report.
        /// </summary>
        bool isActiveDragDrop;
        #endregion

        public StiMapTabOnlineControl(StiWpfDesignerControl designerControl, StiMap map)
        {
            this.InitializeComponent();
            // In the visual designer the constructor stops here, so designerControl and map stay
            // null and no list items are built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.map = map;
            Localize();

            // Fills each list box from the map's stored column names, so an existing binding is
            // shown when the control opens.
            CreateColumnItem(this.listBoxLatitude, this.labelLatitudeDragDrop, map.Latitude);
            CreateColumnItem(this.listBoxLongitude, this.labelLongitudeDragDrop, map.Longitude);
        }

        #region Methods
        public void Localize()
        {
            this.labelLatitude.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Latitude");
            this.labelLongitude.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Longitude");

            this.labelLatitudeDragDrop.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
            this.labelLongitudeDragDrop.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
        }

        /// <summary>
        /// Rebuilds the list box so it holds at most one item for the given column name. If the
        /// name is null or empty, the box is left empty and the drag hint is shown. Otherwise the
        /// item is built and the hint is hidden.
        /// </summary>
        private void CreateColumnItem(StiDashboardDataListBox listBox, TextBlock labelDragDrop, string text)
        {
            listBox.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                var column = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, text, false);
                // A name that does not resolve to a column in the report dictionary is treated as
                // a string and gets the string icon.
                var type = column == null ? typeof(string) : column.Type;

                var image = StiControlsWpfImages.ToImage(GetScaleImage(type));
                image.VerticalAlignment = VerticalAlignment.Center;

                var label = new TextBlock
                {
                    Text = text,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(6, 0, 4, 0)
                };

                var panel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    VerticalAlignment = VerticalAlignment.Center
                };

                panel.Children.Add(image);
                panel.Children.Add(label);

                var item = new StiDashboardDataListBoxItem
                {
                    Content = panel
                };

                // The delete handler finds the target box through the item's parent, so one
                // handler serves both list boxes.
                item.DeleteClick += OnItemColumnDeleteClick;
                listBox.Items.Add(item);

                labelDragDrop.Visibility = Visibility.Collapsed;
            }
            else
            {
                labelDragDrop.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Matches exact types only, and only DateTime also matches its nullable form. For example,
        /// int? or Int16 falls through to the string icon.
        /// </summary>
        private StiScaleImage GetScaleImage(Type type)
        {
            if (type == typeof(Byte[])) return StiControlsWpfImages.Dictionary.DataColumnBinary();
            if (type == typeof(Boolean)) return StiControlsWpfImages.Dictionary.DataColumnBool();
            if (type == typeof(Char)) return StiControlsWpfImages.Dictionary.DataColumnChar();
            if (type == typeof(DateTime) || type == typeof(DateTime?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime();
            if (type == typeof(Decimal)) return StiControlsWpfImages.Dictionary.DataColumnDecimal();
            if (type == typeof(Single)) return StiControlsWpfImages.Dictionary.DataColumnFloat();
            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage();
            if (type == typeof(Int32) || type == typeof(Int64)) return StiControlsWpfImages.Dictionary.DataColumnInt();
            return StiControlsWpfImages.Dictionary.DataColumnString();
        }

        /// <summary>
        /// Highlights whichever list box is under the pointer. If the pointer is over neither, both
        /// keep their previous highlight.
        /// </summary>
        private void ProcessDragOver(DragEventArgs e)
        {
            if (Contains(e, this.listBoxLatitude))
            {
                this.listBoxLatitude.IsDragActive = true;
                this.listBoxLongitude.IsDragActive = false;
            }
            else if (Contains(e, this.listBoxLongitude))
            {
                this.listBoxLatitude.IsDragActive = false;
                this.listBoxLongitude.IsDragActive = true;
            }
        }

        /// <summary>
        /// The pointer position is taken in the list box's own coordinates, so the box's bounds are
        /// tested as a rectangle from 0,0 to its actual size.
        /// </summary>
        private bool Contains(DragEventArgs e, StiDashboardDataListBox listBox)
            => new Rect(0, 0, listBox.ActualWidth, listBox.ActualHeight).Contains(e.GetPosition(listBox));

        private bool ProcessDrop(DragEventArgs e)
        {
            // Drops the first and last characters of the drag text, the braces checked on drag
            // enter. For example, "{Orders.Lat}" gives "Orders.Lat".
            var name = StiWpfDesignerDragDrop.DragText.Substring(1, StiWpfDesignerDragDrop.DragText.Length - 2);

            if (Contains(e, this.listBoxLatitude))
            {
                CreateColumnItem(listBoxLatitude, labelLatitudeDragDrop, name);

                // The undo point is saved before the map property changes, so undo restores the
                // old binding.
                this.designerControl.UndoRedoSave("StiMap", true);

                this.map.Latitude = name;

                return true;
            }
            else if (Contains(e, this.listBoxLongitude))
            {
                CreateColumnItem(listBoxLongitude, labelLongitudeDragDrop, name);

                this.designerControl.UndoRedoSave("StiMap", true);

                this.map.Longitude = name;

                return true;
            }

            // A drop outside both list boxes changes nothing, and the caller skips the designer
            // refresh.
            return false;
        }
        private void OnItemColumnDeleteClick(object sender, EventArgs e)
        {
            var item = (StiDashboardDataListBoxItem)sender;
            var listBox = (StiDashboardDataListBox)item.Parent;
            listBox.Items.Clear();

            if (listBox == this.listBoxLatitude)
            {
                this.map.Latitude = string.Empty;
                this.labelLatitudeDragDrop.Visibility = Visibility.Visible;
            }
            else if (listBox == this.listBoxLongitude)
            {
                this.map.Longitude = string.Empty;
                this.labelLongitudeDragDrop.Visibility = Visibility.Visible;
            }

            // Refreshes the designer view of the map after the binding is removed.
            StiWpfUpdater.SimpleUpdate(this.designerControl, this.map);
        }
        #endregion

        #region Events
        private void OnControlDragEnter(object sender, DragEventArgs e)
        {
            // Only text wrapped in braces, such as a dictionary column reference, is considered.
            if (StiWpfDesignerDragDrop.IsActive && StiWpfDesignerDragDrop.DragText != null &&
                StiWpfDesignerDragDrop.DragText.StartsWith("{") && StiWpfDesignerDragDrop.DragText.EndsWith("}"))
            {
                var dataColumn = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, 
                    StiWpfDesignerDragDrop.DragText.Substring(1, StiWpfDesignerDragDrop.DragText.Length - 2), false);

                if (dataColumn != null)
                {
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
            this.isActiveDragDrop = false;

            this.listBoxLatitude.IsDragActive = false;
            this.listBoxLongitude.IsDragActive = false;
        }

        private void OnControlDragOver(object sender, DragEventArgs e)
        {
            // While the flag is set, the effect allows scroll, copy and move. Otherwise the drag
            // is refused.
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            ProcessDragOver(e);
        }

        private void OnControlDrop(object sender, DragEventArgs e)
        {
            e.Effects = this.isActiveDragDrop ? DragDropEffects.Scroll | DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            // The flag and highlights are reset before the drop is processed, so the next drag
            // starts clean whether or not this drop hit a list box.
            this.isActiveDragDrop = false;

            this.listBoxLatitude.IsDragActive = false;
            this.listBoxLongitude.IsDragActive = false;

            if (ProcessDrop(e))
            {
                StiWpfUpdater.SimpleUpdate(this.designerControl, map);
            }
        }
        #endregion
    }
}
