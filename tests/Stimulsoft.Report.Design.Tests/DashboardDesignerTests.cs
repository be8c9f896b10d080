using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Dashboards in the designer window (the dashboards' designer assembly beside it, as the designer program ships it).
    /// </summary>
    public class DashboardDesignerTests
    {
        public DashboardDesignerTests()
        {
            // A fault is thrown to the test instead of waiting in a message box.
            StiExceptionProvider.HideMessages = true;
        }

        private static IEnumerable<BaseItem> Items(BaseItem item) =>
            new[] { item }.Concat(item.SubItems.Cast<BaseItem>().SelectMany(Items));

        private static IEnumerable<BaseItem> Items(Control control) =>
            (control is RibbonBar bar ? bar.Items.Cast<BaseItem>().SelectMany(Items) : Enumerable.Empty<BaseItem>())
                .Concat(control.Controls.Cast<Control>().SelectMany(Items));

        private static StiDesignerControl Show(StiDesigner form)
        {
            form.Show();
            Application.DoEvents();
            return (StiDesignerControl)form.DesignerControl;
        }

        /// <summary>
        /// The element buttons of the ribbon's Insert tab (the toolbox of the current page).
        /// </summary>
        private static List<ButtonItem> Toolbox(StiDesignerControl designer)
        {
            designer.RibbonControl.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
            Application.DoEvents();
            return Items(designer.RibbonControl).OfType<ButtonItem>().Where(b => b.Tag is StiComponent).ToList();
        }

        private static void Mouse(Control view, string name, int x, int y)
        {
            Cursor.Position = view.PointToScreen(new System.Drawing.Point(x, y));
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// New Dashboard (the page tabs' menu) puts a dashboard page after the report's page, and the toolbox of that page
        /// lists the dashboards' elements in place of the report's components.
        /// </summary>
        [Fact]
        public void NewDashboardAddsADashboardPageWhoseToolboxListsTheElements()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                Assert.DoesNotContain(Toolbox(designer), b => b.Tag is IStiElement);

                StiActions.MainMenu.InvokeDashboardNew(designer);

                Assert.Equal(2, designer.Report.Pages.Count);
                Assert.IsType<Stimulsoft.Dashboard.Components.StiDashboard>(designer.Report.GetCurrentPage());
                Assert.Equal("Dashboard1", designer.Report.GetCurrentPage().Name);
                var tags = Toolbox(designer).Select(b => b.Tag.GetType()).ToList();
                Assert.Contains(typeof(StiTableElement), tags);
                Assert.Contains(typeof(Stimulsoft.Dashboard.Components.Text.StiTextElement), tags);
                Assert.Contains(typeof(Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement), tags);
                Assert.DoesNotContain(typeof(StiText), tags);
            }
        }

        /// <summary>
        /// The blank dashboard of the back stage's New page takes the report's place, measured in the unit its viewer lays
        /// it out in.
        /// </summary>
        [Fact]
        public void TheBlankDashboardIsMeasuredInTheUnitOfItsViewer()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                StiActions.MainMenu.InvokeDashboardNewBlank(designer);

                Assert.IsType<Stimulsoft.Dashboard.Components.StiDashboard>(designer.Report.Pages.Cast<StiPage>().Single());
                Assert.IsType<Stimulsoft.Report.Units.StiHundredthsOfInchUnit>(designer.Report.GetCurrentPage().Unit);
            }
        }

        /// <summary>
        /// A dashboard read from its file, in a designer where nothing asked for the dashboards' assembly before (its elements
        /// not yet among the components), has a toolbox that lists the elements.
        /// </summary>
        [Fact]
        public void ADashboardReadFromItsFileHasAToolboxOfTheElements()
        {
            var path = Path.Combine(Path.GetTempPath(), "DashboardDesignerTests.Read.mrt");
            StiReport.CreateNewDashboard().Save(path);
            StiOptions.Services.Components.RemoveAll(Stimulsoft.Dashboard.Options.StiDashboardElementsLoader.FetchAll().Contains);
            typeof(StiDashboardAssembly).GetField("isInited", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);

            var report = new StiReport();
            report.Load(path);
            using (var form = new StiRibbonDesigner(report))
                Assert.Contains(Toolbox(Show(form)), b => b.Tag is StiTableElement);
        }

        /// <summary>
        /// The dashboard's designer opens its editor (StiDashboardEditorForm, found by the dashboard's designer attribute), whose
        /// OK takes the width typed into the dashboard.
        /// </summary>
        [Fact]
        public void TheDashboardsEditorResizesTheDashboard()
        {
            using (var form = new StiRibbonDesigner(StiReport.CreateNewDashboard()))
            {
                var designer = Show(form);
                var dashboard = (StiComponent)designer.Report.GetCurrentPage();
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, dashboard.GetType()).Design(dashboard);

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiDashboardEditorForm>().Single();
                T Field<T>(string name) => (T)editor.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                Field<Control>("textBoxWidth").Text = "800";
                Field<Button>("buttonOk").PerformClick();
                Application.DoEvents();

                Assert.Equal(800, dashboard.Width);
                Assert.False(editor.Visible);
            }
        }

        /// <summary>
        /// A table element drawn with the toolbox on a dashboard, bound to the columns of a data source (the meters that the
        /// dictionary's drop of a data source makes: the text column a dimension, the number a summed measure), is saved with
        /// the report and read back with its columns.
        /// </summary>
        [Fact]
        public void AnElementDrawnOnTheDashboardIsSavedWithItsColumns()
        {
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            report.RegData(table);
            report.Dictionary.Synchronize();

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Toolbox(designer).First(b => b.Tag is StiTableElement).RaiseClick();
                var view = designer.CurrentPageView.View;
                Mouse(view, "OnMouseDown", 60, 60);
                Mouse(view, "OnMouseMove", 300, 200);
                Mouse(view, "OnMouseUp", 300, 200);

                var element = designer.Report.GetCurrentPage().GetComponents().OfType<StiTableElement>().Single();
                element.CreateMeters(designer.Report.Dictionary.DataSources["Sales"]);

                var path = Path.Combine(Path.GetTempPath(), "DashboardDesignerTests.mrt");
                designer.Report.Save(path);
                var restored = new StiReport();
                restored.Load(path);
                var kept = restored.GetComponents().OfType<StiTableElement>().Single();
                Assert.Equal(new[] { "Sales.Region", "Sum(Sales.Amount)" }, kept.GetMeters().Select(m => m.Expression));
            }
        }

        /// <summary>
        /// The page's Portrait and Landscape on a dashboard that already stands that way leave its size as it is; the other
        /// one turns it.
        /// </summary>
        [Fact]
        public void PortraitOrLandscapeKeepsADashboardThatAlreadyStandsThatWay()
        {
            using (var form = new StiRibbonDesigner(StiReport.CreateNewDashboard()))
            {
                var designer = Show(form);
                var dashboard = designer.Report.GetCurrentPage();
                dashboard.Width = 800;
                dashboard.Height = 600;

                StiActions.Page.InvokeOrientationLandscape(designer);
                Assert.Equal((800d, 600d), (dashboard.Width, dashboard.Height));

                StiActions.Page.InvokeOrientationPortrait(designer);
                StiActions.Page.InvokeOrientationPortrait(designer);
                Assert.Equal((600d, 800d), (dashboard.Width, dashboard.Height));
            }
        }

        /// <summary>
        /// Undo after a second element is put on a dashboard takes that element away and restores the dashboard and its
        /// first element as the dashboards' classes, so the page keeps its size in the designer.
        /// </summary>
        [Fact]
        public void UndoOnADashboardTakesTheLastElementAwayAndKeepsTheDashboard()
        {
            using (var form = new StiRibbonDesigner(StiReport.CreateNewDashboard()))
            {
                var designer = Show(form);
                var width = designer.CurrentPageView.View.Width;
                designer.Report.GetCurrentPage().Components.Add(new Stimulsoft.Dashboard.Components.Text.StiTextElement { Width = 200, Height = 100 });
                designer.UndoRedoSave("Text");
                designer.Report.GetCurrentPage().Components.Add(new Stimulsoft.Dashboard.Components.Text.StiTextElement { Width = 200, Height = 100 });

                StiActions.Clipboard.InvokeUndo(designer);

                Assert.IsType<Stimulsoft.Dashboard.Components.StiDashboard>(designer.Report.GetCurrentPage());
                Assert.IsType<Stimulsoft.Dashboard.Components.Text.StiTextElement>(designer.Report.GetCurrentPage().Components.Cast<StiComponent>().Single());
                Assert.Equal(width, designer.CurrentPageView.View.Width);
            }
        }

        /// <summary>
        /// Undo on a dashboard keeps a pivot table's rows, columns and summaries (the undo snapshot is the dashboard's JSON).
        /// </summary>
        [Fact]
        public void UndoOnADashboardKeepsThePivotTablesRowsColumnsAndSummaries()
        {
            var (report, pivot) = DashboardWith(new StiPivotTableElement());
            pivot.Rows.Add(new StiPivotRow("Sales.Region", "Region"));
            pivot.Columns.Add(new StiPivotColumn("Sales.Date", "Date"));
            pivot.Summaries.Add(new StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.UndoRedoSave("Pivot");
                designer.Report.GetCurrentPage().Components.Add(new Stimulsoft.Dashboard.Components.Text.StiTextElement());

                StiActions.Clipboard.InvokeUndo(designer);

                var restored = designer.Report.GetCurrentPage().Components.Cast<StiComponent>().OfType<StiPivotTableElement>().Single();
                Assert.Equal("Sales.Region", restored.Rows.Single().Expression);
                Assert.Equal("Sales.Date", restored.Columns.Single().Expression);
                Assert.Equal("Sum(Sales.Amount)", restored.Summaries.Single().Expression);
            }
        }

        /// <summary>
        /// The table element's designer opens its editor with the element's columns; a measure switched to a dimension (as
        /// its expression menu does when a date function is picked for it) becomes a dimension column of the element.
        /// </summary>
        [Fact]
        public void TheTableDesignerOpensItsEditorWhichSwitchesAMeasureToADimension()
        {
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            report.RegData(table);
            report.Dictionary.Synchronize();
            var element = new StiTableElement(new RectangleD(0, 0, 300, 200));
            report.GetCurrentPage().Components.Add(element);
            element.CreateMeters(report.Dictionary.DataSources["Sales"]);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTableElementEditorForm>().Single();
                var list = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().Single();
                Assert.Equal(new[] { "Region", "Amount" }, list.ToItems().Select(i => i.Text));

                list.SelectedMeterItem = list.LastItem();
                editor.SwitchCurrentMeterToDimension();

                Assert.IsType<StiDimensionColumn>(element.Columns[1]);
                Assert.Equal("Sum(Sales.Amount)", element.Columns[1].Expression);
                editor.Close();
            }
        }

        /// <summary>
        /// The gauge element's designer opens its editor; New Field of its expression menu on the value list gives the gauge
        /// a summed value meter, selected in the list, whose expression the editor shows.
        /// </summary>
        [Fact]
        public void TheGaugeDesignerOpensItsEditorWhoseNewFieldGivesTheGaugeAValue()
        {
            var report = StiReport.CreateNewDashboard();
            var element = new Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement();
            report.GetCurrentPage().Components.Add(element);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiGaugeElementEditorForm>().Single();
                var lists = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                var box = editor.Controls.OfType<Stimulsoft.Controls.StiMultiEditBox>().Single();
                var menu = new ButtonItem();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiGaugeExpressionMenu(menu, box, editor, lists.Last()).CreateItems();
                ((BaseItem)menu.SubItems[0]).RaiseClick();

                Assert.Equal("Sum()", element.Value.Expression);
                Assert.Same(element.Value, lists.Last().SelectedMeterItem.Meter);
                Assert.Equal("Sum()", box.Text);
                editor.Close();
            }
        }

        /// <summary>
        /// The text element's designer opens its editor with the element's measures; New Measure of its expression menu adds
        /// a summed measure to the element, shown last in the list and selected.
        /// </summary>
        [Fact]
        public void TheTextDesignerOpensItsEditorWhoseNewMeasureIsAddedAndSelected()
        {
            var report = StiReport.CreateNewDashboard();
            var element = new Stimulsoft.Dashboard.Components.Text.StiTextElement();
            element.Measures.Add(new Stimulsoft.Dashboard.Components.Text.StiTextMeasureMeter { Expression = "Count()" });
            report.GetCurrentPage().Components.Add(element);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTextElementEditorForm>().Single();
                var list = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().Single();
                var menu = new ButtonItem();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiTextExpressionMenu(menu, new TextBox(), editor, list).CreateItems();
                ((BaseItem)menu.SubItems[0]).RaiseClick();

                Assert.Equal(new[] { "Count()", "Sum(DataSource.Field)" }, element.Measures.Select(m => m.Expression));
                Assert.Equal(2, list.Items.Count);
                Assert.Same(element.Measures[1], list.SelectedMeterItem.Meter);
                editor.Close();
            }
        }

        /// <summary>
        /// The tree view box element's designer (its own, not the tree view's it derives from) opens its editor with the
        /// box's key levels; a level deleted in the list is gone from the box.
        /// </summary>
        [Fact]
        public void TheTreeViewBoxDesignerOpensItsEditorWhereALevelIsDeleted()
        {
            var report = StiReport.CreateNewDashboard();
            var element = new Stimulsoft.Dashboard.Components.TreeViewBox.StiTreeViewBoxElement();
            element.KeyMeters.Add(new Stimulsoft.Dashboard.Components.TreeViewBox.StiKeyTreeViewBoxMeter("Sales.Region", "Region"));
            element.KeyMeters.Add(new Stimulsoft.Dashboard.Components.TreeViewBox.StiKeyTreeViewBoxMeter("Sales.City", "City"));
            report.GetCurrentPage().Components.Add(element);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTreeViewBoxElementEditorForm>().Single();
                var list = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().Single();
                Assert.Equal(new[] { "Region", "City" }, list.ToItems().Select(i => i.Text));

                list.SelectedMeterItem = list.FirstItem();
                list.DeleteItem();

                Assert.Equal(new[] { "Sales.City" }, element.KeyMeters.Select(m => m.Expression));
                editor.Close();
            }
        }

        /// <summary>
        /// The tree view element's designer opens its editor (the first commit's form) with the tree's key levels.
        /// </summary>
        [Fact]
        public void TheTreeViewDesignerOpensItsEditorWithItsLevels()
        {
            var report = StiReport.CreateNewDashboard();
            var element = new Stimulsoft.Dashboard.Components.TreeView.StiTreeViewElement();
            element.KeyMeters.Add(new Stimulsoft.Dashboard.Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            element.KeyMeters.Add(new Stimulsoft.Dashboard.Components.TreeView.StiKeyTreeViewMeter("Sales.City", "City"));
            report.GetCurrentPage().Components.Add(element);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTreeViewElementEditorForm>().Single();
                IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
                var list = All(editor).OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().First();
                Assert.Equal(new[] { "Region", "City" }, list.ToItems().Select(i => i.Text));
                editor.Close();
            }
        }

        /// <summary>
        /// A column of the dictionary dropped on a meter list of an element's editor (the drag holds a text of the column, as the
        /// dictionary's drag does).
        /// </summary>
        private static void DropColumn(StiDesignerControl designer, Control list, string column)
        {
            designer.PageView.DraggingComponent = new StiText { Text = "{" + column + "}" };
            var drop = (EventHandler)list.GetType().GetField("ElementsDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            drop(list, EventArgs.Empty);
        }

        private static Stimulsoft.Dashboard.Design.Controls.StiMeterListBox List(Form editor, string name) =>
            (Stimulsoft.Dashboard.Design.Controls.StiMeterListBox)editor.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);

        /// <summary>
        /// The ribbon's Preview tab closes an element's open editor, so it does not stay over the preview.
        /// </summary>
        [Fact]
        public void ThePreviewTabClosesTheElementsEditor()
        {
            var (report, element) = DashboardWith(new StiTableElement(new RectangleD(0, 0, 300, 200)));
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();
                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTableElementEditorForm>().Single();

                designer.RibbonDesignerUserControl.RibbonTabPreview.Select();
                Application.DoEvents();

                Assert.True(editor.IsDisposed);
                Assert.False(Inplace.StiInplaceDesigner.IsEditorActivated);

                // The dashboard viewer's trial notice comes two seconds later: it is closed here, not in a later test.
                var noticeClosed = false;
                using (var closer = new Timer { Interval = 100 })
                {
                    closer.Tick += (s, e) => Application.OpenForms.OfType<Stimulsoft.Dashboard.Viewer.Trial.StiUsingTrialVersionForm>().ToList()
                        .ForEach(n => { n.AcceptButton.PerformClick(); noticeClosed = true; });
                    closer.Start();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (!noticeClosed && watch.Elapsed.TotalSeconds < 6)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }
            }
        }

        private static (StiReport, T) DashboardWith<T>(T element) where T : StiComponent
        {
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            table.Columns.Add("Amount", typeof(decimal));
            report.RegData(table);
            report.Dictionary.Synchronize();
            report.GetCurrentPage().Components.Add(element);
            return (report, element);
        }

        /// <summary>
        /// The combo box element's designer opens its editor; a column dropped on its keys list becomes the combo box's key.
        /// </summary>
        [Fact]
        public void TheComboBoxDesignerOpensItsEditorWhereAColumnBecomesItsKey()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiComboBoxElementEditorForm>().Single();
                var keys = List(editor, "listBoxKeys");
                DropColumn(designer, keys, "Sales.Region");

                Assert.Equal("Sales.Region", element.KeyMeter.Expression);
                Assert.Same(element.KeyMeter, keys.SelectedMeterItem.Meter);
                editor.Close();
            }
        }

        /// <summary>
        /// Opens the element's editor through its designer, checks that its selection mode box shows the other mode and
        /// picks the item at the index.
        /// </summary>
        private static void PickSelectionMode(StiComponent element, int pick)
        {
            var (report, _) = DashboardWith(element);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiElementEditorForm>().Single();
                var box = editor.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Stimulsoft.Controls.StiComboBox>().Single();
                Assert.Equal(1 - pick, box.SelectedIndex);
                box.SelectedIndex = pick;
                editor.Close();
            }
        }

        /// <summary>
        /// The list box's and tree view box's editors set the selection mode picked in their box (One or Multi), which the
        /// viewer's one-pick or multi-pick control follows.
        /// </summary>
        [Fact]
        public void TheListBoxAndTreeViewBoxEditorsSetTheSelectionModePicked()
        {
            var listBox = new Stimulsoft.Dashboard.Components.ListBox.StiListBoxElement();
            PickSelectionMode(listBox, 1);
            Assert.Equal(StiItemSelectionMode.Multiple, listBox.SelectionMode);

            var treeViewBox = new Stimulsoft.Dashboard.Components.TreeViewBox.StiTreeViewBoxElement();
            PickSelectionMode(treeViewBox, 0);
            Assert.Equal(StiItemSelectionMode.Single, treeViewBox.SelectionMode);
        }

        /// <summary>
        /// The date picker element's designer opens its editor; a date column dropped on its value list becomes the picker's value.
        /// </summary>
        [Fact]
        public void TheDatePickerDesignerOpensItsEditorWhereADateColumnBecomesItsValue()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.DatePicker.StiDatePickerElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiDatePickerElementEditorForm>().Single();
                DropColumn(designer, List(editor, "listBoxValues"), "Sales.Date");

                Assert.Equal("Sales.Date", element.ValueMeter.Expression);
                editor.Close();
            }
        }

        /// <summary>
        /// The pivot table element's designer opens its form; a column dropped on its rows list becomes a row of the pivot.
        /// </summary>
        [Fact]
        public void ThePivotTableDesignerOpensItsFormWhereAColumnBecomesARow()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.PivotTable.StiPivotTableElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiPivotTableElementDesignerForm>().Single();
                DropColumn(designer, List(editor, "listBoxRows"), "Sales.Region");

                Assert.Equal(new[] { "Sales.Region" }, element.Rows.Select(r => r.Expression));
                Assert.Empty(element.Columns);
                editor.Close();
            }
        }

        /// <summary>
        /// The editors of the indicator, the gauge and the table take a column dropped from the dictionary on their lists
        /// (the value list within the editor's window): the indicator's and the gauge's value sums it, the table gets it
        /// as its column.
        /// </summary>
        [Fact]
        public void TheIndicatorGaugeAndTableEditorsTakeAColumnDroppedOnTheirLists()
        {
            var indicator = new Stimulsoft.Dashboard.Components.Indicator.StiIndicatorElement();
            var gauge = new Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement();
            var (report, table) = DashboardWith(new StiTableElement());
            report.GetCurrentPage().Components.AddRange(new StiComponent[] { indicator, gauge });
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                foreach (var element in new StiComponent[] { indicator, gauge, table })
                {
                    Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                    Application.DoEvents();
                    var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiElementEditorForm>().Single();
                    var lists = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                    Assert.True(lists.Last().Top >= 0);
                    DropColumn(designer, lists.Last(), "Sales.Amount");
                    editor.Close();
                }
                Assert.Equal("Sum(Sales.Amount)", indicator.Value.Expression);
                Assert.Equal("Sum(Sales.Amount)", gauge.Value.Expression);
                Assert.Equal(new[] { "Sum(Sales.Amount)" }, table.Columns.Select(c => c.Expression));
            }
        }

        /// <summary>
        /// The text element's field menu (data sources, variables, measures) puts a measure picked in it into the element's
        /// text, where the editor shows it.
        /// </summary>
        [Fact]
        public void TheTextFieldMenuPutsAMeasureIntoTheElementsText()
        {
            var measure = new Stimulsoft.Dashboard.Components.Text.StiTextMeasureMeter { Expression = "Count()" };
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Text.StiTextElement());
            element.Measures.Add(measure);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTextElementEditorForm>().Single();
                var menu = new ButtonItem();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiTextFieldMenu(designer.Report, menu, editor, element).Create();
                menu.SubItems.Cast<BaseItem>().Single(i => i.Tag == measure).RaiseClick();

                Assert.Equal("{" + measure.GetUniqueName() + "}", element.Text);
                editor.Close();
            }
        }

        /// <summary>
        /// New Measure of the expression menu that the table editor hosts beside its expression box (made as the editor
        /// makes it on popup) adds a summed column to the table, which is redrawn at once (the report is changed).
        /// </summary>
        [Fact]
        public void TheTableEditorsHostedMenuAddsANewMeasureColumnToTheTable()
        {
            var (report, element) = DashboardWith(new StiTableElement(new RectangleD(0, 0, 300, 200)));
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTableElementEditorForm>().Single();
                var menu = (ButtonItem)typeof(Stimulsoft.Dashboard.Design.Editors.StiElementEditorForm)
                    .GetProperty("MenuExpression", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                typeof(ButtonItem).GetMethod("OnPopupOpen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new PopupOpenEventArgs() });
                report.IsModified = false;
                menu.SubItems.Cast<BaseItem>().Single(i => i.Text == Stimulsoft.Base.Localization.Loc.Get("Dashboard", "NewMeasure")).RaiseClick();

                Assert.Equal(new[] { "Sum()" }, element.Columns.Select(c => c.Expression));
                Assert.True(report.IsModified);
                editor.Close();
            }
        }

        /// <summary>
        /// The insert menu of the text editor's Insert button (made anew on each popup) lists the measure of a column dropped
        /// on the editor's list; picking it writes {Amount} into the text.
        /// </summary>
        [Fact]
        public void TheTextEditorsInsertMenuWritesThePickedMeasureIntoTheText()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Text.StiTextElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiTextElementEditorForm>().Single();
                DropColumn(designer, editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().Single(), "Sales.Amount");
                var menu = editor.Controls.OfType<ContextMenuBar>().SelectMany(b => b.Items.Cast<BaseItem>()).OfType<ButtonItem>().Single(i => i.Name == "menuInsert");
                typeof(ButtonItem).GetMethod("OnPopupOpen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new PopupOpenEventArgs() });
                menu.SubItems.Cast<BaseItem>().Single(i => i.Text == "Amount").RaiseClick();

                Assert.Equal("{Amount}", element.Text);
                editor.Close();
            }
        }

        /// <summary>
        /// The chart element's designer opens its editor; a number column dropped on its values becomes a summed value, a
        /// text column dropped on its arguments an argument.
        /// </summary>
        [Fact]
        public void TheChartDesignerOpensItsEditorWhereColumnsBecomeValuesAndArguments()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Chart.StiChartElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiChartElementEditorForm>().Single();
                var lists = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                DropColumn(designer, lists[2], "Sales.Amount");
                DropColumn(designer, lists[1], "Sales.Region");

                Assert.Equal(new[] { "Sum(Sales.Amount)" }, element.Values.Select(v => v.Expression));
                Assert.Equal(new[] { "Sales.Region" }, element.Arguments.Select(a => a.Expression));
                editor.Close();
            }
        }

        /// <summary>
        /// The image element's designer opens its editor; a column picked in its image menu becomes the image's hyperlink.
        /// </summary>
        [Fact]
        public void TheImageDesignerOpensItsEditorWhoseMenuBindsTheImageToAColumn()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Image.StiImageElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiImageElementEditorForm>().Single();
                var menu = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiImageExpressionMenu(menu, editor.Controls.OfType<TextBox>().Single(), editor, null).CreateItems();
                var field = (ButtonItem)menu.SubItems[0];
                typeof(ButtonItem).GetMethod("OnPopupOpen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field, new object[] { new PopupOpenEventArgs() });
                field.SubItems.Cast<BaseItem>().Single(i => i.Text == "Region").RaiseClick();

                Assert.Equal("datacolumn://Sales.Region", element.ImageHyperlink);
                editor.Close();
            }
        }

        /// <summary>
        /// The online map element's designer opens its editor; New Field of its menu on the latitude list gives the map a
        /// latitude meter, and a column dropped on the location list becomes its location.
        /// </summary>
        [Fact]
        public void TheOnlineMapDesignerOpensItsEditorWhereItsMetersAreSet()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.OnlineMap.StiOnlineMapElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiOnlineMapElementEditorForm>().Single();
                var lists = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                var menu = new ButtonItem();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiOnlineMapExpressionMenu(menu, editor.Controls.OfType<Stimulsoft.Controls.StiMultiEditBox>().Single(), editor, lists.Last()).CreateItems();
                ((BaseItem)menu.SubItems[0]).RaiseClick();
                DropColumn(designer, lists[lists.Count - 3], "Sales.Region");

                Assert.NotNull(element.Latitude);
                Assert.Equal("Sales.Region", element.Location.Expression);
                editor.Close();
            }
        }

        /// <summary>
        /// The region map element's designer opens its editor; a column dropped on its key list becomes the map's key,
        /// New Field of its columns menu on the value list gives the map a value meter, and New Field of the box's menu on
        /// the name list a name meter.
        /// </summary>
        [Fact]
        public void TheRegionMapDesignerOpensItsEditorWhereItsKeyAndValueAreSet()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiRegionMapElementEditorForm>().Single();
                var columns = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Editors.RegionMap.StiRegionMapDataControl>().Single().ColumnsControl;
                var lists = columns.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                DropColumn(designer, lists[4], "Sales.Region");
                var menu = new ButtonItem();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiRegionMapColumnsExpressionMenu(menu, editor.Controls.OfType<TextBox>().Single(), editor, lists[2]).CreateItems();
                ((BaseItem)menu.SubItems[0]).RaiseClick();
                var boxMenu = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
                new Stimulsoft.Dashboard.Design.Editors.Menu.StiRegionMapExpressionMenu(boxMenu, editor.Controls.OfType<TextBox>().Single(), editor, lists[3]).CreateItems();
                ((BaseItem)boxMenu.SubItems[0]).RaiseClick();

                Assert.Equal("Sales.Region", element.KeyMeter.Expression);
                Assert.NotNull(element.ValueMeter);
                Assert.NotNull(element.NameMeter);
                editor.Close();
            }
        }
            /// <summary>
        /// A click on the selected key of the region map's key list, which holds the focus, after a column was dropped on its
        /// value list, makes the key list the one the expression box and the menus serve: the box shows the key's expression.
        /// </summary>
        [Fact]
        public void AClickOnTheRegionMapsFocusedKeyListMakesTheBoxShowTheKey()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiRegionMapElementEditorForm>().Single();
                var columns = editor.Controls.OfType<Stimulsoft.Dashboard.Design.Editors.RegionMap.StiRegionMapDataControl>().Single().ColumnsControl;
                var lists = columns.Controls.OfType<Stimulsoft.Dashboard.Design.Controls.StiMeterListBox>().ToList();
                DropColumn(designer, lists[4], "Sales.Region");
                lists[4].Focus();
                Application.DoEvents();
                DropColumn(designer, lists[2], "Sales.Amount");
                Mouse(lists[4], "OnMouseDown", 10, lists[4].ItemHeight / 2);

                var box = (Control)typeof(Stimulsoft.Dashboard.Design.Editors.StiElementEditorForm)
                    .GetProperty("TextBoxField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                Assert.Equal("Sales.Region", box.Text);
                editor.Close();
            }
        }

        /// <summary>
        /// The shape element's designer opens its editor; a border size set there is the shape's.
        /// </summary>
        [Fact]
        public void TheShapeDesignerOpensItsEditorWhereTheBorderSizeIsSet()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Shape.StiShapeElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiShapeElementEditorForm>().Single();
                editor.Controls.OfType<NumericUpDown>().Single().Value = 3;

                Assert.Equal(3f, element.Size);
                Assert.Equal("StiRectangleShapeType", editor.Controls.OfType<ComboBox>().Single().SelectedItem.GetType().Name);
                editor.Close();
            }
        }

        /// <summary>
        /// The interaction designer opens the interaction editor of a progress element, which shows the element's interaction.
        /// </summary>
        [Fact]
        public void TheInteractionDesignerOpensTheElementsInteraction()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Progress.StiProgressElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                new Stimulsoft.Dashboard.Design.Designers.StiElementInteractionDesigner(designer).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiElementInteractionEditorForm>().Single();
                Assert.NotNull(element.DashboardInteraction);
                Assert.Same(element.DashboardInteraction, editor.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single().SelectedObject);
                editor.Close();
            }
        }

        /// <summary>
        /// The Home tab's Interaction button opens the interaction editor of the selected chart element, which shows the
        /// chart's interaction.
        /// </summary>
        [Fact]
        public void TheInteractionButtonOpensTheInteractionEditorOfTheSelectedElement()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Chart.StiChartElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                element.Select();
                designer.RibbonDesignerUserControl.biInteraction.RaiseClick();
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiElementInteractionEditorForm>().Single();
                Assert.Same(element.DashboardInteraction, editor.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single().SelectedObject);
                editor.Close();
            }
        }

        /// <summary>
        /// The interaction editor's OnClick drop-down lists each choice once (DrillDown is also named JumpToDrillDownPage).
        /// </summary>
        [Fact]
        public void TheInteractionEditorListsEachOnClickChoiceOnce()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Chart.StiChartElement());
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                element.Select();
                designer.RibbonDesignerUserControl.biInteraction.RaiseClick();
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiElementInteractionEditorForm>().Single();
                var grid = editor.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var onClick = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(i => i.Label == "OnClick");
                var values = onClick.PropertyDescriptor.Converter.GetStandardValues((System.ComponentModel.ITypeDescriptorContext)onClick);
                editor.Close();

                Assert.Equal("None, ShowDashboard, OpenHyperlink, ApplyFilter, DrillDown", string.Join(", ", values.Cast<object>()));
            }
        }

        /// <summary>
        /// The indicator's conditions editor (its Conditions property) opens the conditions form, whose Add gives the
        /// indicator a condition.
        /// </summary>
        [Fact]
        public void TheIndicatorConditionsEditorAddsACondition()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Indicator.StiIndicatorElement());
            ModalDialog.Run<Stimulsoft.Dashboard.Design.Editors.Indicator.StiIndicatorElementConditionsEditorForm, object>(
                () => new Stimulsoft.Dashboard.Design.Components.StiIndicatorConditionsEditor().EditValue(new EditorContext(element, null), null, null),
                f =>
                {
                    var buttons = f.Controls.OfType<Panel>().Single().Controls.OfType<Button>().ToList();
                    buttons.Single(b => b.Text == "Add").PerformClick();
                    buttons.Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                });

            Assert.Single(element.IndicatorConditions);
        }
            /// <summary>
        /// Conditions of the designer (a chart element with a value selected) open the chart's conditions form, whose Add and OK give the
        /// chart a condition.
        /// </summary>
        [Fact]
        public void TheConditionsCommandOpensTheChartsConditionsForm()
        {
            var (report, element) = DashboardWith(new Stimulsoft.Dashboard.Components.Chart.StiChartElement());
            element.Values.Add(new Stimulsoft.Dashboard.Components.Chart.StiValueChartMeter("Sum(Sales.Amount)", "Amount", StiChartSeriesType.ClusteredColumn));
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.SelectedObject = element;
                ModalDialog.Run<Stimulsoft.Dashboard.Design.Editors.Chart.StiChartElementConditionEditorForm, bool>(
                    () => { StiActions.Style.InvokeConditions(designer); return true; },
                    f =>
                    {
                        ((ButtonItem)f.GetType().GetField("buttonAdd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).RaiseClick();
                        ((Button)f.GetType().GetField("buttonOk", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                    });

                Assert.Single(element.ChartConditions);
            }
        }

        /// <summary>
        /// A new dashboard over the "Sales" rows (region, amount) in the designer window.
        /// </summary>
        private static StiRibbonDesigner SalesDesigner()
        {
            var report = StiReport.CreateNewDashboard();
            var table = new System.Data.DataTable("Sales");
            table.Columns.Add("Region", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add("South", 25m);
            report.RegData(table);
            report.Dictionary.Synchronize();
            return new StiRibbonDesigner(report);
        }

        /// <summary>
        /// Drags the dictionary's node of the item with the mouse to the point of the target.
        /// </summary>
        internal static void DragFromDictionary(StiDesignerControl designer, object tag, Control target, System.Drawing.Point point)
        {
            Stimulsoft.Report.Design.Panels.StiDictionaryPanelHelper.ActivatePanel(designer);
            var dictionary = Stimulsoft.Report.Design.Panels.StiDictionaryPanelService.GetService(designer).DictionaryControl;
            dictionary.tvData.Nodes[0].ExpandAll();
            dictionary.SelectNodeByTag(tag);
            dictionary.tvData.SelectedNode.EnsureVisible();
            Application.DoEvents();
            var bounds = dictionary.tvData.SelectedNode.Bounds;
            var tree = dictionary.tvData;
            // A press on the selected node of the focused tree would edit its name.
            tree.SelectedNode = tree.Nodes[0];
            DesignerDialogs.Drag(tree, new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2), target, point);
        }

        /// <summary>
        /// A data source dragged from the dictionary and dropped on the dashboard gives a table element of its default size.
        /// </summary>
        [Fact]
        public void ADataSourceDroppedOnTheDashboardGivesATableOfItsSize()
        {
            using (var form = SalesDesigner())
            {
                var designer = Show(form);
                DragFromDictionary(designer, designer.Report.Dictionary.DataSources["Sales"], designer.CurrentPageView.View, new System.Drawing.Point(100, 100));

                var table = designer.Report.GetCurrentPage().GetComponents().OfType<StiTableElement>().Single();
                Assert.Equal(new[] { "Sales.Region", "Sum(Sales.Amount)" }, table.GetMeters().Select(m => m.Expression));
                Assert.Equal(new SizeD(280, 280), table.ClientRectangle.Size);
            }
        }

        /// <summary>
        /// A column dragged from the dictionary and dropped on the dashboard gives its element, also when the X server is busy
        /// at the drop (as under load): under Mono the drop then comes in after the drag's loop has ended.
        /// </summary>
        [Fact]
        public void AColumnDroppedOnTheDashboardWhileTheServerIsBusyGivesItsElement()
        {
            using (var form = SalesDesigner())
            {
                var designer = Show(form);
                var dictionary = Stimulsoft.Report.Design.Panels.StiDictionaryPanelService.GetService(designer).DictionaryControl;
                // At the letting go what waits is drawn, then the server is held busy.
                dictionary.QueryContinueDrag += (s, e) => { if (e.Action == DragAction.Drop) { Application.DoEvents(); DesignerDialogs.HoldServer(500); } };
                DragFromDictionary(designer, designer.Report.Dictionary.DataSources["Sales"].Columns["Region"], designer.CurrentPageView.View, new System.Drawing.Point(100, 100));

                Assert.Equal("{Sales.Region}", designer.Report.GetCurrentPage().GetComponents().OfType<Stimulsoft.Dashboard.Components.Text.StiTextElement>().Single().Text);
            }
        }

        /// <summary>
        /// A column dragged from the dictionary and let go over the values of the chart's editor becomes the chart's value.
        /// (The drop is taken where the pointer stands in the designer's window and its data handed to the editor's list:
        /// Mono's drag here reaches no other window.)
        /// </summary>
        [Fact]
        public void AColumnDroppedOnTheChartsEditorBecomesItsValue()
        {
            using (var form = SalesDesigner())
            {
                var designer = Show(form);
                var element = new Stimulsoft.Dashboard.Components.Chart.StiChartElement();
                designer.Report.GetCurrentPage().Components.Add(element);
                Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(designer, element.GetType()).Design(element);
                Application.DoEvents();

                var editor = Application.OpenForms.OfType<Stimulsoft.Dashboard.Design.Editors.StiChartElementEditorForm>().Single();
                editor.Left = form.Right;
                var values = editor.GetType().GetProperty("ValuesListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                var view = designer.CurrentPageView.View;
                view.DragDrop += (s, e) => typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(values, new object[] { e });
                DragFromDictionary(designer, designer.Report.Dictionary.DataSources["Sales"].Columns["Amount"], view, new System.Drawing.Point(100, 100));

                Assert.Equal("Sum(Sales.Amount)", element.Values.Single().Expression);
                editor.Close();
            }
        }
    }
}
