#if STIDRAWING
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public sealed class StiWpfOneTreeView : TreeView
    {
        #region Field
        internal bool LockInvokeChecked = false;
        private StiWpfOneTreeViewItem selectedNode;
        #endregion

        #region Event
        public event EventHandler CheckedChanged;

        internal void InvokeCheckedChanged(StiWpfOneTreeViewItem node)
        {
            if (this.LockInvokeChecked)
                return;

            this.CheckedChanged?.Invoke(node, EventArgs.Empty);
        }
        #endregion

        #region Methods
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            StiWpfOneTreeViewItem item;
            var original = e.OriginalSource as FrameworkElement;

            do
            {
                item = original as StiWpfOneTreeViewItem;

                if (item != null)
                    break;

                original = original != null ? VisualTreeHelper.GetParent(original) as FrameworkElement : null;
            }
            while (original != null);

            if (item == null)
            {
                if (this.selectedNode != null)
                {
                    this.selectedNode.SetValue(StiWpfOneTreeViewItem.IsMouseOverStateProperty, false);
                    this.selectedNode = null;
                }
            }
            else
            {
                if (this.selectedNode != item)
                {
                    if (this.selectedNode != null)
                    {
                        this.selectedNode.SetValue(StiWpfOneTreeViewItem.IsMouseOverStateProperty, false);
                        this.selectedNode = null;
                    }

                    item.SetValue(StiWpfOneTreeViewItem.IsMouseOverStateProperty, true);
                    this.selectedNode = item;
                }
            }
        }
        #endregion

        #region Methods.Theme
        internal void UpdateTheme(Controls.StiControlColorCollection colors)
        {
            Helpers.StiWpfThemeControlsHelper.LoadTheme(this, colors, "OneTreeViewTheme");
        }
        #endregion

        #region Constructors
        public StiWpfOneTreeView(Controls.StiControlColorCollection colors)
        {
            UpdateTheme(colors);
        }
        #endregion
    }

    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class StiWpfOneTreeViewItem : TreeViewItem, IStiTreeViewItem
    {
        #region Field
        public static readonly DependencyProperty IsMouseOverStateProperty =
            DependencyProperty.Register(
                "IsMouseOverState",
                typeof(bool),
                typeof(StiWpfOneTreeViewItem),
                new PropertyMetadata());

        public static readonly DependencyProperty ShowSeparatorProperty = DependencyProperty.Register(
            "ShowSeparator",
            typeof(Visibility),
            typeof(StiWpfOneTreeViewItem),
            new PropertyMetadata(Visibility.Hidden));

        #endregion

        #region Properties.IStiTreeViewItem
        Object IStiTreeViewItem.Tag
        {
            get
            {
                return this.Tag;
            }

            set
            {
                this.Tag = value;
            }
        }

        ItemCollection IStiTreeViewItem.Items
        {
            get
            {
                return this.Items;
            }
        }
        #endregion

        #region Properties
        public virtual bool? IsChecked { get; set; }

        public int Offset { get; private set; }

        public bool IsMouseOverState
        {
            get
            {
                return (bool)this.GetValue(IsMouseOverStateProperty);
            }
        }

        public Visibility ShowSeparator
        {
            get
            {
                return (Visibility)this.GetValue(ShowSeparatorProperty);
            }
            set
            {
                this.SetValue(ShowSeparatorProperty, value);
            }
        }
        #endregion

        #region Methods
        public void UpdateFirstColumn()
        {
            if (this.columnFirst == null)
                return;

            if (this.Parent == null)
            {
                this.Offset = 19;
                this.columnFirst.MinWidth = this.Offset;
            }
            else
            {
                var parent = this.Parent as StiWpfOneTreeViewItem;
                if (parent != null)
                    this.Offset = parent.Offset + 19;
                else
                    this.Offset = 0;

                this.columnFirst.MinWidth = this.Offset;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.columnFirst = GetTemplateChild("columnFirst") as ColumnDefinition;
            this.UpdateFirstColumn();
        }
        #endregion

        #region Fields.Template
        private ColumnDefinition columnFirst;
        #endregion
    }

    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class StiWpfTreeViewBox : ToggleButton
    {
        #region Fields
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(
                "DropDownContent",
                typeof(UIElement),
                typeof(StiWpfTreeViewBox));
        private bool isMultiMode;
        private Popup popup;
        #endregion

        #region Properties
        public StiWpfMultiComboBoxZoneControl ZoneControl
        {
            get;
            private set;
        }

        public bool AllowCloseDropDownOnDoubleClick { get; set; }

        public bool AllowShowCheckedZones { get; set; }

        public bool CheckBoxes { get; set; }

        public StiWpfOneTreeView CurrentTreeView { get; private set; }

        internal Stimulsoft.Dashboard.Components.TreeViewBox.StiKeyTreeViewBoxMeter KeyMeter { get; set; }

        public Stimulsoft.Report.Components.TextFormats.StiFormatService TextFormat { get; set; }

        public UIElement DropDownContent
        {
            get
            {
                return (UIElement)this.GetValue(DropDownContentProperty);
            }
            set
            {
                this.SetValue(DropDownContentProperty, value);
            }
        }
        #endregion

        #region Methods.Theme
        internal void UpdateTheme(Controls.StiControlColorCollection colors)
        {
            Helpers.StiWpfThemeControlsHelper.LoadTheme(this, colors, "TreeViewBoxTheme");
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.popup = this.GetTemplateChild("popup") as Popup;
            if (this.popup != null)
            {
                this.popup.Width = this.ActualWidth;
            }
        }

        internal List<TreeViewItem> GetAllNodes(ItemCollection nodes = null)
        {
            if (nodes == null)
                nodes = this.CurrentTreeView.Items;

            var list = new List<TreeViewItem>();
            foreach (TreeViewItem item in nodes)
            {
                if (item.Tag != null)
                    list.Add(item);

                list.AddRange(this.GetAllNodes(item.Items));
            }

            return list;
        }

        private void Tihs_SizeChanged (object sender, SizeChangedEventArgs e)
        {
            if (this.popup != null)
                this.popup.Width = this.ActualWidth;
        }

        private void CurrentTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = this.CurrentTreeView.SelectedItem as TreeViewItem;
            if (item == null)
            {
                this.Content = null;
                return;
            }

            var header = item.Header as string;
            this.Content = header == Dashboard.Drawing.Wpf.Helpers.StiLocHelper.LocAll ? Dashboard.Drawing.Wpf.Helpers.StiLocHelper.LocAll : header;
        }

        private void CurrentTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.AllowCloseDropDownOnDoubleClick)
                this.IsChecked = false;
        }
        #endregion

        #region Constructors
        public StiWpfTreeViewBox(Controls.StiControlColorCollection colors, bool isMultiMode)
        {
            this.UpdateTheme(colors);
            this.isMultiMode = isMultiMode;

            this.CurrentTreeView = new StiWpfOneTreeView(colors);
            this.DropDownContent = this.CurrentTreeView;
            this.CurrentTreeView.MouseDoubleClick += this.CurrentTreeView_MouseDoubleClick;
            if (!this.isMultiMode)
                this.CurrentTreeView.SelectedItemChanged += this.CurrentTreeView_SelectedItemChanged;
            else
            {
                this.ZoneControl = new StiWpfMultiComboBoxZoneControl()
                {
                    Visibility = Visibility.Hidden
                };

                this.Content = this.ZoneControl;
            }

            this.SizeChanged += this.Tihs_SizeChanged;
        }
        #endregion
    }
}
#endif
