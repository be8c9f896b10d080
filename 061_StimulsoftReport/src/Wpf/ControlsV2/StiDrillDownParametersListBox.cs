using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDrillDownParametersListBox : ListBox, IStiWpfV2Control
    {
        #region Properties
        public bool AllowDragItems { get; set; } = true;

        private bool isDragging = false;
        #endregion

        #region Methods
        public StiDrillDownParametersListBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDrillDownParametersListBox;
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiDrillDownParametersListBoxItem(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Delete)
            {
                e.Handled = true;

                DeleteItem();
            }

            if (e.Key == Key.Up && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0)
            {
                e.Handled = true;

                MoveItemUp();
            }

            if (e.Key == Key.Down && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0)
            {
                e.Handled = true;

                MoveItemDown();
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            isDragging = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed && AllowDragItems && this.SelectedItem is StiDrillDownParameter && !isDragging)
            {
                isDragging = true;

                this.AllowDrop = true;
                DragDrop.DoDragDrop(this, new StiDraggableItem(this.SelectedItem as StiDrillDownParameter), DragDropEffects.Move);
                this.AllowDrop = false;
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var draggingItem = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var draggableItem = draggingItem?.Parameter;

            if (draggableItem != null)
            {
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            var itemList = VisualTreeHelper.GetParent(e.OriginalSource as DependencyObject) as StiDrillDownParametersListBoxItem;
            if (itemList != null)
            {
                this.SelectedItem = itemList.DataContext as StiDrillDownParameter;
            }
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            isDragging = false;

            var draggingItem = e.Data.GetData(typeof(StiDraggableItem)) as StiDraggableItem;
            var draggableItem = draggingItem?.Parameter;

            if (draggableItem != null)
            {
                var itemToReplace = this.SelectedItem as StiDrillDownParameter;

                if (draggableItem != itemToReplace)
                {
                    this.BeginInit();

                    int itemToReplaceIndex = itemToReplace != null ? this.Items.IndexOf(itemToReplace) : -1;

                    this.Items.Remove(draggableItem);
                    if (itemToReplaceIndex != -1)
                    {
                        this.Items.Insert(itemToReplaceIndex, draggableItem);
                    }

                    this.SelectedItem = draggableItem;

                    this.EndInit();
                }
            }
        }

        internal void DeleteItem(StiDrillDownParametersListBoxItem item)
        {
            var ddParam = item.DataContext as StiDrillDownParameter;

            if (ddParam == null)
                return;

            this.BeginInit();

            int containerIndex = this.Items.IndexOf(ddParam);
            this.Items.Remove(ddParam);

            if (this.Items.Count > 0)
            {
                if (containerIndex >= this.Items.Count)
                    this.SelectedIndex = this.Items.Count - 1;
                else
                    this.SelectedIndex = 0;
            }

            this.EndInit();
        }

        public void DeleteItem()
        {
            var item = this.SelectedItem as StiDrillDownParameter;
            if (item == null)
                return;

            this.BeginInit();

            int containerIndex = this.SelectedIndex;
            this.Items.Remove(this.SelectedItem);

            if (this.Items.Count > 0)
            {
                if (containerIndex >= this.Items.Count)
                    this.SelectedIndex = this.Items.Count - 1;
                else
                    this.SelectedIndex = containerIndex;
            }

            this.EndInit();
        }

        public void MoveItemUp()
        {
            var item = this.SelectedItem as StiDrillDownParameter;
            if (item == null)
                return;

            try
            {
                this.BeginInit();

                int containerIndex = this.Items.IndexOf(this.SelectedItem);
                if (containerIndex > 0)
                {
                    var ddParam = this.SelectedItem;

                    this.Items.Remove(ddParam);
                    this.Items.Insert(containerIndex - 1, ddParam);

                    this.SelectedItem = ddParam;
                }

                this.EndInit();
            }
            catch {}
        }

        public void MoveItemDown()
        {
            var item = this.SelectedItem as StiDrillDownParameter;
            if (item == null)
                return;

            try
            {
                this.BeginInit();

                int containerIndex = this.Items.IndexOf(this.SelectedItem);
                if (containerIndex < this.Items.Count - 1)
                {
                    var ddParam = this.SelectedItem;

                    this.Items.Remove(ddParam);
                    this.Items.Insert(containerIndex + 1, ddParam);

                    this.SelectedItem = ddParam;
                }

                this.EndInit();
            }
            catch { }
        }
        #endregion

        #region Nested Classes
        private class StiDraggableItem {
            public StiDrillDownParameter Parameter { get; set; }

            public StiDraggableItem(StiDrillDownParameter parameter) {
                Parameter = parameter;
            }
        }
        #endregion
    }
}
