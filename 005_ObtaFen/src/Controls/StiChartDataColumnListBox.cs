using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.Designer;
using ObtaFen.Chart;
using StiDragDropColumnHelper = ObtaFen.Helpers.StiDragDropColumnHelper;

namespace ObtaFen.Controls
{
    /// <summary>
    /// List box of chart data columns (StiChartItem): a data column or variable dropped from the dictionary
    /// raises ElementsDragDrop, closing an item removes it and raises ElementsChanged.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiChartDataColumnListBox : StiDynamicColumnListBox
    {
        #region Properties
        public bool AllowImage { get; set; } = true;

        /// <summary>
        /// False: the list holds one data column.
        /// </summary>
        public bool AllowMultipleElements { get; set; } = true;

        public IStiWpfDesignerControl Designer { get; set; }

        /// <summary>
        /// Set once the list box has been focused or an item selected in it.
        /// </summary>
        public bool IsCurrentlySelected { get; private set; }

        public StiChartItem SelectedChartItem
        {
            get => SelectedIndex < 0 || SelectedIndex >= Items.Count ? null : Items[SelectedIndex] as StiChartItem;
            set => SelectedIndex = value != null ? Items.IndexOf(value) : -1;
        }
        #endregion

        #region Methods
        public void Localize()
        {
            DragDropText = Loc.Get("Dashboard", "DragDropDataFromDictionary");
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            if (SelectedChartItem != null)
                ElementsSelectedChanged?.Invoke(this, e);

            IsCurrentlySelected = true;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            IsCurrentlySelected = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            Focus();
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            var fromDictionary = Designer != null && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer);
            e.Effects = fromDictionary ? DragDropEffects.Move : DragDropEffects.None;
            IsDragOverFromDictionary = fromDictionary;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            IsDragOverFromDictionary = false;
            if (Designer != null && StiDragDropColumnHelper.IsDataColumnOrVariableOrTableElementDragged(Designer))
                ElementsDragDrop?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            DragDropTextVisibility = Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Item_ButtonCloseClick(object sender, EventArgs e)
        {
            var item = (StiChartItem)sender;

            Items.Remove(item);

            ElementsChanged?.Invoke(this, StiElementChangedArgs.CreateDeletingArgs(item.Meter?.DataColumn));
        }

        public List<StiChartItem> ToItems()
        {
            return Items.Cast<StiChartItem>().ToList();
        }

        /// <summary>
        /// Points the selected item at the column as "Source.Column".
        /// </summary>
        public void SetSelectedItem(string text, StiDataColumn dataColumn)
        {
            if (SelectedChartItem == null)
                return;

            SelectedChartItem.Text = text;
            SelectedChartItem.Meter.DataColumn = dataColumn.DataSource.Name + "." + dataColumn.Name;
        }

        public StiChartItem AddItem(StiDataColumnMeter meter)
        {
            if (meter == null)
                return null;

            var item = new StiChartItem(meter.DataColumn, meter, null);
            AddItem(item);

            return item;
        }

        public void AddItem(StiChartItem item)
        {
            item.AllowImage = AllowImage;
            item.List = this;
            item.ButtonCloseClick += Item_ButtonCloseClick;

            Items.Add(item);
        }

        public void SelectFirstItem()
        {
            SelectedChartItem = Items.Cast<StiChartItem>().FirstOrDefault();
        }
        #endregion

        #region Events
        public event StiElementChangedEventHandler ElementsChanged;

        public event EventHandler ElementsDragDrop;

        public event EventHandler ElementsSelectedChanged;
        #endregion

        public StiChartDataColumnListBox()
        {
            AllowDrop = true;
        }
    }
}
