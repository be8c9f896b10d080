using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Maps;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class ChartEditorsTests
    {
        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        private static void Invoke(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void TheConstantLinesEditorListsTheChartsLinesAndMovesOneUpInTheChart()
        {
            var chart = new StiChart();
            var first = new StiConstantLines { Text = "Low" };
            var second = new StiConstantLines { Text = "High" };
            chart.ConstantLines.Add(first);
            chart.ConstantLines.Add(second);
            Assert.Same(chart, chart.ConstantLines.Chart);

            using (var form = new StiConstantLinesEditorForm(chart))
            {
                var tree = Field<StiTreeView>(form, "tvChart");
                Assert.Equal(2, tree.Nodes.Count);

                tree.SelectedNode = tree.Nodes[1];
                Invoke(form, "tbUp_Click");

                Assert.Same(second, chart.ConstantLines[0]);
                Assert.Same(first, chart.ConstantLines[1]);
                Assert.Same(second, tree.Nodes[0].Tag);
            }
        }

        /// <summary>
        /// The series editor that the chart editor's Series button opens lists the chart's series; removing the selected
        /// one removes it from the chart and selects the next.
        /// </summary>
        [Fact]
        public void TheSeriesEditorListsTheChartsSeriesAndRemovesTheSelectedOne()
        {
            var chart = new StiChart();
            var first = new StiClusteredColumnSeries();
            var second = new StiLineSeries();
            chart.Series.Add(first);
            chart.Series.Add(second);

            using (var form = new StiSeriesEditorForm(chart))
            {
                var tree = Field<TreeView>(form, "tvChart");
                Assert.Equal(new object[] { first, second }, tree.Nodes.Cast<TreeNode>().Select(n => n.Tag));

                tree.SelectedNode = tree.Nodes[0];
                Invoke(form, "tbRemove_Click");

                Assert.Same(second, Assert.Single(chart.Series.Cast<StiSeries>()));
                Assert.Same(second, tree.SelectedNode.Tag);
            }
        }

        [Fact]
        public void TheFiltersEditorWritesBackTheFiltersItShowsByTheirNames()
        {
            var chart = new StiChart { Report = new StiReport() };
            var series = new StiClusteredColumnSeries();
            chart.Series.Add(series);
            var filters = new StiChartFiltersCollection
            {
                new StiChartFilter(StiFilterItem.Value, StiFilterDataType.Numeric, StiFilterCondition.GreaterThan, "5"),
                new StiChartFilter(StiFilterItem.Argument, StiFilterDataType.String, StiFilterCondition.Containing, "North")
            };

            using (var form = new StiChartFiltersCollectionForm(filters, series))
            {
                Invoke(form, "btOk_Click");
            }

            // The zones stand in the container newest first, and OK reads them in that order: only the filters are compared.
            var written = filters.Cast<StiChartFilter>().Select(f => $"{f.Item} {f.DataType} {f.Condition} {f.Value}").OrderBy(f => f);
            Assert.Equal(new[] { "Argument String Containing North", "Value Numeric GreaterThan 5" }, written);
        }

        [Fact]
        public void TheChartFormsConditionsKeepTheMarkerOfALineSeriesCondition()
        {
            var series = new StiLineSeries();
            var conditions = new StiChartConditionsCollection
            {
                new StiChartCondition(System.Drawing.Color.Green, StiFilterItem.Value, StiFilterDataType.Numeric, StiFilterCondition.LessThan, "3", StiMarkerType.Triangle, 45f)
            };

            using (var control = new Stimulsoft.Report.Design.Chart.Editor.StiCloudChartConditionsCollectionControl())
            {
                control.Init(conditions, series);
                Assert.Same(conditions, control.GetConditions());
            }

            var condition = Assert.Single(conditions.Cast<StiChartCondition>());
            Assert.Equal("Value Numeric LessThan 3", $"{condition.Item} {condition.DataType} {condition.Condition} {condition.Value}");
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), condition.Color.ToArgb());
            Assert.Equal(StiMarkerType.Triangle, condition.MarkerType);
            Assert.Equal(45f, condition.MarkerAngle);
        }

        /// <summary>
        /// A date condition stored with no value opens in the chart form's conditions list at today's date.
        /// </summary>
        [Fact]
        public void TheChartFormsConditionsOpenADateConditionWithNoValue()
        {
            var conditions = new StiChartConditionsCollection
            {
                new StiChartCondition(System.Drawing.Color.Green, StiFilterItem.Argument, StiFilterDataType.DateTime, StiFilterCondition.EqualTo, "", StiMarkerType.Circle, 0f)
            };

            using (var control = new Stimulsoft.Report.Design.Chart.Editor.StiCloudChartConditionsCollectionControl())
            {
                control.Init(conditions, new StiLineSeries());

                var zone = (StiChartConditionZoneControl)Assert.Single(Field<Control>(control, "panelConditions").Controls.Cast<Control>());
                Assert.Equal(DateTime.Today, zone.dtpValue.Value.Date);
            }
        }

        /// <summary>
        /// Remove in the series editor with no series selected leaves the chart's series.
        /// </summary>
        [Fact]
        public void TheSeriesEditorsRemoveWithNoSeriesSelectedKeepsTheSeries()
        {
            var chart = new StiChart();
            var series = new StiClusteredColumnSeries();
            chart.Series.Add(series);

            using (var form = new StiSeriesEditorForm(chart))
            {
                Field<TreeView>(form, "tvChart").SelectedNode = null;
                Invoke(form, "tbRemove_Click");
            }

            Assert.Same(series, Assert.Single(chart.Series.Cast<StiSeries>()));
        }

        /// <summary>
        /// The trend lines editor writes a series' lines back in the order they stood.
        /// </summary>
        [Fact]
        public void TheTrendLinesEditorWritesTheLinesBackInTheirOrder()
        {
            var series = new StiClusteredColumnSeries();
            series.TrendLines.Add(new StiTrendLineLinear());
            series.TrendLines.Add(new StiTrendLineExponential());
            series.TrendLines.Add(new StiTrendLineLogarithmic());

            using (var control = new StiCloudChartTrendLinesCollectionControl())
            {
                control.Init(series.TrendLines, series);
                control.AddTrendLines();
            }

            Assert.Equal(new[] { typeof(StiTrendLineLinear), typeof(StiTrendLineExponential), typeof(StiTrendLineLogarithmic) },
                series.TrendLines.Cast<StiTrendLine>().Select(t => t.GetType()));
        }

        /// <summary>
        /// Ctrl+Down in a list of the simple chart editor with no item selected leaves the editor refreshing.
        /// </summary>
        [Fact]
        public void TheSimpleChartEditorsListMovedDownWithNoSelectionKeepsTheEditorRefreshing()
        {
            var report = new StiReport();
            var chart = new StiChart();
            chart.Series.Add(new StiClusteredColumnSeries { ValueDataColumn = "root.Amount" });
            report.Pages[0].Components.Add(chart);

            using (var form = new StiChartEditorFormV2(chart))
            {
                var list = Field<StiChartDataColumnListBox>(form, "listBoxValues");
                Assert.NotEmpty(list.Items);
                list.SelectedChartItem = null;

                list.MoveItemDown();

                Assert.False(form.LockRefresh);
            }
        }

        [Fact]
        public void TheLabelsConditionsOfThePropertyGridOpenTheirEditorBesideItAndOkKeepsTheConditionAdded()
        {
            // A fault is thrown to the test instead of waiting in a message box.
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var chart = new StiChart();
            chart.Series.Add(new StiClusteredColumnSeries());
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                // The editor that the labels' Conditions property names for the property grid.
                var labels = (StiSeriesLabels)chart.SeriesLabels;
                var property = TypeDescriptor.GetProperties(labels)["Conditions"];
                var editor = Assert.IsType<StiChartConditionsEditor>(property.GetEditor(typeof(UITypeEditor)));
                Assert.Same(labels.Conditions, editor.EditValue(new EditorContext(labels, property), null, labels.Conditions));

                var form = Assert.Single(window.OwnedForms.OfType<StiChartConditionsEditorForm>());
                var control = Field<Stimulsoft.Report.Design.Chart.Editor.StiCloudChartConditionsCollectionControl>(form, "conditionsControl");
                Invoke(control, "buttonAdd_Click");
                Field<StiButton>(form, "buttonOk").PerformClick();

                var condition = Assert.Single(labels.Conditions.Cast<StiChartCondition>());
                Assert.Equal(StiFilterItem.Argument, condition.Item);
                Assert.Equal(StiFilterCondition.EqualTo, condition.Condition);
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        /// <summary>
        /// A double click on a chart of the page opens the simple chart editor beside it at its least width.
        /// </summary>
        [Fact]
        public void TheSimpleChartEditorOpensAtItsLeastWidth()
        {
            var report = new StiReport();
            var chart = new StiChart { Name = "Chart1" };
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)window.DesignerControl;
                designer.Report.GetComponentByName("Chart1").Select();
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(designer.CurrentPageView.View, new object[] { EventArgs.Empty });

                var editor = Assert.Single(window.OwnedForms.OfType<StiChartEditorFormV2>());
                Assert.InRange(editor.Width, editor.MinimumSize.Width, editor.MinimumSize.Width * 2);
                editor.Close();
            }
        }

        /// <summary>
        /// In the simple chart editor a column picked in the Field box while Arguments is selected becomes the series' argument.
        /// </summary>
        [Fact]
        public void TheSimpleChartEditorSetsTheArgumentPickedInItsFieldBox()
        {
            var report = new StiReport();
            var source = new StiDataTableSource("root", "root");
            source.Columns.Add(new StiDataColumn("Fruit", typeof(string)));
            report.Dictionary.DataSources.Add(source);
            var chart = new StiChart();
            chart.Series.Add(new StiPieSeries());
            report.Pages[0].Components.Add(chart);

            using (var form = new StiChartEditorFormV2(chart))
            {
                Field<StiChartDataColumnListBox>(form, "listBoxArguments").SelectFirstItem();
                var sourceItem = new Stimulsoft.Report.Design.Controls.StiButtonItemX { Tag = source };
                var columnItem = new Stimulsoft.Report.Design.Controls.StiButtonItemX { Tag = source.Columns["Fruit"] };
                sourceItem.SubItems.Add(columnItem);
                form.GetType().GetMethod("MenuItemDataColumn_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { columnItem, EventArgs.Empty });

                Assert.Equal("root.Fruit", chart.Series[0].ArgumentDataColumn);
            }
        }

        /// <summary>
        /// Columns dragged from the dictionary onto the simple chart editor's Arguments and Values lists bind the series.
        /// </summary>
        [Fact]
        public void TheSimpleChartEditorBindsTheSeriesToColumnsDroppedFromTheDictionary()
        {
            var report = new StiReport();
            var source = new StiDataTableSource("root", "root");
            source.Columns.Add(new StiDataColumn("Fruit", typeof(string)));
            source.Columns.Add(new StiDataColumn("Amount", typeof(decimal)));
            report.Dictionary.DataSources.Add(source);
            var chart = new StiChart();
            chart.Series.Add(new StiClusteredColumnSeries());
            report.Pages[0].Components.Add(chart);

            using (var window = new StiRibbonDesigner(report))
            using (var form = new StiChartEditorFormV2(chart))
            {
                var designer = (StiDesignerControl)window.DesignerControl;
                var drop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (var (list, column) in new[] { ("listBoxArguments", "Fruit"), ("listBoxValues", "Amount") })
                {
                    designer.PageView.DraggingComponent = new StiText { Text = "{root." + column + "}" };
                    var data = new DataObject(typeof(Stimulsoft.Report.Dictionary.Design.StiDictionaryControl).FullName, designer);
                    drop.Invoke(Field<StiChartDataColumnListBox>(form, list), new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                }

                Assert.Equal("root.Fruit", chart.Series[0].ArgumentDataColumn);
                Assert.Equal("root.Amount", Assert.Single(chart.Series.Cast<StiSeries>()).ValueDataColumn);
            }
        }

        [Fact]
        public void TheMapCategoriesFormOffersTheMapsThatShipAndGivesTheChosenOne()
        {
            using (var form = new StiMapCategoriesForm(new StiReport()))
            {
                var list = Field<ListBox>(form, "listBoxMaps");
                Assert.Contains("USA", list.Items.Cast<string>());

                list.SelectedItem = "USA";
                Invoke(form, "This_OkClick");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("USA", form.MapID);
                Assert.NotNull(StiMapLoader.LoadResource(null, form.MapID, null));
            }
        }
    }
}
