/*
 * Edits the strip list of one chart in a dialog: a tree shows one node per strip, each node's Tag
 * holds that strip, and the property grid edits whichever strip is selected. The constructor
 * stores the chart and then builds the tree. Every handler then works directly on chart.Strips and
 * keeps the tree order equal to the list order. The add, remove and move handlers change both the
 * chart collection and the tree, and UpdateState then decides from the current selection which
 * buttons can be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Wpf;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign.Chart.Design
{
    /// <summary>
    /// Interaction logic for StiStripsEditorWindow.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiStripsEditorWindow : System.Windows.Window
    {
        #region Fields
        /// <summary>
        /// Chart whose Strips collection is edited in place: the field holds the caller's chart
        /// itself, so every add, remove or move changes that chart at once.
        /// </summary>
        private Stimulsoft.Report.Chart.StiChart chart;
        #endregion;

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Chart", "StripsEditorForm");
            this.btClose.Content = StiLocalization.Get("Buttons", "Close");
            this.btAddStrip.ToolTip = StiLocalization.Get("Chart", "AddStrip");
            this.btRemove.ToolTip = StiLocalization.Get("Chart", "RemoveStrip");
            this.btMoveUp.ToolTip = StiLocalization.Get("Chart", "MoveStripUp");
            this.btMoveDown.ToolTip = StiLocalization.Get("Chart", "MoveStripDown");
            this.btClose.ToolTip = StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Reads a theme resource flag; a missing resource or a non-boolean value counts as false.
        /// </summary>
        private bool IsRibbon2013Present()
        {
            object value = StiThemesHelper.GetResource("IsRibbon2013Present", this);
            return (value is bool) && ((bool)value);
        }

        /// <summary>
        /// Chooses the image folder from the theme flag: with the flag set, the add image path
        /// becomes .../Images/Office2013/Chart/SeriesNew.png, otherwise
        /// .../Images/Chart/SeriesNew.png.
        /// </summary>
        private void InitImage()
        {
            string containerDesign = IsRibbon2013Present() ? "Office2013/" : string.Empty;
            this.imageAddStrip.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}Chart/SeriesNew.png", containerDesign)));
            this.imageRemove.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Delete.png", containerDesign)));
            this.imageUp.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleUp.png", containerDesign)));
            this.imageDown.Source = new BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleDown.png", containerDesign)));
        }

        /// <summary>
        /// Rebuilds all nodes from chart.Strips in list order, with the strip Text as the header,
        /// so node index i matches strip index i; any previous selection is lost.
        /// </summary>
        private void Build()
        {
            this.tvChart.Items.Clear();

            foreach (Stimulsoft.Report.Chart.StiStrips strips in this.chart.Strips)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = strips.Text;
                item.Tag = strips;
                this.tvChart.Items.Add(item);
            }
            
            StiTreeViewHelper.ExpandAll(this.tvChart);
        }
        
        /// <summary>
        /// The buttons follow the selected node's position. With three strips and the last one
        /// selected (index 2), Move up is enabled and Move down is disabled. With a single strip
        /// both are disabled.
        /// </summary>
        private void UpdateState()
        {
            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem is TreeViewItem)
            {
                //if a strip is selected, it can be moved up and down
                TreeViewItem ti = this.tvChart.SelectedItem as TreeViewItem;
                int index = this.tvChart.Items.IndexOf(ti);
                if (index == 0)
                {
                    this.btMoveUp.IsEnabled = false;
                }
                else
                {
                    this.btMoveUp.IsEnabled = true;
                }
                if (index == this.tvChart.Items.Count - 1)
                {
                    this.btMoveDown.IsEnabled = false;
                }
                else
                {
                    this.btMoveDown.IsEnabled = true;
                }
            }
            else
            {
                //in other situations moving up\down isn't possible
                this.btMoveUp.IsEnabled = false;
                this.btMoveDown.IsEnabled = false;
            }
            // if a strip is selected, btRemove is enabled
            this.btRemove.IsEnabled = this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem is TreeViewItem;
        }

        /// <summary>
        /// Appends a new strip at the end of the chart list and gives it a gradient brush of two
        /// colors with alpha 100 out of 255 at angle 90. It then rebuilds the tree and selects the
        /// new node by its Tag so the property grid shows it.
        /// </summary>
        private void btAddStrip_Click(object sender, RoutedEventArgs e)
        {
            Stimulsoft.Report.Chart.StiStrips strips = new StiStrips();
            this.chart.Strips.Add(strips);

            Stimulsoft.Base.Drawing.StiBrush stripBrush = 
                new StiGradientBrush(
                    System.Drawing.Color.FromArgb(100, 250, 240, 150), 
                    System.Drawing.Color.FromArgb(100, 150, 120, 60),
                    90
                );
            strips.StripBrush = stripBrush;

            this.Build();
            this.UpdateState();

            StiTreeViewHelper.SelectNodeByTag(this.tvChart, strips);
        }

        /// <summary>
        /// Keeps the property grid bound to the strip behind the selected node, or to nothing when
        /// no node is selected, and refreshes button states after each selection change.
        /// </summary>
        private void tvChart_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is TreeViewItem)
            {
                this.propertyGrid.SelectedObject = ((TreeViewItem)e.NewValue).Tag;
            }
            else
            {
                this.propertyGrid.SelectedObject = null;
            }

            this.UpdateState();
        }

        /// <summary>
        /// Runs only while a node is selected, because UpdateState disables the button otherwise;
        /// the strip leaves the chart list first and the tree node afterwards.
        /// </summary>
        private void btRemove_Click(object sender, RoutedEventArgs e)
        {
            Stimulsoft.Report.Chart.StiStrips strips = ((TreeViewItem)this.tvChart.SelectedItem).Tag as Stimulsoft.Report.Chart.StiStrips;
            this.chart.Strips.Remove(strips);

            if (this.tvChart.Items.Count > 0 && this.tvChart.SelectedItem is TreeViewItem)
            {
                TreeViewItem deletedItem = this.tvChart.SelectedItem as TreeViewItem;
                int deletedIndex = this.tvChart.Items.IndexOf(deletedItem);
                TreeViewItem itemToSelect = null;
                // The next node to select is chosen before removal. Deleting index 0 of three
                // selects the old index 1, which then becomes the first node. Deleting index 2
                // selects index 1, the previous node.
                if (deletedIndex == 0)
                {
                    if (this.tvChart.Items.Count > 1)
                    {
                        itemToSelect = this.tvChart.Items[1] as TreeViewItem;
                    }
                }
                else
                {
                    deletedIndex--;
                    if (deletedIndex < this.tvChart.Items.Count)
                    {
                        itemToSelect = this.tvChart.Items[deletedIndex] as TreeViewItem;
                    }
                }

                // Removing the node clears the tree's selection, so the chosen neighbour is
                // selected afterwards to keep a strip in the grid.
                this.tvChart.Items.Remove(deletedItem);
                if (itemToSelect != null)
                {
                    itemToSelect.IsSelected = true;
                }
            }
            else
            {
                // With no node selected, the tree is rebuilt from the chart list instead.
                this.Build();
            }

            this.UpdateState();
        }

        /// <summary>
        /// Moves the selected strip one place up in both the tree and chart.Strips. The button is
        /// enabled only when the node's index is above 0, so index - 1 is the previous position.
        /// </summary>
        private void btMoveUp_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvItem = this.tvChart.SelectedItem as TreeViewItem;
            Stimulsoft.Report.Chart.StiStrips strips = tvItem.Tag as Stimulsoft.Report.Chart.StiStrips;
            int index = this.tvChart.Items.IndexOf(tvItem);

            this.tvChart.Items.Remove(tvItem);
            this.tvChart.Items.Insert(index - 1, tvItem);
            
            // The chart index is looked up again rather than taken from the tree index, although
            // Build keeps both orders equal.
            index = this.chart.Strips.IndexOf(strips);
            this.chart.Strips.Remove(strips);
            this.chart.Strips.Insert(index - 1, strips);
            
            // Taking the node out and inserting it again cleared its selection, so it is
            // reselected to keep the moved strip selected.
            tvItem.IsSelected = true;
        }

        /// <summary>
        /// Mirrors the move-up handler. The button is enabled only below the last index, so index +
        /// 1 stays within both collections after the removal.
        /// </summary>
        private void btMoveDown_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tiCondition = this.tvChart.SelectedItem as TreeViewItem;
            Stimulsoft.Report.Chart.StiStrips strips = tiCondition.Tag as Stimulsoft.Report.Chart.StiStrips;
            int condIndex = this.tvChart.Items.IndexOf(tiCondition);

            this.tvChart.Items.Remove(tiCondition);
            this.tvChart.Items.Insert(condIndex + 1, tiCondition);
            
            condIndex = this.chart.Strips.IndexOf(strips);
            this.chart.Strips.Remove(strips);
            this.chart.Strips.Insert(condIndex + 1, strips);

            tiCondition.IsSelected = true;
        }

        /// <summary>
        /// Escape closes the dialog, and the key is marked handled so it is not passed on further.
        /// </summary>
        private void window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion;

        #region Ctor
        public StiStripsEditorWindow(Stimulsoft.Report.Chart.StiChart chart)
        {
            InitializeComponent();
            // In design mode setup stops here, before the theme, images and chart are loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiThemesHelper.LoadTheme(this);

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvChart);

            InitImage();

            // The chart must be stored before Build and UpdateState run, since Build reads it and
            // UpdateState reads the tree built from it.
            this.chart = chart;

            Localize();
            Build();
            UpdateState();
        }
        #endregion;
    }
}
