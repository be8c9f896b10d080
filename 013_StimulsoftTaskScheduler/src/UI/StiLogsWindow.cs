/*
 * Shows scheduler run logs in one of two modes: a tree listing every *.schedulerlog file in a
 * scheduler item's log folder, or a single log file given by name with the list area collapsed.
 * Build runs once when the window loads. Selecting a tree entry clears the data panel, and ViewLog
 * loads that file and renders it through the recursive ViewItem. ViewLog also stores the loaded
 * log in stackPanelData.Tag, and the save and copy buttons read it from there through
 * GetLogString, which walks the same item tree into plain text. So a log must have been shown
 * before those buttons produce any text.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.TaskScheduler.Logs;
using Stimulsoft.TaskScheduler.SaveLoad;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.TaskScheduler.UI
{
    /// <summary>
    /// Interaction logic for StiLogsWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiLogsWindow : StiWindow
    {
        #region Class.StiLogElement
        /// <summary>
        /// Wraps one log file for the tree, serving as both the item header (through ToString) and
        /// its Tag, so that handlers can reach the file.
        /// </summary>
        public class StiLogElement
        {
            public StiLogElement(FileInfo fi)
            {
                File = fi;
            }

            /// <summary>
            /// The log file this entry stands for; ToString and TryDelete both work on it, and the
            /// selection handler passes its full path to ViewLog.
            /// </summary>
            public FileInfo File { get; set; }

            /// <summary>
            /// Display text cached by ToString on its first call, so the file name is parsed only
            /// once per entry.
            /// </summary>
            private string Name { get; set; }

            /// <summary>
            /// Builds the header from the file name without its extension. When the name splits on
            /// '-' into exactly two parts, underscores become '/' in the first part and ':' in the
            /// second, joined by a space, so "a_b-c_d" shows as "a/b c:d". A name with no dash or
            /// with two or more dashes is shown unchanged.
            /// </summary>
            public override string ToString()
            {
                if (Name == null)
                {
                    var name = System.IO.Path.GetFileNameWithoutExtension(File.Name);
                    if (name.Contains("-"))
                    {
                        var splitedName = name.Split('-');
                        if (splitedName.Length == 2)
                            Name = splitedName[0].Replace("_", "/") + " " + splitedName[1].Replace("_", ":");
                    }

                    if (Name == null)
                        Name = name;
                }
                return Name;
            }

            /// <summary>
            /// Deletes the file if it still exists and swallows any exception, so callers remove
            /// the tree entry whether or not the file could actually be deleted.
            /// </summary>
            public void TryDelete()
            {
                try
                {
                    if (File.Exists)
                        File.Delete();
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Exactly one of these two fields is set, depending on which constructor ran; Build checks
        /// schedulerItem first to choose the folder-list mode and otherwise uses logFileName for
        /// the single-file mode.
        /// </summary>
        private StiTaskSchedulerItem schedulerItem;
        private string logFileName;
        #endregion

        #region Constructor
        /// <summary>
        /// Opens the window in list mode, listing the log files in the folder returned by the
        /// item's GetLogFolder.
        /// </summary>
        public StiLogsWindow(StiTaskSchedulerItem schedulerItem)
        {
            // Creates the named XAML controls, which must exist before DoScaling and Localize
            // assign icons and texts to them.
            this.InitializeComponent();

            this.schedulerItem = schedulerItem;

            this.DoScaling();
            this.Localize();
        }

        /// <summary>
        /// Opens the window in single-file mode for one log file path; the tree is hidden when
        /// Build runs.
        /// </summary>
        public StiLogsWindow(string logFileName)
        {
            this.InitializeComponent();

            this.logFileName = logFileName;

            this.DoScaling();
            this.Localize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Pulls each caption and tooltip from StiLocalization by category and key, so the
        /// displayed texts follow the current localization.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "ToolTipInfo");

            this.buttonSaveToFile.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("ExceptionProvider", "SaveToFile"), -4, PlacementMode.Top);
            this.buttonCopyToClipboard.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("HelpDesigner", "CopyToClipboard"), -4, PlacementMode.Top);
            this.menuItemDeleteAll.Header = StiLocalization.Get("Cloud", "ButtonDeleteAll");

            this.labelWatermark.Text = StiLocalization.Get("Scheduler", "NoLogs");
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Assigns icon images to the delete-all menu item and to the save and copy buttons; those
        /// buttons carry only an image as content, and their text comes from the tooltips set in
        /// Localize.
        /// </summary>
        private void DoScaling()
        {
            this.menuItemDeleteAll.Icon = StiControlsWpfImages.Actions.Remove().ToImage();
            this.buttonSaveToFile.Content = StiControlsWpfImages.Actions.SaveFile().ToImage();
            this.buttonCopyToClipboard.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToImage();
        }

        /// <summary>
        /// Returns the text form of the log ViewLog last stored in stackPanelData.Tag, or an empty
        /// string if none was stored, in which case saving writes an empty file and copying places
        /// an empty string.
        /// </summary>
        private string GetLogString()
        {
            var log = this.stackPanelData.Tag as StiSchedulerLog;
            if (log != null)
            {
                var sb = new StringBuilder();
                GetLogString(log.StartItem, sb);
                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Fills the window once on load. In list mode it adds a deletable tree item per log file
        /// and then chooses between the tree with its data view and the "no logs" watermark. In
        /// single-file mode it hides the list and shows the file directly. If neither field is set,
        /// nothing happens.
        /// </summary>
        private void Build()
        {
            if (this.schedulerItem != null)
            {
                var folder = this.schedulerItem.GetLogFolder();
                if (System.IO.Directory.Exists(folder))
                {
                    try
                    {
                        var files = new DirectoryInfo(folder).GetFiles("*.schedulerlog");
                        // Selecting the first entry after the loop raises SelectedItemChanged,
                        // which loads and renders that file, so the first log is already visible
                        // when the window opens.
                        if (files != null && files.Length > 0)
                        {
                            foreach (var file in files)
                            {
                                var element = new StiLogElement(file);
                                var item = new StiTreeViewItemWithDelete { Header = element, Tag = element };
                                item.DeleteClick += Item_DeleteClick;
                                this.treeViewItems.Items.Add(item);
                            }

                            ((TreeViewItem)this.treeViewItems.Items[0]).IsSelected = true;
                        }
                    }
                    catch
                    {
                    }
                }

                // Visibility is decided from the item count after the try block, so a missing
                // folder or an exception while listing files both fall through to the watermark
                // when no entry was added.
                if (this.treeViewItems.Items.Count == 0)
                {
                    this.treeViewItems.Visibility = Visibility.Collapsed;
                    this.scrollViewerData.Visibility = Visibility.Collapsed;

                    this.labelWatermark.Visibility = Visibility.Visible;
                }
                else
                {
                    this.treeViewItems.Visibility = Visibility.Visible;
                    this.scrollViewerData.Visibility = Visibility.Visible;

                    this.labelWatermark.Visibility = Visibility.Collapsed;
                }
            }
            else if (!string.IsNullOrEmpty(this.logFileName))
            {
                // Setting both grid columns to zero width collapses the list area, since only one
                // log is shown in this mode.
                this.column1.Width = new GridLength(0, GridUnitType.Pixel);
                this.column2.Width = new GridLength(0, GridUnitType.Pixel);

                this.treeViewItems.Visibility = Visibility.Collapsed;

                this.ViewLog(this.logFileName);
            }
        }

        /// <summary>
        /// Loads the file and renders it only when it has a StartItem; a null log or a missing
        /// StartItem adds nothing and leaves Tag as it was. The log goes into Tag only after
        /// rendering succeeds, and any exception clears the panel instead.
        /// </summary>
        private void ViewLog(string fileName)
        {
            try
            {
                var log = StiSchedulerLog.Load(fileName);
                if (log != null && log.StartItem != null)
                {
                    this.ViewItem(log.StartItem);
                    this.stackPanelData.Tag = log;
                }
            }
            catch
            {
                this.stackPanelData.Children.Clear();
            }
        }

        /// <summary>
        /// Writes the same item tree as ViewItem into plain text, depth first. A Start item gives
        /// its text and long date and then its children. An Action gives "Text Path - ok" or "-
        /// failed", an optional sub-action line with the same status, then any extra fields. A
        /// group gives "Text: Description", its children and a blank line. Any other Ident writes
        /// nothing.
        /// </summary>
        private void GetLogString(StiLogItem item, StringBuilder builder)
        {
            switch (item.Ident)
            {
                case StiLogItemIdent.Start:
                    {
                        var startItem = (StiStartLogItem)item;
                        builder.AppendLine(startItem.Text + " " + startItem.StartTime.ToLongDateString());

                        foreach (var childItem in startItem.Items)
                            this.GetLogString(childItem, builder);
                    }
                    break;

                case StiLogItemIdent.Action:
                    {
                        var actionItem = (StiActionLogItem)item;
                        var isSuccess = actionItem.IsSuccess();

                        builder.Append(actionItem.Text);
                        if (!string.IsNullOrEmpty(actionItem.Path))
                            builder.Append(" " + actionItem.Path);

                        // The status comes from IsSuccess, read once above, so an action with Text
                        // "Send" and Path "x" that succeeded writes "Send x - ok".
                        if (isSuccess)
                            builder.Append(" - ok");
                        else
                            builder.Append(" - failed");
                        builder.AppendLine();

                        if (!string.IsNullOrEmpty(actionItem.SubAction))
                        {
                            builder.Append(actionItem.SubAction);

                            if (isSuccess)
                                builder.Append(" - ok");
                            else
                                builder.Append(" - failed");
                            builder.AppendLine();
                        }

                        if (!string.IsNullOrEmpty(actionItem.AdditionalInfo))
                        {
                            builder.AppendLine(actionItem.AdditionalInfo);
                        }

                        if (!string.IsNullOrEmpty(actionItem.Exception))
                        {
                            builder.AppendLine(actionItem.Exception);
                        }

                        if (!string.IsNullOrEmpty(actionItem.Message))
                        {
                            builder.AppendLine(actionItem.Message);
                        }

                        if (!string.IsNullOrEmpty(actionItem.StackTrace))
                        {
                            // A fixed heading line separates the stack trace from the message
                            // lines above it, matching the clickable "StackTrace" header on
                            // screen.
                            builder.AppendLine("StackTrace");
                            builder.AppendLine(actionItem.StackTrace);
                        }
                    }
                    break;

                case StiLogItemIdent.GroupActions:
                    {
                        var groupActionsItem = (StiGroupActionsLogItem)item;
                        builder.AppendLine(groupActionsItem.Text + ": " + groupActionsItem.Description);

                        foreach (var childItem in groupActionsItem.Items)
                            this.GetLogString(childItem, builder);

                        builder.AppendLine();
                    }
                    break;
            }
        }

        /// <summary>
        /// Renders one log item and, recursively, its children as StiSchedulerLogButton rows
        /// appended to stackPanelData in pre-order. Children therefore appear flat, directly after
        /// their parent row rather than nested inside it. Item kinds not handled by the switch add
        /// nothing.
        /// </summary>
        private void ViewItem(StiLogItem item)
        {
            switch (item.Ident)
            {
                case StiLogItemIdent.Start:
                    {
                        var startItem = (StiStartLogItem)item;
                        var labelStart = new StiLabelDefault { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow };
                        labelStart.Inlines.AddBold(startItem.Text);
                        labelStart.Inlines.AddRun(" ");
                        labelStart.Inlines.AddRun(startItem.StartTime.ToLongDateString());

                        // The start row uses a neutral light-gray separator and faint hover tint,
                        // unlike action rows, which are colored by success.
                        var button = new StiSchedulerLogButton
                        {
                            Margin = new Thickness(0, 0, 0, 1),
                            SeparatorBrush = Brushes.LightGray,
                            MouseOverBrush = new SolidColorBrush(Color.FromArgb(30, 243, 243, 243)),
                            Content = labelStart
                        };
                        this.stackPanelData.Children.Add(button);

                        foreach (var childItem in startItem.Items)
                            this.ViewItem(childItem);
                    }
                    break;

                case StiLogItemIdent.Action:
                    {
                        var actionItem = (StiActionLogItem)item;
                        var isSuccess = actionItem.IsSuccess();

                        var grid = new Grid();
                        // The hover tint and separator are green-based for a successful action and
                        // red-based for a failed one; the alpha of 30 keeps the hover tint faint.
                        var button = new StiSchedulerLogButton
                        {
                            Content = grid,
                            MouseOverBrush = new SolidColorBrush(isSuccess ? Color.FromArgb(30, 223, 255, 223) : Color.FromArgb(30, 254, 222, 222)),
                            SeparatorBrush = isSuccess ? Brushes.Green : Brushes.Red
                        };
                        // The grid grows one Auto row per piece of content actually present, so an
                        // action with only a title has a single row and no empty gaps.
                        grid.RowDefinitions.AddRow(1, GridUnitType.Auto);

                        var label = new StiLabel { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow };
                        label.Inlines.AddBold(actionItem.Text);
                        if (!string.IsNullOrEmpty(actionItem.Path))
                        {
                            label.Inlines.AddRun(" ");
                            label.Inlines.AddRun(actionItem.Path);
                        }
                        if (isSuccess)
                            label.Inlines.AddRun(" - ok", Brushes.Green);
                        else
                            label.Inlines.AddRun(" - failed", Brushes.Red);
                        // Each new child goes into the row just added; with one row defined, Count
                        // - 1 gives index 0, and each later AddRow moves the index on by one.
                        label.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                        grid.Children.Add(label);

                        if (!string.IsNullOrEmpty(actionItem.SubAction))
                        {
                            // The sub-action line reuses the action's own success flag, so it is
                            // colored like the title line.
                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelSubAction = new StiLabelDefault { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow };
                            labelSubAction.Inlines.AddRun(actionItem.SubAction);
                            if (isSuccess)
                                labelSubAction.Inlines.AddRun(" - ok", Brushes.Green);
                            else
                                labelSubAction.Inlines.AddRun(" - failed", Brushes.Red);
                            labelSubAction.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelSubAction);
                        }

                        if (!string.IsNullOrEmpty(actionItem.AdditionalInfo))
                        {
                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelAdditionInfo = new StiLabelDefault { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow, Text = actionItem.AdditionalInfo };
                            labelAdditionInfo.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelAdditionInfo);
                        }

                        if (!string.IsNullOrEmpty(actionItem.Exception))
                        {
                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelException = new StiLabelDefault { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow };
                            labelException.Inlines.AddBold(actionItem.Exception);
                            labelException.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelException);
                        }

                        if (!string.IsNullOrEmpty(actionItem.Message))
                        {
                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelMessage = new StiLabelDefault { Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow };
                            labelMessage.Inlines.AddBold(actionItem.Message);
                            labelMessage.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelMessage);
                        }

                        // A stack trace takes two rows: a blue clickable "StackTrace" header, and
                        // the trace text below it, collapsed until the header is clicked.
                        if (!string.IsNullOrEmpty(actionItem.StackTrace))
                        {
                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelMessage1 = new TextBlock
                            {
                                Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 255)),
                                Margin = new Thickness(0, 3, 0, 3),
                                TextWrapping = TextWrapping.WrapWithOverflow
                            };
                            labelMessage1.Inlines.AddBold("StackTrace");
                            labelMessage1.MouseLeftButtonDown += LabelMessage1_MouseLeftButtonDown;
                            labelMessage1.MouseEnter += LabelMessage1_MouseEnter;
                            labelMessage1.MouseLeave += LabelMessage1_MouseLeave;
                            labelMessage1.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelMessage1);

                            grid.RowDefinitions.AddRow(1, GridUnitType.Auto);
                            var labelMessage2 = new StiLabelDefault
                            {
                                Visibility = Visibility.Collapsed,
                                Margin = new Thickness(0, 3, 0, 3),
                                TextWrapping = TextWrapping.WrapWithOverflow
                            };
                            labelMessage2.Inlines.AddRun(actionItem.StackTrace);
                            labelMessage2.SetValue(Grid.RowProperty, grid.RowDefinitions.Count - 1);
                            grid.Children.Add(labelMessage2);

                            // Links the header to the trace label it toggles;
                            // LabelMessage1_MouseLeftButtonDown reads this Tag and casts it back
                            // to a TextBlock.
                            labelMessage1.Tag = labelMessage2;
                        }

                        this.stackPanelData.Children.Add(button);
                    }
                    break;

                case StiLogItemIdent.GroupActions:
                    {
                        var groupActionsItem = (StiGroupActionsLogItem)item;
                        // The label ignores mouse hits so that hover and clicks over the text
                        // reach the surrounding button.
                        var label = new StiLabelDefault { IsHitTestVisible = false, Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.WrapWithOverflow, TextAlignment = TextAlignment.Center };
                        label.Inlines.AddBold(groupActionsItem.Text + ": " + groupActionsItem.Description);

                        var button = new StiSchedulerLogButton
                        {
                            Content = label,
                            MouseOverBrush = new SolidColorBrush(Color.FromArgb(30, 243, 243, 243)),
                            SeparatorBrush = Brushes.LightGray
                        };
                        this.stackPanelData.Children.Add(button);

                        foreach (var childItem in groupActionsItem.Items)
                            this.ViewItem(childItem);
                    }
                    break;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes before calling Build, because WPF can raise Loaded again, and a second
        /// Build would add every file to the tree once more.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.Build();
        }

        /// <summary>
        /// Escape closes the window; marking the key handled keeps it from reaching other handlers.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Removes the underline added on mouse enter, so the stack trace header looks like a link
        /// only while hovered.
        /// </summary>
        private void LabelMessage1_MouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
        }

        private void LabelMessage1_MouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        /// <summary>
        /// Switches the linked stack trace label between visible and collapsed, so each click on
        /// the header expands or folds the trace.
        /// </summary>
        private void LabelMessage1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tb = (TextBlock)((TextBlock)sender).Tag;
            tb.Visibility = tb.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Clears the panel first, because ViewItem only appends, and without this a newly selected
        /// log would be added below the previous one. When nothing is selected, the panel stays
        /// empty.
        /// </summary>
        private void TreeViewItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.stackPanelData.Children.Clear();

            var item = this.treeViewItems.SelectedItem as TreeViewItem;
            if (item != null)
            {
                // Every tree entry built in Build has a StiLogElement as its Tag, which is why the
                // result is used without a null check.
                var element = item.Tag as StiLogElement;
                this.ViewLog(element.File.FullName);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Saves the text form of the current log to a file the user picks, offering "Message.txt"
        /// with a .txt filter by default. A cancelled dialog writes nothing, and any exception from
        /// the dialog or the write is swallowed.
        /// </summary>
        private void ButtonSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                var dialog = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = "Text Files (*.txt)|*.txt|All files (*.*)|*.*",
                    FilterIndex = 1,
                    FileName = "Message.txt",
                    RestoreDirectory = true
                };

                if (dialog.ShowDialog() == true)
                {
                    // StreamWriter opened on a path creates or overwrites the file and writes
                    // UTF-8; the using block disposes it even if Write throws.
                    using (var stream = new StreamWriter(dialog.FileName))
                    {
                        stream.Write(this.GetLogString());
                        stream.Flush();
                        stream.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Places the text form of the current log on the clipboard; exceptions, for instance while
        /// another process holds the clipboard open, are swallowed.
        /// </summary>
        private void ButtonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                Clipboard.SetDataObject(this.GetLogString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes one entry and its file, then moves the selection to a neighbor. The neighbor is
        /// found before removal, while the index is still valid: the next item if there is one,
        /// otherwise the previous one. With three items, deleting index 2 selects index 1; deleting
        /// the only item selects nothing.
        /// </summary>
        private void Item_DeleteClick(object sender, EventArgs e)
        {
            var item = sender as StiTreeViewItemWithDelete;
            if (item == null) return;

            var element = item.Tag as StiLogElement;
            TreeViewItem selectedItem = null;

            var index = this.treeViewItems.Items.IndexOf(item);
            if (index < this.treeViewItems.Items.Count - 1)
                selectedItem = (TreeViewItem)this.treeViewItems.Items[index + 1];
            else if (index > 0)
                selectedItem = (TreeViewItem)this.treeViewItems.Items[index - 1];

            this.treeViewItems.Items.Remove(item);
            // The file is deleted after the tree item is gone, and because TryDelete swallows
            // errors, the entry disappears even when the file remains on disk.
            element.TryDelete();

            if (selectedItem != null)
                selectedItem.IsSelected = true;
        }

        /// <summary>
        /// Tries to delete every listed file, then empties the tree. BeginInit and EndInit bracket
        /// the bulk change so the tree is not refreshed once per item.
        /// </summary>
        private void MenuItemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.treeViewItems.BeginInit();

            foreach (TreeViewItem item in this.treeViewItems.Items)
                (item.Tag as StiLogElement).TryDelete();

            this.treeViewItems.Items.Clear();
            this.treeViewItems.EndInit();
        }

        private void TreeViewItems_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Delete-all is enabled only while the tree has at least one entry, so the context
            // menu cannot offer it on an empty list.
            this.menuItemDeleteAll.IsEnabled = this.treeViewItems.Items.Count > 0;
        }
        #endregion
    }
}
