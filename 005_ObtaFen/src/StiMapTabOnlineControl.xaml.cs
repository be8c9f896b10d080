/*
 * Lets the map designer bind a map's Latitude and Longitude to data columns by dragging them from
 * the dictionary into two list boxes, each holding at most one column item. The constructor fills
 * both boxes from the map's current values through CreateColumnItem. DragEnter checks that the
 * dragged text names a dictionary column and records the result in isActiveDragDrop. DragOver uses
 * that flag for the drop effect and highlights whichever box is under the pointer, and Drop writes
 * the column name into the matching map property. Deleting an item clears the property, and both
 * drop and delete end with StiVisualUpdater.SimpleUpdate to refresh the map in the designer.
 */
#region Using

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Binding = System.Windows.Data.Binding;
using Brushes = System.Windows.Media.Brushes;
using CheckBox = System.Windows.Controls.CheckBox;
using Image = System.Windows.Controls.Image;
using Rectangle = System.Windows.Shapes.Rectangle;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;
using Stimulsoft.Data;

#endregion

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public partial class StiMapTabOnlineControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Designer and map come from the constructor and stay null when the control is built in
        /// design mode.
        /// </summary>
        private StiDesignerControl designerControl;
        private StiMap map;
        /// <summary>
        /// Set by DragEnter only when the dragged text names an existing column; DragOver and Drop
        /// read it to choose the effect, and DragLeave and Drop reset it.
        /// </summary>
        private bool isActiveDragDrop;

        #endregion

        #region Methods

        public void Localize()
        {
            // Any colon in the localized caption is removed, so "Latitude:" shows as "Latitude".
            labelLatitude.Text = StiLocalization.Get("PropertyMain", "Latitude").Replace(":", "");
            labelLongitude.Text = StiLocalization.Get("PropertyMain", "Longitude").Replace(":", "");

            // Both hint labels share one text; each is visible only while its list box is empty.
            labelLatitudeDragDrop.Text = StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
            labelLongitudeDragDrop.Text = StiLocalization.Get("Dashboard", "DragDropDataFromDictionary");
        }

        private void CreateColumnItem(StiDashboardDataListBox listBox, TextBlock labelDragDrop, string text)
        {
            // Clearing first keeps at most one item per list box, so a new drop replaces the
            // previous column.
            listBox.Items.Clear();

            if (!string.IsNullOrEmpty(text))
            {
                // Looks the name up in the report dictionary; when no column matches, the item
                // still appears, with the string icon.
                var dataColumn = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, text, false);
                var type = dataColumn == null ? typeof(string) : dataColumn.Type;

                var image = GetImage(type);
                image.VerticalAlignment = VerticalAlignment.Center;

                var textBlock = new TextBlock
                {
                    Text = text,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(6, 0, 4, 0)
                };

                var stackPanel = new StackPanel
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    VerticalAlignment = VerticalAlignment.Center
                };

                stackPanel.Children.Add(image);
                stackPanel.Children.Add(textBlock);

                var itemControl = new StiDashboardDataListBoxItem
                {
                    Content = stackPanel
                };
                // Each item's delete button routes to OnItemColumnDeleteClick, which empties both
                // the box and the map property.
                itemControl.DeleteClick += OnItemColumnDeleteClick;

                listBox.Items.Add(itemControl);
                labelDragDrop.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Null or empty text, as for a map with no latitude set, leaves the box empty and
                // shows the drag-drop hint.
                labelDragDrop.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Picks the dictionary icon by exact type match; any type not listed, such as double or a
        /// nullable int, falls back to the string icon.
        /// </summary>
        private Image GetImage(Type type)
        {
            if (type == typeof(byte[])) return StiControlsWpfImages.Dictionary.DataColumnBinary().ToImage();
            if (type == typeof(bool)) return StiControlsWpfImages.Dictionary.DataColumnBool().ToImage();
            if (type == typeof(char)) return StiControlsWpfImages.Dictionary.DataColumnChar().ToImage();
            if (type == typeof(DateTime) || type == typeof(DateTime?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime().ToImage();
            if (type == typeof(decimal)) return StiControlsWpfImages.Dictionary.DataColumnDecimal().ToImage();
            if (type == typeof(float)) return StiControlsWpfImages.Dictionary.DataColumnFloat().ToImage();
            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage().ToImage();
            if (type == typeof(int) || type == typeof(long)) return StiControlsWpfImages.Dictionary.DataColumnInt().ToImage();

            return StiControlsWpfImages.Dictionary.DataColumnString().ToImage();
        }

        /// <summary>
        /// Highlights the list box under the pointer and unhighlights the other; when the pointer
        /// is over neither box, both flags keep their previous values.
        /// </summary>
        private void ProcessDragOver(System.Windows.DragEventArgs e)
        {
            if (this.Contains(e, this.listBoxLatitude))
            {
                this.listBoxLatitude.IsDragActive = true;
                this.listBoxLongitude.IsDragActive = false;
            }
            else if (this.Contains(e, this.listBoxLongitude))
            {
                this.listBoxLatitude.IsDragActive = false;
                this.listBoxLongitude.IsDragActive = true;
            }
        }

        private bool Contains(System.Windows.DragEventArgs e, StiDashboardDataListBox listBox)
        {
            // The rectangle is in the list box's own coordinates, matching GetPosition(listBox);
            // for a 200 by 30 box, a point at (210, 10) lies outside.
            var dropControlRect = new System.Windows.Rect(0, 0, listBox.ActualWidth, listBox.ActualHeight);

            return dropControlRect.Contains(e.GetPosition(listBox));
        }

        private bool ProcessDrop(System.Windows.DragEventArgs e)
        {
            // Strips the first and last characters, the braces DragEnter checks for:
            // "{Orders.Lat}" (length 12) becomes Substring(1, 10), which is "Orders.Lat".
            var text = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Substring(1, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Length - 2);
            
            if (Contains(e, this.listBoxLatitude))
            {
                CreateColumnItem(this.listBoxLatitude, this.labelLatitudeDragDrop, text);
                // The undo point is saved before the property is assigned, so an undo returns to
                // the earlier column.
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.Latitude = text;
                return true;
            }

            if (Contains(e, this.listBoxLongitude))
            {
                CreateColumnItem(this.listBoxLongitude, this.labelLongitudeDragDrop, text);
                this.designerControl.UndoRedoSave("StiMap", true);
                this.map.Longitude = text;
                return true;
            }

            // Returns false when the drop lands outside both boxes, so the caller skips the
            // refresh.
            return false;
        }

        #endregion

        #region Handlers
        
        private void OnItemColumnDeleteClick(object sender, EventArgs e)
        {
            // Casting the parent to a list box works because CreateColumnItem adds each item
            // straight into a list box's Items.
            var item = (StiDashboardDataListBoxItem)sender;
            var listBox = (StiDashboardDataListBox)item.Parent;
            listBox.Items.Clear();
            
            if (listBox == this.listBoxLatitude)
            {
                // CreateColumnItem treats an empty string as no column, so a rebuilt control shows
                // the hint again.
                this.map.Latitude = string.Empty;
                this.labelLatitudeDragDrop.Visibility = Visibility.Visible;
            }
            else if (listBox == this.listBoxLongitude)
            {
                this.map.Longitude = string.Empty;
                this.labelLongitudeDragDrop.Visibility = Visibility.Visible;
            }

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.map);
        }

        private void OnControlDragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Only drag text wrapped in braces and naming an existing dictionary column marks the
            // drag as active.
            if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.IsActive && Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText != null &&
                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.StartsWith("{") && Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.EndsWith("}"))
            {
                var dataColumn = StiDataColumn.GetDataColumnFromColumnName(this.map.Report.Dictionary, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Substring(1, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragText.Length - 2), false);
                if (dataColumn != null)
                {
                    this.isActiveDragDrop = true;
                    // The effect is None here in both branches; the effect the user sees is set by
                    // OnControlDragOver from the flag.
                    e.Effects = System.Windows.DragDropEffects.None;
                    return;
                }
            }

            e.Effects = System.Windows.DragDropEffects.None;
            this.isActiveDragDrop = false;
        }

        private void OnControlDragLeave(object sender, System.Windows.DragEventArgs e)
        {
            // Leaving the control clears the flag and both highlights, so re-entering must pass
            // the DragEnter check again.
            this.isActiveDragDrop = false;

            this.listBoxLatitude.IsDragActive = false;
            this.listBoxLongitude.IsDragActive = false;
        }

        private void OnControlDragOver(object sender, System.Windows.DragEventArgs e)
        {
            // Runs repeatedly while dragging, so the effect and the highlight follow the pointer.
            e.Effects = this.isActiveDragDrop ? System.Windows.DragDropEffects.All : System.Windows.DragDropEffects.None;
            ProcessDragOver(e);
        }

        private void OnControlDrop(object sender, System.Windows.DragEventArgs e)
        {
            e.Effects = this.isActiveDragDrop ? System.Windows.DragDropEffects.All : System.Windows.DragDropEffects.None;
            // Flags and highlights are reset before ProcessDrop, so neither box stays highlighted
            // after a drop.
            this.isActiveDragDrop = false;

            this.listBoxLatitude.IsDragActive = false;
            this.listBoxLongitude.IsDragActive = false;

            if (ProcessDrop(e))
            {
                StiVisualUpdater.SimpleUpdate(this.designerControl, this.map);
            }
        }
        #endregion

        #region Constructors
        public StiMapTabOnlineControl(StiDesignerControl designerControl, StiMap map)
        {
            InitializeComponent();
            // In the visual designer only the XAML is built; the map is not read and the fields
            // stay null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.map = map;

            Localize();

            // Shows the map's existing bindings, or the hint labels where they are empty.
            CreateColumnItem(this.listBoxLatitude, this.labelLatitudeDragDrop, this.map.Latitude);
            CreateColumnItem(this.listBoxLongitude, this.labelLongitudeDragDrop, this.map.Longitude);
        }
        #endregion
    }
}
