/*
 * Edits a cross-tab through a working clone and shows a live preview of it. The constructor clones
 * the given cross-tab, locks the designer's panels and fills three trees (columns, rows,
 * summaries) from the clone's fields. The user picks a data source or business object, then drags
 * its data columns into those trees or moves fields between them. Every edit ends in
 * UpdateCrossTab, which renames fields, adds missing totals, summary headers and titles, drops
 * components no longer in use, builds the cross grid and places each field's rectangle for the
 * preview. OK copies the binding, settings and components from the clone back to the original and
 * records an undo step, and closing always unlocks the panels with the state saved at
 * construction.
 */
using System;
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Components;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using ObtaFen.Panels;
using DragEventHandler = System.Windows.DragEventHandler;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report.Help;
using Button = System.Windows.Controls.Button;

namespace ObtaFen.CrossTab
{
    public sealed partial class StiCrossTabDesignerWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor; This_Closed hands it
        /// back to Unlock so the designer's panels return to how they were.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Tree that started the current drag, set in TreeView_MouseMove just before DoDragDrop.
        /// TreeView_Drop reads it to take the node out of its old tree and to decide whether the
        /// field must be turned into another field type.
        /// </summary>
        private StiTreeView sourceTreeView;
        /// <summary>
        /// Row totals collected during the latest UpdateCrossTab pass, in tree order. They are
        /// cleared and refilled on every pass so they can be renamed _RowTotal1, _RowTotal2 and so
        /// on.
        /// </summary>
        private List<StiCrossTotal> rowTotals = new List<StiCrossTotal>();
        /// <summary>
        /// Column totals collected the same way as rowTotals, renamed _ColTotal1, _ColTotal2 and so
        /// on, in column order.
        /// </summary>
        private List<StiCrossTotal> colTotals = new List<StiCrossTotal>();
        /// <summary>
        /// Summary headers kept across rebuilds. UpdateCrossTab keeps one per summary when there
        /// are two or more summaries and none otherwise. The constructor seeds the list from the
        /// clone's existing headers.
        /// </summary>
        private List<StiCrossSummaryHeader> sumHeaders = new List<StiCrossSummaryHeader>();
        /// <summary>
        /// Cross-tab passed in by the caller. It is left untouched until ButtonOK_Click copies the
        /// clone's binding, settings and components into it.
        /// </summary>
        private StiCrossTab crossTab;
        /// <summary>
        /// Cache of totals keyed by the Guid of the owning row or column, so asking again for the
        /// same Guid returns the same total object. Row and column totals share the table. A lookup
        /// that finds the other total type yields null from the cast, and the entry is replaced
        /// with a new total.
        /// </summary>
        private System.Collections.Hashtable CreatedTotals = new System.Collections.Hashtable();
        /// <summary>
        /// Left-button press position in the pressed tree's coordinates. TreeView_MouseMove
        /// compares it with the current position to decide when a drag starts.
        /// </summary>
        private Point lastMouseDown;
        /// <summary>
        /// Working copy cloned from crossTab. Every edit, rebuild, selection and preview acts on
        /// this copy and not on the original.
        /// </summary>
        private StiCrossTab selectedCrossTab;
        /// <summary>
        /// Fills and lazily expands the tree of columns of the selected data source or business
        /// object.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder = new StiCloudDataBuilderEx();
        /// <summary>
        /// Fills the business-object part of the data-source picker and expands its placeholder
        /// nodes on demand.
        /// </summary>
        private StiCloudDataBuilderEx builder = new StiCloudDataBuilderEx();
        #endregion

        #region Properties
        /// <summary>
        /// Whether the sample panel is shown. The Show More button toggles it, and the button
        /// caption follows it.
        /// </summary>
        public bool ShowMore { get; set; }

        /// <summary>
        /// Set to true only by ButtonOK_Click. Cancel, Escape or closing the window leave it false,
        /// so the caller can tell them apart.
        /// </summary>
        public bool ResDialogResult { get; set; }

        /// <summary>
        /// Data source the clone is being bound to. The constructor starts it from the original
        /// cross-tab, and a double-click in the picker replaces it.
        /// </summary>
        public StiDataSource SelectedDataSource { get; set; }

        /// <summary>
        /// Business object the clone is being bound to. A picker double-click sets it from the same
        /// node as SelectedDataSource with an 'as' cast, so that path sets at most one of the two.
        /// </summary>
        public StiBusinessObject SelectedBusinessObject { get; set; }

        /// <summary>
        /// Report reached through the clone's page, so it is usable only after the constructor has
        /// assigned selectedCrossTab.
        /// </summary>
        private StiReport Report => selectedCrossTab.Page.Report;
        
        /// <summary>
        /// The clone seen as a business-object holder. BuildSources uses it to preselect the
        /// business object the cross-tab is already bound to.
        /// </summary>
        private IStiBusinessObject BusinessObject => this.selectedCrossTab;

        /// <summary>
        /// The clone seen as a data-source holder. BuildSources compares its DataSource with each
        /// listed source to preselect the current one.
        /// </summary>
        private IStiDataSource DataSource => this.selectedCrossTab;
        #endregion

        #region Methods
        /// <summary>
        /// Applies localized captions. It is called from the constructor and again from
        /// This_Loaded, so it must stay repeatable.
        /// </summary>
        public void Localize()
        {
            Title = StiLocalization.Get("FormCrossTabDesigner", "title");

            // The '&' access-key marker in the localized text becomes '_', the access-key marker
            // WPF uses.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            // Trailing colons are stripped from these localized labels because they are shown as
            // headings over the trees.
            infoColumns.Text = StiLocalization.Get("FormCrossTabDesigner", "Columns").Replace(":", "");
            infoRows.Text = StiLocalization.Get("FormCrossTabDesigner", "Rows").Replace(":", "");
            infoSummary.Text = StiLocalization.Get("FormCrossTabDesigner", "Summary").Replace(":", "");
            labelSelectDataSource.Text = Loc.GetCleaned("Wizards", "infoDataSource");

            buttonSwap.ToolTip = StiLocalization.Get("FormCrossTabDesigner", "Swap");
            // The caption depends on the current ShowMore value, so localizing after a toggle
            // keeps the right text.
            buttonShowMore.Content = ShowMore ? Loc.Get("Buttons", "ShowLess") : Loc.Get("Buttons", "ShowMore");
        }

        /// <summary>
        /// True while neither a data source nor a business object is chosen. RefreshStates uses it
        /// to switch between the field editor and the "select a data source" prompt.
        /// </summary>
        private bool IsDataNotSelected => this.SelectedDataSource == null && this.SelectedBusinessObject == null;

        /// <summary>
        /// Shows the field trees, their labels and the swap button once data is chosen, and the
        /// prompt image and label otherwise. It also syncs the sample panel and button caption with
        /// ShowMore.
        /// </summary>
        private void RefreshStates()
        {
            infoColumns.Visibility = (!IsDataNotSelected).ToVisibility();
            infoRows.Visibility = (!IsDataNotSelected).ToVisibility();
            infoSummary.Visibility = (!IsDataNotSelected).ToVisibility();
            tvColumns.Visibility = (!IsDataNotSelected).ToVisibility();
            tvRows.Visibility = (!IsDataNotSelected).ToVisibility();
            tvSummary.Visibility = (!IsDataNotSelected).ToVisibility();
            buttonSwap.Visibility = (!IsDataNotSelected).ToVisibility();

            pictureBoxSelectDataSource.Visibility = IsDataNotSelected.ToVisibility();
            labelSelectDataSource.Visibility = IsDataNotSelected.ToVisibility();

            var showMoreVisibility = this.ShowMore.ToVisibility();
            panelSample.Visibility = showMoreVisibility;
            buttonShowMore.Content = this.ShowMore ? Loc.Get("Buttons", "ShowLess") : Loc.Get("Buttons", "ShowMore");
        }

        /// <summary>
        /// Assigns the window's images. The prompt picture is a double-size image turned grayscale,
        /// and the summary-direction images and swap icon come from the designer image set.
        /// </summary>
        private void DoScaling()
        {
            pictureBoxSelectDataSource.Source = StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Actions.MoveLeft(StiImageSize.Double));

            StiDesignerWpfImages.Actions.HorizontalPlacement().InitImage(imageSummaryDirectionHorizontal);
            StiDesignerWpfImages.Actions.VerticalPlacement().InitImage(imageSummaryDirectionVertical);
            buttonSwap.Content = StiDesignerWpfImages.Actions.SwapCells().ToImage();

            // On Windows 11 only, the data-source box gets a border scaled by the UI scale factor.
            if (StiOSVersion.IsWindows11())
                treeViewBoxDataSource.BorderThickness = new Thickness(StiScaleUI.ScaleThickness);
        }

        /// <summary>
        /// Removes a field node from the tree that owns it and rebuilds the cross-tab. A null node
        /// or a node whose parent is none of the three trees does nothing. Removed columns and
        /// summaries are dropped by the sweep at the end of UpdateCrossTab, because they are no
        /// longer in its keep set.
        /// </summary>
        private void DeleteNode(StiTreeViewItem node)
        {
            if (node == null) 
                return;

            // Nodes are matched by their direct parent, so only top-level items of the three trees
            // are handled.
            var tree = node.Parent as StiTreeView;
            if (tree == tvSummary)
            {
                tvSummary.Items.Remove(node);
                UpdateCrossTab();
            }
            else if (tree == tvColumns)
            {
                tvColumns.Items.Remove(node);
                // The right title's text is built from the column names, so it is removed here and
                // rebuilt by UpdateCrossTab with the remaining columns.
                KillRightTitle();
                UpdateCrossTab();
            }
            else if (tree == tvRows)
            {
                tvRows.Items.Remove(node);

                // Nodes in tvRows are expected to carry a StiCrossRow in Tag. The row, its title
                // and its total are removed from the clone at once, and the Contains checks skip
                // parts already gone.
                var row = node.Tag as StiCrossRow;
                var title = row.GetCrossRowTitle();
                var total = row.GetCrossRowTotal();
                if (selectedCrossTab.Components.Contains(row))
                    selectedCrossTab.Components.Remove(row);
                if (title != null && selectedCrossTab.Components.Contains(title))
                    selectedCrossTab.Components.Remove(title);
                if (total != null && selectedCrossTab.Components.Contains(total))
                    selectedCrossTab.Components.Remove(total);
                // Remaining rows are renamed before the rebuild. UpdateCrossTab finds row titles
                // by "Row:" plus the row name, so the titles must be renamed together with their
                // rows.
                OrderRows();
                UpdateCrossTab();
            }
        }

        /// <summary>
        /// Shows or hides the sample panel and sets the button caption to match ShowMore.
        /// </summary>
        private void UpdateShowMoreState()
        {
            panelSample.Visibility = ShowMore.ToVisibility();
            buttonShowMore.Content = ShowMore ? Loc.Get("Buttons", "ShowLess") : Loc.Get("Buttons", "ShowMore");
        }

        /// <summary>
        /// Puts a bitmap loaded from a relative URI into the button. The image is not hit-test
        /// visible, so clicks reach the button itself.
        /// </summary>
        private void SetBitmapImage(Button button, string path)
        {
            button.Content = new Image
            {
                IsHitTestVisible = false,
                Stretch = Stretch.None,
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path, UriKind.Relative))
            };            
        }

        /// <summary>
        /// Loads a bitmap from a relative URI into an existing Image control.
        /// </summary>
        private void SetBitmapImage(System.Windows.Controls.Image image, string path)
        {
            image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(path, UriKind.Relative));
        }

        /// <summary>
        /// Builds a field expression by wrapping in braces the path of the node selected in the
        /// data-column tree. For a path such as Orders.Amount the result is {Orders.Amount}.
        /// TreeView_Drop calls it, and a drag always starts from the selected node, so this is the
        /// dragged column.
        /// </summary>
        private string GetColumn()
        {
            return "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(tvDataSourceColumns.SelectedItem as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem, false) + "}";
        }

        /// <summary>
        /// Hands the clone's selected components to the designer's property panel as an array, so
        /// property edits act on the fields highlighted in the preview.
        /// </summary>
        private void UpdatePropertyGrid()
        {
            var selectedComponents = this.selectedCrossTab.GetSelectedComponents();
            var selObjects = new StiComponent[selectedComponents.Count];
            selectedComponents.CopyTo(selObjects, 0);

            designerControl.PropertiesPanelService.SetSelectedObjects(selObjects);
        }

        /// <summary>
        /// Returns the cached row total for this Guid, or creates and styles a new one. Styling is
        /// applied only to new totals, so a cached total keeps any changes made to it. The store
        /// afterwards is a no-op for cached totals and records new ones.
        /// </summary>
        private StiCrossRowTotal CreateRowTotal(string rowGuid)
        {
            var total = CreatedTotals[rowGuid] as StiCrossRowTotal;
            if (total == null)
            {
                total = new StiCrossRowTotal();
                selectedCrossTab.ApplyFieldStyle(total, true);
            }
            CreatedTotals[rowGuid] = total;
            return total;
        }

        /// <summary>
        /// Same as CreateRowTotal for column totals. A cached row total under the same Guid fails
        /// the cast, so a new column total is created and replaces it in the cache.
        /// </summary>
        private StiCrossColumnTotal CreateColTotal(string colGuid)
        {
            var total = CreatedTotals[colGuid] as StiCrossColumnTotal;
            if (total == null)
            {
                total = new StiCrossColumnTotal();
                selectedCrossTab.ApplyFieldStyle(total, true);
            }
            CreatedTotals[colGuid] = total;
            return total;
        }

        /// <summary>
        /// Rebuilds the clone from the three trees and lays out the preview. The `fields` table
        /// works as a keep set: each pass marks every row, column, summary, total, summary header
        /// and title it wants. It then removes every unmarked component, builds the cross grid,
        /// autosizes it and assigns each field its preview rectangle. Every edit path calls it.
        /// </summary>
        private void UpdateCrossTab()
        {
            // Text aliases cached by the designer are cleared before components are renamed below.
            if (selectedCrossTab.Report.Designer != null)
                selectedCrossTab.Report.Designer.TextAliasesHash.Clear();

            rowTotals.Clear();
            colTotals.Clear();

            var rows = new List<StiCrossRow>();
            var cols = new List<StiCrossColumn>();
            // Keep set: each key maps to itself, and any component missing from it is removed from
            // the clone before the grid is built.
            System.Collections.Hashtable fields = new System.Collections.Hashtable();
            int i = 0;

            foreach (StiTreeViewItem item in tvRows.Items)
            {
                var row = item.Tag as StiCrossRow;
                // Each rename in this method is done with Page set to null, and the page is
                // attached again afterwards.
                row.Page = null;
                // Row names follow tree order, so the first row of a cross-tab named CrossTab1
                // becomes CrossTab1_Row1.
                row.Name = selectedCrossTab.Name + "_Row" + (i + 1);
                row.Page = selectedCrossTab.Page;
                // Removing and re-adding moves the row to the end of Components, so after the loop
                // the rows sit in tree order.
                if (selectedCrossTab.Components.Contains(row))
                {
                    selectedCrossTab.Components.Remove(row);
                }
                selectedCrossTab.Components.Add(row);

                fields[row] = row;
                rows.Add(row);

                // A row with no total gets one from CreateRowTotal. It is linked through TotalGuid
                // and added to the clone. An existing total is kept and only marked.
                var total = row.Total;
                if (total == null)
                {
                    total = CreateRowTotal(row.Guid);
                    row.TotalGuid = total.Guid;
                    selectedCrossTab.Components.Add(total);
                }
                fields[total] = total;
                this.rowTotals.Add(total);

                i++;
            }

            i = 0;
            foreach (StiTreeViewItem item in tvColumns.Items)
            {
                // Columns are processed the same way as rows: renamed _Column1, _Column2 in tree
                // order, moved to the end, and given a total if they have none.
                var col = item.Tag as StiCrossColumn;
                col.Page = null;
                col.Name = selectedCrossTab.Name + "_Column" + (i + 1);
                col.Page = selectedCrossTab.Page;
                if (selectedCrossTab.Components.Contains(col))
                {
                    selectedCrossTab.Components.Remove(col);
                }
                selectedCrossTab.Components.Add(col);

                fields[col] = col;
                cols.Add(col);

                var total = col.Total;
                if (total == null)
                {
                    total = CreateColTotal(col.Guid);
                    col.TotalGuid = total.Guid;
                    selectedCrossTab.Components.Add(total);
                }
                fields[total] = total;
                this.colTotals.Add(total);

                i++;
            }
            int sumInd = 1;

            // Summaries are renamed _Sum1, _Sum2 in tree order and moved to the end of Components.
            // Summaries get no totals.
            foreach (StiTreeViewItem item in tvSummary.Items)
            {
                var sum = item.Tag as StiCrossSummary;
                sum.Page = null;
                sum.Name = selectedCrossTab.Name + "_Sum" + sumInd;
                sum.Page = selectedCrossTab.Page;

                fields[sum] = sum;

                if (selectedCrossTab.Components.Contains(sum))
                {
                    selectedCrossTab.Components.Remove(sum);
                }
                selectedCrossTab.Components.Add(sum);

                sumInd++;
            }

            sumInd = 1;
            // Summary headers exist only with two or more summaries, so with zero or one every
            // header is removed.
            if (tvSummary.Items.Count < 2)
            {
                foreach (var sumHeader in sumHeaders)
                {
                    if (selectedCrossTab.Components.Contains(sumHeader))
                        selectedCrossTab.Components.Remove(sumHeader);
                }
                sumHeaders.Clear();
            }
            else if (sumHeaders.Count > tvSummary.Items.Count)
            {
                while (sumHeaders.Count > tvSummary.Items.Count)
                {
                    var sumHeader = sumHeaders[sumHeaders.Count - 1];
                    if (selectedCrossTab.Components.Contains(sumHeader))
                        selectedCrossTab.Components.Remove(sumHeader);
                    sumHeaders.RemoveAt(sumHeaders.Count - 1);
                }
            }
            else if (sumHeaders.Count < tvSummary.Items.Count)
            {
                while (sumHeaders.Count < tvSummary.Items.Count)
                {
                    var sumHeader = new StiCrossSummaryHeader();
                    sumHeader.Text.Value = (sumHeaders.Count + 1).ToString();
                    sumHeader.Page = null;
                    sumHeader.Name = selectedCrossTab.Name + "_SumHeader" + (sumHeaders.Count + 1);
                    sumHeader.Page = selectedCrossTab.Page;

                    selectedCrossTab.ApplyFieldStyle(sumHeader, true);
                    selectedCrossTab.Components.Add(sumHeader);
                    sumHeaders.Add(sumHeader);
                }
            }

            // Every header still in the list is marked, including ones kept unchanged from earlier
            // passes.
            foreach (var add in sumHeaders)
            {
                fields[add] = add;
            }

            // Totals are renumbered in the order of their rows, so the total of the second row
            // becomes _RowTotal2.
            i = 1;
            foreach (var subTotal in rowTotals)
            {
                subTotal.Page = null;
                subTotal.Name = selectedCrossTab.Name + "_RowTotal" + i++;
                subTotal.Page = selectedCrossTab.Page;
            }

            i = 1;
            foreach (var subTotal in colTotals)
            {
                subTotal.Page = null;
                subTotal.Name = selectedCrossTab.Name + "_ColTotal" + i++;
                subTotal.Page = selectedCrossTab.Page;
            }

            // Left and right titles are drawn only when there is at least one column and at least
            // one row.
            var drawTitles = tvColumns.Items.Count > 0 && tvRows.Items.Count > 0;

            var colTitles = new List<StiCrossTitle>();
            var rowTitles = new List<StiCrossTitle>();
            StiCrossTitle leftTitle = null;
            StiCrossTitle rightTitle = null;
            StiCrossTitle sumTitle = null;

            // Existing titles are sorted by the prefix of TypeOfComponent. "Col:" and "Row:"
            // followed by a header name tie a title to that header. The two lists hold the titles
            // not yet matched.
            foreach (var comp in selectedCrossTab.Components)
            {
                if (comp is StiCrossTitle)
                {
                    var title = comp as StiCrossTitle;
                    if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                        colTitles.Add(title);
                    if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                        rowTitles.Add(title);

                    if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                        leftTitle = title;
                    if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                        rightTitle = title;
                    if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        sumTitle = title;
                }
            }

            // Column titles are kept or created only when there are no rows. With rows present,
            // column titles stay unmarked and the sweep removes them.
            if (tvRows.Items.Count == 0)
            {
                foreach (var col in cols)
                {
                    var type = "Col:" + col.Name;
                    var mark = false;
                    // Break follows Remove at once, so the list is not enumerated again after it
                    // changes.
                    foreach (var title in colTitles)
                    {
                        if (title.TypeOfComponent == type)
                        {
                            colTitles.Remove(title);
                            mark = true;
                            fields[title] = title;
                            break;
                        }
                    }
                    if (!mark)
                    {
                        // A new title takes its text from the column's tree header, or stays empty
                        // if no node carries that column.
                        var titleText = string.Empty;
                        foreach (StiTreeViewItem item in tvColumns.Items)
                        {
                            if (item.Tag == col)
                                titleText = item.Header as string;
                        }
                        var colTitle = new StiCrossTitle
                        {
                            Name = col.Name + "_Title",
                            Text = { Value = titleText },
                            TypeOfComponent = "Col:" + col.Name
                        };
                        selectedCrossTab.ApplyFieldStyle(colTitle, true);
                        selectedCrossTab.Components.Add(colTitle);
                        fields[colTitle] = colTitle;
                    }
                }
            }

            // Every row gets a title: an existing one matched by "Row:" plus the row name, or a
            // new one with the row's tree header as text.
            foreach (var row in rows)
            {
                var type = "Row:" + row.Name;
                var mark = false;
                foreach (var title in rowTitles)
                {
                    if (title.TypeOfComponent == type)
                    {
                        rowTitles.Remove(title);
                        mark = true;
                        fields[title] = title;
                        break;
                    }
                }
                if (!mark)
                {
                    var titleText = string.Empty;
                    foreach (StiTreeViewItem item in tvRows.Items)
                    {
                        if (item.Tag == row)
                            titleText = item.Header as string;
                    }
                    var rowTitle = new StiCrossTitle
                    {
                        Name = row.Name + "_Title",
                        Text = { Value = titleText },
                        TypeOfComponent = "Row:" + row.Name
                    };
                    selectedCrossTab.ApplyFieldStyle(rowTitle, true);
                    selectedCrossTab.Components.Add(rowTitle);
                    fields[rowTitle] = rowTitle;
                }
            }

            // A new left title is created only when titles are drawn. Its text is the name of the
            // chosen data source, else of the business object, else empty.
            if (leftTitle == null)
            {
                if (drawTitles)
                {
                    leftTitle = new StiCrossTitle
                    {
                        Name = selectedCrossTab.Name + "_LeftTitle",
                    };

                    if (SelectedDataSource != null)
                        leftTitle.Text.Value = SelectedDataSource.Name;
                    else if (SelectedBusinessObject != null)
                        leftTitle.Text.Value = SelectedBusinessObject.Name;
                    else
                        leftTitle.Text.Value = string.Empty;

                    leftTitle.Text.Value = this.SelectedDataSource != null 
                        ? this.SelectedDataSource.Name 
                        : leftTitle.Text.Value;

                    leftTitle.TypeOfComponent = "LeftTitle";
                    selectedCrossTab.ApplyFieldStyle(leftTitle, true);
                    selectedCrossTab.Components.Add(leftTitle);
                    fields[leftTitle] = leftTitle;
                }
            }
            else
            {
                // An existing left title is kept only while titles are drawn, otherwise the sweep
                // removes it.
                if (drawTitles)
                    fields[leftTitle] = leftTitle;
            }

            if (rightTitle == null)
            {
                if (drawTitles)
                {
                    // The right title joins the column headers with ", ", so columns Year and
                    // Month give "Year, Month". It is built only when missing, which is why column
                    // changes call KillRightTitle first.
                    var rightTitleText = string.Empty;
                    bool first = true;
                    foreach (StiTreeViewItem item in tvColumns.Items)
                    {
                        if (!first)
                            rightTitleText += ", ";

                        rightTitleText += item.Header as string;
                        first = false;
                    }
                    rightTitle = new StiCrossTitle
                    {
                        Name = selectedCrossTab.Name + "_RightTitle",
                        Text = { Value = rightTitleText },
                        TypeOfComponent = "RightTitle"
                    };
                    selectedCrossTab.ApplyFieldStyle(rightTitle, true);
                    selectedCrossTab.Components.Add(rightTitle);
                    fields[rightTitle] = rightTitle;
                }
            }
            else
            {
                if (drawTitles)
                    fields[rightTitle] = rightTitle;
            }

            // The summary title appears only when one axis has no fields and at least one summary
            // exists.
            var drawSumTile = (tvColumns.Items.Count == 0 || tvRows.Items.Count == 0) && tvSummary.Items.Count > 0;
            if (sumTitle == null)
            {
                if (drawSumTile)
                {
                    // The summary title text joins the summary headers with ", " in tree order.
                    var sumTitleText = string.Empty;
                    bool first = true;
                    foreach (StiTreeViewItem item in tvSummary.Items)
                    {
                        if (!first)
                            sumTitleText += ", ";

                        sumTitleText += item.Header as string;
                        first = false;
                    }
                    sumTitle = new StiCrossTitle
                    {
                        Name = selectedCrossTab.Name + "_SummaryTitle",
                        Text = { Value = sumTitleText },
                        TypeOfComponent = "SummaryTitle"
                    };
                    selectedCrossTab.ApplyFieldStyle(sumTitle, true);
                    selectedCrossTab.Components.Add(sumTitle);
                    fields[sumTitle] = sumTitle;
                }
            }
            else
            {
                if (drawSumTile)
                    fields[sumTitle] = sumTitle;
            }

            // Unmarked components are removed. The index advances only past kept components
            // because RemoveAt shifts the rest down.
            int index = 0;
            while (index < this.selectedCrossTab.Components.Count)
            {
                var comp = this.selectedCrossTab.Components[index];
                if (fields[comp] == null)
                    this.selectedCrossTab.Components.RemoveAt(index);
                else
                    index++;
            }

            RectangleM paintRect = RectangleM.Empty;

            // BuildCross lays out the grid. Cross.Fields maps a field to its cell as a Point, and
            // fields without a Point value are skipped here and in the placement loop.
            StiCrossTabHelper.BuildCross(this.selectedCrossTab, true);
            foreach (StiCrossField field in selectedCrossTab.Components)
            {
                if (this.selectedCrossTab.CrossTabInfo.Cross.Fields[field] is System.Drawing.Point)
                {
                    System.Drawing.Point pos = (System.Drawing.Point)this.selectedCrossTab.CrossTabInfo.Cross.Fields[field];
                    // Each cell gets its field's text before autosizing, so cell sizes follow the
                    // text.
                    this.selectedCrossTab.CrossTabInfo.Cross.SetTextOfCell(pos.X, pos.Y, field.CellText);
                }
            }

            // Autosizing is bounded by the page size.
            this.selectedCrossTab.CrossTabInfo.Cross.MaxWidth = (decimal)this.selectedCrossTab.Page.Width;
            this.selectedCrossTab.CrossTabInfo.Cross.MaxHeight = (decimal)this.selectedCrossTab.Page.Height;
            this.selectedCrossTab.CrossTabInfo.Cross.DoAutoSize();

            // Totals of headers whose total is hidden are gathered here and later placed with zero
            // size.
            System.Collections.Hashtable emptyTotals = new System.Collections.Hashtable();
            foreach (StiCrossField field in selectedCrossTab.Components)
            {
                var header = field as StiCrossHeader;
                if (header != null && !header.IsTotalVisible && header.Total != null)
                    emptyTotals[header.Total] = header.Total;
            }

            // Offset of two hundredths of an inch in report units, used below to push each area of
            // the preview away from the others.
            decimal leftOffset = this.selectedCrossTab.Report.Unit.ConvertFromHInches(2m);
            decimal topOffset = this.selectedCrossTab.Report.Unit.ConvertFromHInches(2m);

            foreach (StiCrossField field in selectedCrossTab.Components)
            {
                if (this.selectedCrossTab.CrossTabInfo.Cross.Fields[field] is System.Drawing.Point)
                {
                    System.Drawing.Point pos = (System.Drawing.Point)this.selectedCrossTab.CrossTabInfo.Cross.Fields[field];

                    // The cell rectangle is converted to hundredths of an inch to grow paintRect,
                    // then back to report units for placement.
                    RectangleM rect = selectedCrossTab.Report.Unit.ConvertToHInches(StiCrossTabHelper.GetCellRect(selectedCrossTab, pos.X, pos.Y));
                    paintRect.Width = Math.Max(paintRect.Width, rect.Right);
                    paintRect.Height = Math.Max(paintRect.Height, rect.Bottom);

                    rect = selectedCrossTab.Report.Unit.ConvertFromHInches(rect);

                    if (emptyTotals[field] != null)
                    {
                        rect.Width = 0;
                        rect.Height = 0;
                    }

                    decimal leftOrigin = 0;
                    decimal topOrigin = 0;

                    // Each field type gets its own origin shift, with d as the offset. The left
                    // title stays at (0,0), the right title moves to (d,0), row and column titles
                    // to (0,d), rows and row totals to (0,2d), columns and column totals to (d,d),
                    // and summaries to (d,2d).
                    if (field is StiCrossTitle)
                    {
                        var title = field as StiCrossTitle;
                        if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                        {
                            leftOrigin = 0;
                            topOrigin = 0;
                        }
                        if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                        {
                            leftOrigin = leftOffset;
                            topOrigin = 0;
                        }
                        if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        {
                            // With no rows the summary title goes to (0,2d). With no columns the
                            // second check gives (d,d), and it also wins when both axes are empty.
                            if (tvRows.Items.Count == 0)
                            {
                                leftOrigin = 0;
                                topOrigin = topOffset * 2;
                            }
                            if (tvColumns.Items.Count == 0)
                            {
                                leftOrigin = leftOffset;
                                topOrigin = topOffset;
                            }
                        }
                        if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                        {
                            leftOrigin = 0;
                            topOrigin = topOffset;
                        }
                        if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                        {
                            leftOrigin = 0;
                            topOrigin = topOffset;
                        }
                    }
                    if (field is StiCrossRow)
                    {
                        leftOrigin = 0;
                        topOrigin = topOffset * 2;
                    }
                    if (field is StiCrossRowTotal)
                    {
                        leftOrigin = 0;
                        topOrigin = topOffset * 2;
                    }
                    if (field is StiCrossColumn)
                    {
                        leftOrigin = leftOffset;
                        topOrigin = topOffset;
                    }
                    if (field is StiCrossColumnTotal)
                    {
                        leftOrigin = leftOffset;
                        topOrigin = topOffset;
                    }
                    if (field is StiCrossSummary)
                    {
                        leftOrigin = leftOffset;
                        topOrigin = topOffset * 2;
                    }
                    // A summary header sits with the columns for LeftToRight summary direction and
                    // with the rows otherwise.
                    if (field is StiCrossSummaryHeader)
                    {
                        if (selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                        {
                            leftOrigin = leftOffset;
                            topOrigin = topOffset;
                        }
                        else
                        {
                            leftOrigin = 0;
                            topOrigin = topOffset * 2;
                        }
                    }

                    // For example, a row whose cell rectangle starts at (0,10) ends at Y = 10 +
                    // 2d.
                    rect.X += leftOrigin;
                    rect.Y += topOrigin;


                    field.ClientRectangle = rect.ToRectangleD();
                }
            }

            // The summary-direction button shows only with two or more summaries, and only the
            // image for the current direction is visible.
            buttonSummaryDirection.Visibility = tvSummary.Items.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            imageSummaryDirectionHorizontal.Visibility = selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight ? Visibility.Visible : Visibility.Collapsed;
            imageSummaryDirectionVertical.Visibility = selectedCrossTab.SummaryDirection == StiSummaryDirection.UpToDown ? Visibility.Visible : Visibility.Collapsed;

            InvalidateCrossTab();
        }
        
        /// <summary>
        /// Removes the first right title found in the clone. The return right after Remove stops
        /// the enumeration before it would continue over the changed collection.
        /// </summary>
        private void KillRightTitle()
        {
            foreach (StiComponent comp in selectedCrossTab.Components)
            {
                var title = comp as StiCrossTitle;
                if (title != null && title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                {
                    selectedCrossTab.Components.Remove(comp);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears and refills the data-column tree between BeginInit and EndInit and expands the
        /// first top-level node. If both a data source and a business object are set, the business
        /// object's nodes are added after the data source's.
        /// </summary>
        private void BuildColumnsOfDataSourceOrBusinessObject()
        {
            tvDataSourceColumns.BeginInit();
            tvDataSourceColumns.Items.Clear();

            if (SelectedDataSource != null)
            {
                dataBuilder.BuildDataSource(SelectedDataSource, tvDataSourceColumns.Items, true);

                if (tvDataSourceColumns.Items.Count > 0)
                    (tvDataSourceColumns.Items[0] as StiTreeViewItem).IsExpanded = true;
            }

            if (SelectedBusinessObject != null)
            {
                dataBuilder.BuildBusinessObject(SelectedBusinessObject, tvDataSourceColumns.Items,
                    SelectedBusinessObject.Dictionary, true, true);

                if (tvDataSourceColumns.Items.Count > 0)
                    (tvDataSourceColumns.Items[0] as StiTreeViewItem).IsExpanded = true;
            }
            tvDataSourceColumns.EndInit();
        }

        /// <summary>
        /// Creates a row from a summary. The summary's value expression becomes both Value and
        /// DisplayValue of the row.
        /// </summary>
        private StiCrossHeader CopySummaryToRow(StiCrossSummary field)
        {
            var header = new StiCrossRow();
            CopyFieldToField(header, field);
            header.DisplayValue.Value = header.Value.Value = field.Value.Value;
            return header;
        }

        /// <summary>
        /// Same as CopySummaryToRow but produces a column.
        /// </summary>
        private StiCrossHeader CopySummaryToColumn(StiCrossSummary field)
        {
            var header = new StiCrossColumn();
            CopyFieldToField(header, field);
            header.DisplayValue.Value = header.Value.Value = field.Value.Value;
            return header;
        }

        /// <summary>
        /// Creates a summary from a header, taking only the header's Value. DisplayValue and the
        /// header-only settings are not carried over.
        /// </summary>
        private StiCrossSummary CopyHeaderToSummary(StiCrossHeader header)
        {
            var summary = new StiCrossSummary();
            CopyFieldToField(summary, header);
            summary.Value.Value = header.Value.Value;
            return summary;
        }

        /// <summary>
        /// Creates a column with the row's style, name, Guid, header settings, Value and
        /// DisplayValue. The total is converted separately by ConvertRowTotal.
        /// </summary>
        private StiCrossColumn CopyRowToColumn(StiCrossRow row)
        {
            var column = new StiCrossColumn();
            CopyFieldToField(column, row);
            column.Value.Value = row.Value.Value;
            column.DisplayValue.Value = row.DisplayValue.Value;
            return column;
        }

        /// <summary>
        /// Mirror of CopyRowToColumn. The total is converted separately by ConvertColumnTotal.
        /// </summary>
        private StiCrossRow CopyColumnToRow(StiCrossColumn column)
        {
            var row = new StiCrossRow();
            CopyFieldToField(row, column);
            row.Value.Value = column.Value.Value;
            row.DisplayValue.Value = column.DisplayValue.Value;
            return row;
        }

        /// <summary>
        /// Column total copied from a row total, keeping style, Guid and text.
        /// </summary>
        private StiCrossColumnTotal CopyRowTotalToColumnTotal(StiCrossRowTotal row)
        {
            var total = new StiCrossColumnTotal();
            CopyFieldToField(total, row);
            total.Text.Value = row.Text.Value;
            return total;
        }

        private StiCrossRowTotal CopyColumnTotalToRowTotal(StiCrossColumnTotal column)
        {
            var total = new StiCrossRowTotal();
            CopyFieldToField(total, column);
            total.Text.Value = column.Text.Value;
            return total;
        }

        /// <summary>
        /// Copies identity and appearance from one field to another. Name, Alias and Guid are
        /// copied, so the new field keeps the old identity and its CreatedTotals key. Border,
        /// brushes, font, format and text options are cloned, so the two fields do not share these
        /// objects. Sort, total and paging settings are copied only when both fields are headers.
        /// </summary>
        private void CopyFieldToField(StiCrossField dest, StiCrossField source)
        {
            dest.Name = source.Name;
            dest.Alias = source.Alias;
            dest.Guid = source.Guid;
            dest.Border = (StiBorder)source.Border.Clone();
            dest.Brush = (StiBrush)source.Brush.Clone();
            dest.Font = (System.Drawing.Font)source.Font.Clone();
            dest.TextFormat = (StiFormatService)source.TextFormat.Clone();
            dest.TextBrush = (StiBrush)source.TextBrush.Clone();
            dest.TextOptions = (StiTextOptions)source.TextOptions.Clone();
            if (source is StiCrossHeader && dest is StiCrossHeader)
            {
                ((StiCrossHeader)dest).ShowTotal = ((StiCrossHeader)source).ShowTotal;
                ((StiCrossHeader)dest).SortDirection = ((StiCrossHeader)source).SortDirection;
                ((StiCrossHeader)dest).SortType = ((StiCrossHeader)source).SortType;
                ((StiCrossHeader)dest).PrintOnAllPages = ((StiCrossHeader)source).PrintOnAllPages;
            }
            dest.HorAlignment = source.HorAlignment;
            dest.VertAlignment = source.VertAlignment;
        }

        /// <summary>
        /// When the column has a total, that total is removed from the clone and replaced by a row
        /// total copied from it. The new row is linked to it. CopyFieldToField keeps the old
        /// total's Guid, so the link value stays the same.
        /// </summary>
        private void ConvertColumnTotal(StiCrossColumn sourceColumn, StiCrossRow destRow)
        {
            if (sourceColumn.TotalGuid != null)
            {
                var total = sourceColumn.Total as StiCrossColumnTotal;

                selectedCrossTab.Components.Remove(total);

                var newTotal = CopyColumnTotalToRowTotal(total);

                selectedCrossTab.Components.Add(newTotal);

                destRow.TotalGuid = newTotal.Guid;
            }
        }

        /// <summary>
        /// Mirror of ConvertColumnTotal for a row turning into a column.
        /// </summary>
        private void ConvertRowTotal(StiCrossRow sourceRow, StiCrossColumn destColumn)
        {
            if (sourceRow.TotalGuid != null)
            {
                var total = sourceRow.Total as StiCrossRowTotal;

                selectedCrossTab.Components.Remove(total);

                var newTotal = CopyRowTotalToColumnTotal(total);

                selectedCrossTab.Components.Add(newTotal);

                destColumn.TotalGuid = newTotal.Guid;
            }
        }

        /// <summary>
        /// Sizes the preview image to the furthest right and bottom edges of all components' paint
        /// rectangles plus 10, then forces a new layout and redraw.
        /// </summary>
        private void InvalidateCrossTab()
        {
            double width = 0;
            double height = 0;
            foreach (StiComponent field in selectedCrossTab.Components)
            {
                var rect = field.GetPaintRectangle(true, false);
                width = Math.Max(rect.Right, width);
                height = Math.Max(rect.Bottom, height);
            }

            imageCrossGrid.Width = width + 10;
            imageCrossGrid.Height = height + 10;
            imageCrossGrid.InvalidateArrange();
            imageCrossGrid.InvalidateVisual();
        }

        /// <summary>
        /// Renames rows in tree order and keeps their titles and totals in step. For example, after
        /// the first of three rows is deleted, the old second row becomes _Row1, its title becomes
        /// _Row1_Title with type "Row:&lt;CrossTabName&gt;_Row1", and its total becomes _RowTotal1.
        /// </summary>
        private void OrderRows()
        {
            var i = 1;
            foreach (StiTreeViewItem item in tvRows.Items)
            {
                var row = item.Tag as StiCrossRow;

                var rowTitle = row.GetCrossRowTitle();
                var rowTotal = row.GetCrossRowTotal();
                row.Name = $"{selectedCrossTab.Name}_Row{i}";

                if (rowTitle != null)
                {
                    rowTitle.Name = $"{row.Name}_Title";
                    rowTitle.TypeOfComponent = $"Row:{row.Name}";
                }

                if (rowTotal != null)
                {
                    rowTotal.Name = $"{selectedCrossTab.Name}_RowTotal{i}";
                }
                
                i++;
            }
        }

        /// <summary>
        /// Fills the data-source picker. A "not assigned" node is added and selected first, then
        /// data sources grouped by category, then business objects. The node matching the clone's
        /// current binding is selected and its name shown in the box header. Business objects are
        /// searched for a match only while the "not assigned" node is still selected, that is, when
        /// no data source matched.
        /// </summary>
        private void BuildSources()
        {
            tvDataSources.Items.Clear();
            var stiNone = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NotAssigned, StiControlsWpfImages.Dictionary.Close().ToImage())
            };
            tvDataSources.Items.Add(stiNone);
            stiNone.IsSelected = true;

            // Expanded handler used to fill business-object placeholder nodes on demand.
            tvDataSources.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(OnDataSourcesExpanded));

            if (this.Report.Dictionary.DataSources.Count > 0)
            {
                var stiDataSource = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"),
                        StiControlsWpfImages.Dictionary.DataSources().ToImage()),
                    IsExpanded = true
                };

                tvDataSources.Items.Add(stiDataSource);

                foreach (StiDataSource dataSource in this.Report.Dictionary.DataSources)
                {
                    var node = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(dataSource.ToString(),
                            StiControlsWpfImages.Dictionary.DataSource(StiImageSize.Normal).ToImage()),
                        Tag = dataSource
                    };
                    // Category nodes are found by their text, and the first data source of a
                    // category creates its node.
                    var category = dataSource.GetCategoryName();
                    StiTreeViewItem item = null;
                    foreach (StiTreeViewItem catItem in stiDataSource.Items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(catItem) == category)
                        {
                            item = catItem;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(category,
                                StiControlsWpfImages.Dictionary.Database(StiImageSize.Normal).ToImage()),
                            IsExpanded = true
                        };
                        stiDataSource.Items.Add(item);
                    }
                    item.Items.Add(node);

                    // The source the clone is already bound to is selected, scrolled into view and
                    // shown in the box header.
                    if (dataSource == this.DataSource.DataSource)
                    {
                        node.IsSelected = true;
                        node.BringIntoView();
                        treeViewBoxDataSource.Header = dataSource.ToString();
                    }
                }
            }

            if (Report.Dictionary.BusinessObjects.Count > 0)
            {
                var stiDataSource = new StiTreeViewItem
                {
                    IsExpanded = true,
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"),
                        StiControlsWpfImages.Dictionary.BusinessObject().ToImage())
                };
                tvDataSources.Items.Add(stiDataSource);
                // ShowColumns is turned off so the picker lists the business objects without their
                // columns.
                builder.ShowColumns = false;
                builder.BuildBusinessObjects(Report.Dictionary.BusinessObjects, stiDataSource.Items, this.Report.Dictionary,
                    false, false);
                StiTreeViewHelper.ExpandAll(tvDataSources);

                if (stiNone.IsSelected)
                {
                    StiTreeViewHelper.SelectBusinessObjectNode(BusinessObject, stiDataSource.Items);
                    var node = tvDataSources.SelectedItem as StiTreeViewItem;
                    if (node != null && node.Tag is StiBusinessObject)
                    {
                        treeViewBoxDataSource.Header = ((StiBusinessObject)node.Tag).ToString();
                    }
                }
            }

            // Without a matching source the header shows the "not assigned" text.
            if (treeViewBoxDataSource.Header == null)
                treeViewBoxDataSource.Header = StiCloudDataBuilderEx.NotAssigned;

            tvDataSources.PreviewMouseDoubleClick += tvDataSourcesPreviewMouseDoubleClick;

            RefreshStates();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs once, because it unsubscribes itself. It builds the picker and the column tree and
        /// then clears the property grid.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.This_Loaded;

            Localize();
            BuildSources();
            BuildColumnsOfDataSourceOrBusinessObject();

            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
        }

        /// <summary>
        /// Runs for OK, Cancel and Escape alike. It makes the panel grid the main property grid
        /// again and unlocks the designer with the state saved in the constructor.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            designerControl.Unlock(windowState);
        }

        /// <summary>
        /// Escape closes the window without applying anything, leaving ResDialogResult false.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Toggles the sample panel and refreshes the preview size.
        /// </summary>
        private void ButtonShowMore_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ShowMore = !ShowMore;
            UpdateShowMoreState();
            InvalidateCrossTab();
        }

        /// <summary>
        /// The sender is the node whose delete button was pressed.
        /// </summary>
        private void Node_DeleteClick(object sender, EventArgs e)
        {
            DeleteNode(sender as StiTreeViewItemWithDelete);
        }

        /// <summary>
        /// Delete key removes the selected row node.
        /// </summary>
        private void TreeViewRows_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteNode(tvRows.SelectedItem as StiTreeViewItemWithDelete);
            }
        }

        /// <summary>
        /// Delete key removes the selected column node.
        /// </summary>
        private void TreeViewColumns_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteNode(tvColumns.SelectedItem as StiTreeViewItemWithDelete);
            }
        }

        /// <summary>
        /// Delete key removes the selected summary node.
        /// </summary>
        private void TreeViewSummary_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                DeleteNode(tvSummary.SelectedItem as StiTreeViewItemWithDelete);
            }
        }

        /// <summary>
        /// Keeps one selection across the three field trees. The other trees are deselected, and
        /// their own handlers then see a null selection and return early. The clone's selection is
        /// reset to this field, which is shown in the property grid and highlighted in the preview.
        /// </summary>
        private void TvColumns_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (tvColumns.SelectedItem == null)
            {
                return;
            }

            if (tvRows.SelectedItem != null)
            {
                var sti = tvRows.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }
            if (tvSummary.SelectedItem != null)
            {
                var sti = tvSummary.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }

            selectedCrossTab.ResetSelection();
            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = (tvColumns.SelectedItem as StiTreeViewItem).Tag;
            var comp = (tvColumns.SelectedItem as StiTreeViewItem).Tag as StiComponent;
            comp.IsSelected = true;
            InvalidateCrossTab();
        }

        /// <summary>
        /// Same as TvColumns_SelectedItemChanged for the rows tree.
        /// </summary>
        private void TvRows_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            e.Handled = true;
            if (tvRows.SelectedItem == null)
            {
                return;
            }

            if (tvColumns.SelectedItem != null)
            {
                var sti = tvColumns.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }
            if (tvSummary.SelectedItem != null)
            {
                var sti = tvSummary.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }

            selectedCrossTab.ResetSelection();
            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = (tvRows.SelectedItem as StiTreeViewItem).Tag;
            var comp = (tvRows.SelectedItem as StiTreeViewItem).Tag as StiComponent;
            comp.IsSelected = true;
            InvalidateCrossTab();
        }

        /// <summary>
        /// Same as TvColumns_SelectedItemChanged for the summary tree.
        /// </summary>
        private void TvSummary_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (tvSummary.SelectedItem == null)
            {
                return;
            }

            if (tvColumns.SelectedItem != null)
            {
                var sti = tvColumns.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }
            if (tvRows.SelectedItem != null)
            {
                var sti = tvRows.SelectedItem as StiTreeViewItem;
                sti.IsSelected = false;
            }
            
            selectedCrossTab.ResetSelection();
            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = (tvSummary.SelectedItem as StiTreeViewItem).Tag;
            var comp = (tvSummary.SelectedItem as StiTreeViewItem).Tag as StiComponent;
            comp.IsSelected = true;
            InvalidateCrossTab();
        }

        /// <summary>
        /// Swaps the axes. Columns become rows and rows become columns, each keeping its style and
        /// Guid, and their totals are converted to match. Columns are converted and collected
        /// before tvColumns is cleared, because the row loop then refills tvColumns. The right
        /// title is removed so the rebuild makes it again from the new columns.
        /// </summary>
        private void ButtonSwap_Click(object sender, RoutedEventArgs e)
        {
            var items = new List<StiCrossRow>();

            foreach (StiTreeViewItem item in tvColumns.Items)
            {
                var column = item.Tag as StiCrossColumn;

                var row = CopyColumnToRow(column);

                items.Add(row);
                ConvertColumnTotal(column, row);
            }
            tvColumns.Items.Clear();

            foreach (StiTreeViewItem item in tvRows.Items)
            {
                var row = item.Tag as StiCrossRow;

                var column = CopyRowToColumn(row);

                // New nodes take the field's Alias as header and get the delete handler like every
                // other field node.
                var newItem = new StiTreeViewItemWithDelete
                {
                    Header = column.Alias,
                    HideColumnExpander = true,
                    Tag = column,
                };
                newItem.DeleteClick += this.Node_DeleteClick;

                tvColumns.Items.Add(newItem);

                ConvertRowTotal(row, column);
            }
            tvRows.Items.Clear();
            KillRightTitle();

            foreach (var row in items)
            {
                var newItem = new StiTreeViewItemWithDelete
                {
                    Header = row.Alias,
                    HideColumnExpander = true,
                    Tag = row,
                };
                newItem.DeleteClick += this.Node_DeleteClick;

                tvRows.Items.Add(newItem);
            }

            UpdateCrossTab();
        }


        /// <summary>
        /// Flips the summary direction between LeftToRight and UpToDown and rebuilds, which moves
        /// the summary headers and changes the visible direction image.
        /// </summary>
        private void ButtonSummaryDirection_Click(object sender, RoutedEventArgs e)
        {
            if (selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                selectedCrossTab.SummaryDirection = StiSummaryDirection.UpToDown;
            else
                selectedCrossTab.SummaryDirection = StiSummaryDirection.LeftToRight;

            UpdateCrossTab();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Applies the clone to the original cross-tab. The report is marked modified, an undo step
        /// is saved, and the clone is rebuilt once more. Then the binding, relation, sort, filters,
        /// summary direction, style index and the full component list are copied across. Close
        /// comes before SelectAll, so the Closed handler has unlocked the panels before the new
        /// components are selected and redrawn.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
            
            UpdateCrossTab();

            // An unset binding is stored as an empty name or Guid.
            crossTab.DataSourceName = this.SelectedDataSource != null ? this.SelectedDataSource.Name : string.Empty;
            crossTab.BusinessObjectGuid = this.SelectedBusinessObject != null ? this.SelectedBusinessObject.Guid : string.Empty;

            crossTab.DataRelationName = selectedCrossTab.DataRelationName;
            crossTab.Sort = selectedCrossTab.Sort;

            crossTab.Filters.Clear();
            crossTab.Filters.AddRange(selectedCrossTab.Filters);
            crossTab.FilterMode = selectedCrossTab.FilterMode;

            crossTab.SummaryDirection = selectedCrossTab.SummaryDirection;

            crossTab.Components.Clear();
            crossTab.CrossTabStyleIndex = selectedCrossTab.CrossTabStyleIndex;
            crossTab.Components.AddRange(selectedCrossTab.Components);

            ResDialogResult = true;
            Close();
            crossTab.SelectAll();
            designerControl.SimpleRedrawAddedComponents();
        }

        /// <summary>
        /// Records where the left button went down and shows the clone's current selection in the
        /// property grid.
        /// </summary>
        private void TreeView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var tree = (sender as StiTreeView);
                lastMouseDown = e.GetPosition(tree);
                UpdatePropertyGrid();
            }
        }

        /// <summary>
        /// Starts a drag once the pointer moves farther than the system minimum drag distance.
        /// Presses within a scroll-bar width of the right edge are ignored. Only nodes with a Tag
        /// can be dragged, and from the data-column tree only data-column nodes. The source tree is
        /// stored for TreeView_Drop.
        /// </summary>
        private void TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var currentPos = e.GetPosition(sender as StiTreeView);

                var diffX = Math.Abs(currentPos.X - lastMouseDown.X);
                var diffY = Math.Abs(currentPos.Y - lastMouseDown.Y);

                if ((diffX > SystemParameters.MinimumHorizontalDragDistance) ||
                    (diffY > SystemParameters.MinimumVerticalDragDistance))
                {
                    var tree = (sender as StiTreeView);
                    if ((tree.ActualWidth - SystemParameters.HorizontalScrollBarButtonWidth - 2) < currentPos.X)
                        return;

                    if (e.LeftButton == MouseButtonState.Pressed && tree.SelectedItem != null && 
                        ((StiTreeViewItem)tree.SelectedItem).Tag != null)
                    {
                        if (tree == tvDataSourceColumns && !(((StiTreeViewItem)tree.SelectedItem).Tag is StiDataColumn))
                            return;

                        sourceTreeView = tree;
                        DragDrop.DoDragDrop(tree, tree.SelectedItem, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Always allows Move and, in the field trees, selects the node under the pointer so the
        /// drop position can be seen.
        /// </summary>
        private void TreeView_CheckDrag(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            var tree = sender as StiTreeView;
            if (tree != this.tvDataSourceColumns)
            {
                var item = e.Source as StiTreeViewItem;
                if (item != null)
                    item.IsSelected = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Handles a drop on any of the trees. A node whose Tag is not a cross field comes from the
        /// data-column tree and creates a new field of the target tree's type, valued from the
        /// selected data column. A node already carrying a field is taken out of its old tree and,
        /// when it changes tree, turned into the target's type.
        /// </summary>
        private void TreeView_Drop(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            var tree = sender as StiTreeView;
            var created = false;

            // The payload is looked up as each of the three node types in turn.
            var treeNode = e.Data.GetData(typeof(NodeTreeViewItem)) as StiTreeViewItem;
            if (treeNode == null)
                treeNode = e.Data.GetData(typeof(StiTreeViewItem)) as StiTreeViewItem;
            if (treeNode == null)
                treeNode = e.Data.GetData(typeof(StiTreeViewItemWithDelete)) as StiTreeViewItem;

            var field = treeNode.Tag as StiCrossField;
            if (field == null)
            {
                created = true;
                if (tree == tvColumns)
                {
                    field = new StiCrossColumn
                    {
                        Alias = StiTreeViewHelper.GetTextFromNode(treeNode),
                        DisplayValue = { Value = GetColumn() },
                        Value = { Value = GetColumn() }
                    };
                }
                else if (tree == tvRows)
                {
                    field = new StiCrossRow
                    {
                        Alias = StiTreeViewHelper.GetTextFromNode(treeNode),
                        DisplayValue = { Value = GetColumn() },
                        Value = { Value = GetColumn() }
                    };
                }
                else if (tree == tvSummary)
                {
                    field = new StiCrossSummary
                    {
                        Alias = StiTreeViewHelper.GetTextFromNode(treeNode),
                        Value = { Value = GetColumn() }
                    };
                }
            }

            selectedCrossTab.ApplyFieldStyle(field, true);

            // A field node is taken out of the tree it came from. Nodes from the data-column tree
            // stay there.
            if (sourceTreeView != null && sourceTreeView != tvDataSourceColumns)
                sourceTreeView.Items.Remove(treeNode);

            // Dropping a field onto the data-column tree removes it from its old tree and adds
            // nothing, so the rebuild drops it from the clone.
            if (tree != tvDataSourceColumns)
            {
                if (!created)
                {
                    if ((sourceTreeView != tree))
                    {
                        // A summary becomes a row or column. A header becomes a summary, or swaps
                        // between row and column together with its total. Within the same tree the
                        // field object is reused unchanged.
                        if (field is StiCrossSummary && tree == tvRows)
                            field = CopySummaryToRow(field as StiCrossSummary);
                        else if (field is StiCrossSummary && tree == tvColumns)
                            field = CopySummaryToColumn(field as StiCrossSummary);
                        else if (field is StiCrossHeader)
                        {
                            if (tree == tvSummary)
                            {
                                field = CopyHeaderToSummary(field as StiCrossHeader);
                            }
                            if (tree == tvRows)
                            {
                                var column = field as StiCrossColumn;
                                var row = CopyColumnToRow(column);
                                ConvertColumnTotal(column, row);
                                field = row;
                            }
                            if (tree == tvColumns)
                            {
                                var row = field as StiCrossRow;
                                var column = CopyRowToColumn(row);
                                ConvertRowTotal(row, column);
                                field = column;
                            }
                        }
                    }
                }

                // The dropped field becomes the only selected one and is shown in the property
                // grid.
                selectedCrossTab.ResetSelection();
                field.IsSelected = true;
                UpdatePropertyGrid();

                var newTreeNode = e.Source as StiTreeViewItem;
                var trOneNodeAndDelete = new StiTreeViewItemWithDelete
                {
                    Header = StiTreeViewHelper.GetTextFromNode(treeNode),
                    HideColumnExpander = true,
                    Tag = field
                };
                trOneNodeAndDelete.DeleteClick += this.Node_DeleteClick;

                // Dropping on the upper half of a node inserts before it, and on the lower half
                // after it. For example, dropping in the lower half of the node at index 2 inserts
                // at 3, clamped to the item count. Dropping on empty space appends.
                if (newTreeNode != null)
                {
                    var posInNode = e.GetPosition(newTreeNode);
                    var pos = tree.Items.IndexOf(newTreeNode);
                    if (posInNode.Y < newTreeNode.ActualHeight / 2)
                    {
                        if (pos < 0)
                            pos = 0;
                    }
                    else
                    {
                        pos = pos + 1;
                        if (pos > tree.Items.Count)
                            pos = tree.Items.Count;
                    }
                    tree.Items.Insert(pos, trOneNodeAndDelete);
                }
                else
                {
                    tree.Items.Add(trOneNodeAndDelete);
                }

                trOneNodeAndDelete.IsSelected = true;
                // The set of columns may have changed, so the right title is removed to be rebuilt
                // with the new text.
                KillRightTitle();
            }
            
            UpdateCrossTab();

        }

        /// <summary>
        /// Hit-tests the preview. The cursor's screen position is mapped into the image and shifted
        /// by 4 before it is compared with each field's rectangle in hundredths of an inch. Shift
        /// toggles the hit field, and a plain click selects only it. A click on no field clears the
        /// selection unless Ctrl is held.
        /// </summary>
        private void ImageCrossGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            foreach (StiCrossField field in this.selectedCrossTab.Components)
            {
                var rect = this.selectedCrossTab.Report.Unit.ConvertToHInches(field.ClientRectangle);
                System.Windows.Rect clientRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);

                var mp = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                mp = imageCrossGrid.PointFromScreen(mp);
                mp.X -= 4;
                mp.Y -= 4;
                if (clientRect.Contains(mp.X, mp.Y))
                {
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
                    {
                        field.Invert();
                    }
                    else
                    {
                        selectedCrossTab.ResetSelection();
                        field.IsSelected = true;
                    }
                    InvalidateCrossTab();
                    UpdatePropertyGrid();
                    return;
                }
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                selectedCrossTab.ResetSelection();
            InvalidateCrossTab();

            UpdatePropertyGrid();
        }

        /// <summary>
        /// Fills a picker node on first expansion: a node whose only child is the empty placeholder
        /// gets its real children from the builder.
        /// </summary>
        private void OnDataSourcesExpanded(object sender, RoutedEventArgs e)
        {
            var treeItem = e.Source as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

            if (treeItem != null && treeItem.Items.Count == 1 && treeItem.Items[0] is StiEmptyTreeViewItem)
                builder.ExpandedDataObject(treeItem, false, false);
        }

        /// <summary>
        /// Double-clicking inside the selected picker node's bounds binds the cross-tab to that
        /// node's data source or business object, or to neither for the "not assigned" node. All
        /// three field trees are cleared and rebuilt, so choosing a source discards the current
        /// layout. The column tree is then rebuilt and the popup closed.
        /// </summary>
        private void tvDataSourcesPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var node = tvDataSources.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                var pos = e.GetPosition(node);
                var rect = new System.Windows.Rect(0, 0, node.ActualWidth, node.ActualHeight);
                if (rect.Contains(pos))
                {
                    SelectedDataSource = node.Tag as StiDataSource;
                    SelectedBusinessObject = node.Tag as StiBusinessObject;

                    tvColumns.Items.Clear();
                    tvRows.Items.Clear();
                    tvSummary.Items.Clear();
                    UpdateCrossTab();
                    UpdatePropertyGrid();
                    BuildColumnsOfDataSourceOrBusinessObject();

                    
                    if (SelectedDataSource != null)
                    {
                        treeViewBoxDataSource.Header = SelectedDataSource.Name;
                    }
                    else if (SelectedBusinessObject != null)
                    {
                        treeViewBoxDataSource.Header = SelectedBusinessObject.Name;
                    }
                    else
                    {
                        treeViewBoxDataSource.Header = StiCloudDataBuilderEx.NotAssigned;
                    }
                    
                    treeViewBoxDataSource.ClosePopup();

                }
            }
            RefreshStates();
        }

        /// <summary>
        /// Expands data sources, business objects, relations, columns and properties through
        /// dataBuilder when their node opens.
        /// </summary>
        private void tvData_Expanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
            var obj = item.Tag;
            if (obj != null)
            {
                if (obj is StiDataSource || obj is StiBusinessObject ||
                    obj is StiDataRelation || obj is StiDataColumn || obj is PropertyInfo)
                {
                    dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        /// <summary>
        /// Same expansion as tvData_Expanded. The constructor attaches this one to the data-column
        /// tree.
        /// </summary>
        private void tvData1_Expanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
            var obj = item.Tag;
            if (obj != null)
            {
                if (obj is StiDataSource || obj is StiBusinessObject ||
                    obj is StiDataRelation || obj is StiDataColumn || obj is PropertyInfo)
                {
                    dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        /// <summary>
        /// On collapse, group nodes tagged "DataSources" or "BusinessObjects" and data-source,
        /// business-object and relation nodes lose their children and get one empty placeholder, so
        /// the next expansion loads them again.
        /// </summary>
        private void tvData_Collapsed(object sender, RoutedEventArgs e)
        {
            var doRebuild = false;
            var item = e.OriginalSource as StiTreeViewItem;

            var key = item.InternalTag;
            if (key != null)
            {
                var keyStr = key as string;
                if (keyStr != null)
                {
                    if (keyStr == "DataSources" || keyStr == "BusinessObjects")
                        doRebuild = true;
                }
            }
            else
            {
                var obj = item.Tag;
                if (obj != null)
                {
                    if (obj is StiDataSource || obj is StiBusinessObject ||
                        obj is StiDataRelation)
                    {
                        doRebuild = true;
                    }
                }
            }

            if (doRebuild)
            {
                item.Items.Clear();
                var empty = new StiEmptyTreeViewItem();
                item.Items.Add(empty);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters. InitializeComponent comes first, and in the XAML designer the method
        /// stops there. The designer panels are then locked and the trees prepared. The cross-tab
        /// is cloned and the clone moved to the origin so preview rectangles start at (0,0). The
        /// field trees are filled from the clone, and its summary headers are collected so the
        /// first UpdateCrossTab reuses them instead of adding duplicates.
        /// </summary>
        public StiCrossTabDesignerWindow(StiDesignerControl designerControl, StiCrossTab crossTab)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.crossTab = crossTab;

            // The designer is locked on its properties panel while the window is open, and this
            // grid stops being the main property grid until This_Closed restores both.
            windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvDataSourceColumns);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumns);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvRows);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvSummary);

            HelpUrl = StiHelpProvider.Report.CrossTableEditor;
            Name = StiWindowHelper.GetName(this);

            tvDataSourceColumns.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(tvData1_Expanded), false);
            tvDataSourceColumns.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(tvData_Collapsed), false);

            Localize();
            DoScaling();

            // Every edit works on this clone. The original is changed only by ButtonOK_Click.
            selectedCrossTab = crossTab.Clone() as StiCrossTab;
            selectedCrossTab.Left = selectedCrossTab.Top = 0;

            SelectedDataSource = crossTab.DataSource;
            SelectedBusinessObject = crossTab.BusinessObject;

            // Each summary, column or row of the clone gets a deletable node in its tree, in
            // component order, with its Alias as header.
            foreach (StiComponent comp in selectedCrossTab.Components)
            {
                if (comp is StiCrossSummary || comp is StiCrossColumn || comp is StiCrossRow)
                {
                    var node = new StiTreeViewItemWithDelete
                    {
                        HideColumnExpander = true,
                        Header = comp.Alias,
                        Tag = comp
                    };
                    node.DeleteClick += this.Node_DeleteClick;

                    if (comp is StiCrossSummary)
                        tvSummary.Items.Add(node);

                    if (comp is StiCrossColumn)
                        tvColumns.Items.Add(node);

                    if (comp is StiCrossRow)
                        tvRows.Items.Add(node);
                }

                var sumHeader = comp as StiCrossSummaryHeader;
                if (sumHeader != null)
                    sumHeaders.Add(sumHeader);
            }

            // The preview control draws the clone, so rebuilds and selection changes on it show up
            // in the preview.
            imageCrossGrid.SelectedCrossTab = selectedCrossTab;

            UpdateCrossTab();
            RefreshStates();
            InvalidateCrossTab();
        }
        #endregion
    }
}
