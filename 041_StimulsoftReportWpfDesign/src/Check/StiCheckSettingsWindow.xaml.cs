/*
 * Builds a window in which the user switches individual report checks on or off. It reads the
 * checks from StiCheckEngine.Checks and places each one in a tree: a root node, then three group
 * nodes for error, warning and information status, with one checkbox leaf per check. Handlers
 * attached to the tree catch the checkbox and selection events that bubble up from every node.
 * Ticking a leaf writes Enabled straight onto its check object, so the change is in place before
 * OK is pressed. Ticking a group pushes its state down to every child leaf, and selecting a leaf
 * shows that check's long message.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign.Check
{
    [DesignTimeVisible(false)]
    public partial class StiCheckSettingsWindow : StiWindow
    {
        #region Methods
        /// <summary>
        /// Group nodes carry a string Tag and leaves carry their StiCheck, and the checkbox handler
        /// tells the two kinds apart by that Tag. The root has no Tag and no checkbox.
        /// </summary>
        private void LoadChecks()
        {
            var checks = StiCheckEngine.Checks;

            var nodeChecks = new StiTreeViewItem { IsExpanded = true, Header = GetSimpleNodeContent("Checks", StiDesignerWpfImages.Actions.Properties()) };
            tvChecks.Items.Add(nodeChecks);

            var nodeErrors = new StiTreeViewItem { IsExpanded = true, Header = GetNodeContent("Error Messages", StiControlsWpfImages.Actions.Error(StiImageSize.Normal), true), Tag = "Error Messages" };
            nodeChecks.Items.Add(nodeErrors);

            var nodeWarnings = new StiTreeViewItem { IsExpanded = true, Header = GetNodeContent("Warning Messages", StiControlsWpfImages.Actions.Warning(StiImageSize.Normal), true), Tag = "Warning Messages" };
            nodeChecks.Items.Add(nodeWarnings);

            var nodeInformations = new StiTreeViewItem { IsExpanded = true, Header = GetNodeContent("Information Messages", StiControlsWpfImages.Actions.Question(StiImageSize.Normal), true), Tag = "Information Messages" };
            nodeChecks.Items.Add(nodeInformations);

            // The license trial check is forced on and never added to the tree, so the user cannot
            // turn it off here. A check whose status is none of the three listed ones gets no
            // node.
            foreach (StiCheck check in checks)
            {
                if (check is StiLicenseTrialCheck)
                    check.Enabled = true;

                else
                {
                    // The leaf checkbox starts from the check's current Enabled value. The group
                    // checkboxes always start ticked, whatever their children hold.
                    var node = new StiTreeViewItem { Header = GetNodeContent(check.GetType().Name, StiControlsWpfImages.Actions.Check(), check.Enabled), Tag = check };

                    if (check.Status == StiCheckStatus.Error)
                        nodeErrors.Items.Add(node);

                    else if (check.Status == StiCheckStatus.Warning)
                        nodeWarnings.Items.Add(node);

                    else if (check.Status == StiCheckStatus.Information)
                        nodeInformations.Items.Add(node);
                }
            }
        }

        /// <summary>
        /// The checkbox must stay the first child, because SetNodeChecked and GetNodeChecked read
        /// Children[0]. The text is not hit-testable, so clicks on the label pass through it.
        /// </summary>
        private static StackPanel GetNodeContent(string text, StiScaleImage image, bool isChecked)
        {
            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            var checkBox = new StiCheckBox { IsChecked = isChecked };
            stackPanel.Children.Add(checkBox);
            if (image != null) stackPanel.Children.Add(image.ToImage());
            if (text != null) stackPanel.Children.Add(new TextBlock { IsHitTestVisible = false, Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center, Text = text });

            return stackPanel;
        }

        /// <summary>
        /// This header has no checkbox and the whole panel ignores hit tests, so GetNodeChecked
        /// returns false for the root.
        /// </summary>
        private static StackPanel GetSimpleNodeContent(string text, StiScaleImage image)
        {
            var stackPanel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };
            if (image != null) stackPanel.Children.Add(image.ToImage());
            if (text != null) stackPanel.Children.Add(new TextBlock { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center, Text = text });

            return stackPanel;
        }

        private static void SetNodeChecked(StiTreeViewItem node, bool isChecked)
        {
            if (node.Header is StackPanel && (node.Header as StackPanel).Children[0] is StiCheckBox)
                ((node.Header as StackPanel).Children[0] as StiCheckBox).IsChecked = isChecked;
        }

        private static bool GetNodeChecked(StiTreeViewItem node)
        {
            if (node.Header is StackPanel && (node.Header as StackPanel).Children[0] is StiCheckBox)
                return ((node.Header as StackPanel).Children[0] as StiCheckBox).IsChecked.GetValueOrDefault();

            return false;
        }

        /// <summary>
        /// This walks from a checkbox up through its StackPanel to the tree item that uses the
        /// panel as its header. It returns null for a checkbox held in any other layout.
        /// </summary>
        private static StiTreeViewItem? GetTreeViewItem(StiCheckBox? checkBox)
        {
            if (checkBox != null &&
                checkBox.Parent is StackPanel && (checkBox.Parent as StackPanel).Parent is StiTreeViewItem)
                return (checkBox.Parent as StackPanel).Parent as StiTreeViewItem;

            return null;
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("Export", "Settings");
            // WPF marks access keys with an underscore, so the ampersand marker in localized
            // button text is converted.
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void NodesSelected(object sender, RoutedEventArgs e)
        {
            // Group and root nodes hold no StiCheck, so selecting one of them clears the info
            // text.
            if (tvChecks.SelectedItem != null && ((StiTreeViewItem)tvChecks.SelectedItem).Tag is StiCheck)
                tbCheckInfo.Text = ((StiCheck)((StiTreeViewItem)tvChecks.SelectedItem).Tag).LongMessage;

            else tbCheckInfo.Text = string.Empty;
        }

        /// <summary>
        /// Both Checked and Unchecked are routed here, and OriginalSource identifies the checkbox
        /// that changed.
        /// </summary>
        private void checkBoxCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is StiCheckBox)
            {
                var treeViewItem = GetTreeViewItem(e.OriginalSource as StiCheckBox);

                if (treeViewItem != null && treeViewItem.Tag is string)
                {
                    var isChecked = GetNodeChecked(treeViewItem);

                    // Setting each child's IsChecked raises that child's own Checked or Unchecked
                    // event when its value changes. That event comes back through this handler on
                    // the StiCheck branch, so a group toggle also updates Enabled on every changed
                    // check.
                    foreach (StiTreeViewItem node in treeViewItem.Items)
                    {
                        SetNodeChecked(node, isChecked);
                    }
                }
                else if (treeViewItem != null && treeViewItem.Tag is StiCheck)
                {
                    var isChecked = GetNodeChecked(treeViewItem);
                    ((StiCheck)treeViewItem.Tag).Enabled = isChecked;
                }
            }
        }

        private void btOkClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            // The window's size and position are stored on close and restored by LoadStateWindow
            // in the constructor.
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }
        #endregion

        #region Constructors
        public StiCheckSettingsWindow()
        {
            InitializeComponent();
            // At design time the tree is left empty and no handlers are attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvChecks);
            LoadChecks();
            Localize();
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);

            // These handlers are attached only after LoadChecks has filled the tree. Because they
            // sit on tvChecks, one handler serves every node.
            tvChecks.AddHandler(TreeViewItem.SelectedEvent, new RoutedEventHandler(NodesSelected));
            tvChecks.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(checkBoxCheckedUnchecked));
            tvChecks.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(checkBoxCheckedUnchecked));
        }
        #endregion
    }
}
