using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Gauge;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The designer window's jobs through the ribbon designer as the designer program starts it.
    /// </summary>
    public class DesignerControlTests
    {
        public DesignerControlTests()
        {
            // A fault is thrown to the test instead of waiting in a message box.
            StiExceptionProvider.HideMessages = true;
        }

        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        private static StiDesignerControl Show(StiDesigner form)
        {
            form.Show();
            Application.DoEvents();
            return (StiDesignerControl)form.DesignerControl;
        }

        private static StiReport ReportWithTitle()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new RectangleD(1, 1, 3, 0.5)) { Name = "Title", Text = "Sales" });
            return report;
        }

        private static StiText Title(StiDesignerControl designer) =>
            designer.Report.GetCurrentPage().Components.OfType<StiText>().Single();

        private static IEnumerable<BaseItem> Items(BaseItem item) =>
            new[] { item }.Concat(item.SubItems.Cast<BaseItem>().SelectMany(Items));

        private static IEnumerable<BaseItem> Items(Control control) =>
            (control is RibbonBar bar ? bar.Items.Cast<BaseItem>().SelectMany(Items) : Enumerable.Empty<BaseItem>())
                .Concat(control.Controls.Cast<Control>().SelectMany(Items));

        /// <summary>
        /// Runs the command and answers the question of the message box it shows.
        /// </summary>
        private static void Answer(DialogResult answer, Action command)
        {
            var answered = false;
            EventHandler idle = (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null || answered) return;
                answered = true;
                box.DialogResult = answer;
            };
            Application.Idle += idle;
            try
            {
                command();
            }
            finally
            {
                Application.Idle -= idle;
            }
            Assert.True(answered);
        }

        private static void Mouse(Control view, string name, MouseButtons button, int x, int y)
        {
            // The tools read the pointer's place on the screen too.
            Cursor.Position = view.PointToScreen(new System.Drawing.Point(x, y));
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// Picks the component of the ribbon's Insert tab and draws it with the mouse on the page.
        /// </summary>
        private static StiComponent Draw<T>(StiDesignerControl designer, int x, int y, int width, int height) where T : StiComponent
        {
            designer.RibbonControl.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
            Items(designer.RibbonControl).OfType<ButtonItem>().First(b => b.Tag?.GetType() == typeof(T)).RaiseClick();

            var view = designer.CurrentPageView.View;
            Mouse(view, "OnMouseDown", MouseButtons.Left, x, y);
            Mouse(view, "OnMouseMove", MouseButtons.Left, x + width, y + height);
            Mouse(view, "OnMouseUp", MouseButtons.Left, x + width, y + height);
            return designer.Report.GetCurrentPage().GetComponents().OfType<T>().Last();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ANewReportShowsItsPage(bool ribbon)
        {
            // The older designer program starts the classic designer where the ribbon is switched off.
            var report = new StiReport();
            using (var form = ribbon ? new StiRibbonDesigner(report) : new StiDesigner(report))
            {
                var designer = Show(form);

                Assert.Same(report, designer.Report);
                Assert.Same(form, report.Designer);
                Assert.Same(report.Pages[0], designer.Report.GetCurrentPage());
                Assert.NotNull(designer.CurrentPageView);
            }
        }

        [Theory]
        [InlineData(".mrt")]
        [InlineData(".mrz")]
        [InlineData(".mrx")]
        public void AReportSavedInEachFormOpensAgainWithItsComponents(string extension)
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTests" + extension);
            var report = ReportWithTitle();
            report.Password = "secret";

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.ReportFileName = path;
                designer.ReportNeverSaved = false;
                Assert.True(StiActions.MainMenu.InvokeReportSave(designer));

                StiActions.MainMenu.InvokeReportNewBlank(designer);
                Assert.Empty(designer.Report.GetCurrentPage().Components);

                var opened = extension == ".mrx"
                    ? ModalDialog.Run<Stimulsoft.Controls.StiLoadPasswordForm, bool>(() => Open(designer, path), f =>
                    {
                        Field<Control>(f, "textBoxPassword").Text = "secret";
                        Field<Button>(f, "buttonOk").PerformClick();
                    })
                    : Open(designer, path);
                Assert.True(opened);

                Assert.Equal("Sales", Title(designer).Text.Value);
                Assert.Equal(path, designer.ReportFileName);
            }
            File.Delete(path);
        }

        /// <summary>
        /// Answering Yes to the save question keeps the report open when its file cannot be written.
        /// </summary>
        [Fact]
        public void TheSaveQuestionKeepsTheReportWhenItsFileCannotBeWritten()
        {
            // A folder stands where the file is to be written.
            var path = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mrt")).FullName;
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.ReportFileName = path;
                designer.ReportNeverSaved = false;
                designer.Report.IsModified = true;

                var keep = false;
                StiExceptionProvider.HideExceptions = true;
                try
                {
                    Answer(DialogResult.Yes, () => keep = designer.TestReportSave());
                }
                finally
                {
                    StiExceptionProvider.HideExceptions = false;
                }
                Assert.True(keep);
            }
            Directory.Delete(path);
        }

        /// <summary>
        /// Ctrl+S, pressed with the focus on the designer's page, runs the application menu's Save: the report, saved
        /// before under its name, is written there again.
        /// </summary>
        [Fact]
        public void CtrlSOnThePageSavesTheReport()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTestsCtrlS.mrt");
            File.Delete(path);
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.ReportFileName = path;
                designer.ReportNeverSaved = false;

                DesignerDialogs.PressCtrl(designer, 'S');

                Assert.True(File.Exists(path));
            }
            File.Delete(path);
        }

        [Fact]
        public void AReportOpenedIsAmongTheRecentFilesOfADesignerMadeAfterwards()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTestsRecent.mrt");
            ReportWithTitle().Save(path);

            using (var form = new StiRibbonDesigner(new StiReport()))
                Assert.True(Open(Show(form), path));

            // The next run of the program reads the list from its file.
            typeof(Stimulsoft.Base.RecentFiles.StiRecent).GetField("current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var item = Show(form).RibbonDesignerUserControl.biRecentFile01;
                Assert.True(item.Visible);
                Assert.Equal("&1. DesignerControlTestsRecent.mrt", item.Text);
                Assert.Equal(path, item.Tag);
            }
            File.Delete(path);
        }

        [Fact]
        public void TheClassicDesignerReadsBackThePanelLayoutSavedAtItsClose()
        {
            // The older designer program starts the classic designer; its layout is in a file of its own.
            var path = StiDesignerControl.GetDefaultDockingPanelsConfigPath();
            File.Delete(path);
            try
            {
                var form = new StiDesigner(new StiReport());
                StiDesignerControl.DockPanelClose(StiDictionaryPanelService.GetService(Show(form)));
                form.Close();

                using (form = new StiDesigner(new StiReport()))
                {
                    var designer = Show(form);
                    Assert.False(StiDictionaryPanelService.GetService(designer).DockingItem.Visible);
                    Assert.True(designer.MainMenu.Visible);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A click on each tab of the ribbon shows its panel under the tabs, each group as wide and high as its buttons.
        /// </summary>
        [Fact]
        public void EachRibbonTabShowsItsGroupsWithTheirButtonsUnderTheTabs()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var ribbon = Show(form).RibbonControl;
                foreach (var tab in ribbon.Items.OfType<RibbonTabItem>().Where(t => t.Panel != null).ToList())
                {
                    var x = tab.Bounds.X + tab.Bounds.Width / 2;
                    var y = tab.Bounds.Y + tab.Bounds.Height / 2;
                    Mouse(ribbon, "OnMouseDown", MouseButtons.Left, x, y);
                    Mouse(ribbon, "OnMouseUp", MouseButtons.Left, x, y);
                    Application.DoEvents();

                    Assert.True(tab.Panel.Visible && tab.Panel.Top >= tab.Bounds.Bottom, tab.Name);
                    foreach (var bar in tab.Panel.Controls.OfType<RibbonBar>().Where(b => b.Visible))
                        foreach (var item in bar.Items.Cast<BaseItem>().Where(i => i.Visible))
                            Assert.True(bar.ClientRectangle.Contains(item.Bounds), bar.Text + ": " + item.Name);
                }
            }
        }

        /// <summary>
        /// The Insert tab's Components drop-down lists each of its items once, and so does the gauges' drop-down of
        /// their own category beside it.
        /// </summary>
        [Fact]
        public void TheInsertTabsComponentsListEachItemOnce()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var ribbon = Show(form).RibbonControl;
                ribbon.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
                var components = Items(ribbon).OfType<ButtonItem>().Single(b => b.SubItems.Cast<BaseItem>().Any(i => i.Tag is StiText));
                var gauges = Items(ribbon).OfType<ButtonItem>().Single(b => b.SubItems.Cast<BaseItem>().Any(i => i.Text == "StiGaugeTypeBullet"));

                Assert.NotSame(components, gauges);
                foreach (var button in new[] { components, gauges })
                {
                    var texts = button.SubItems.Cast<BaseItem>().Select(i => i.Text).ToList();
                    Assert.Equal(texts.Distinct(), texts);
                }
            }
        }

        /// <summary>
        /// A chart and a gauge picked by their type in the Insert tab are drawn as that type: the chart with the series
        /// picked (a pie) in the area that series is drawn in, the gauge of the type picked.
        /// </summary>
        [Fact]
        public void AChartAndAGaugePickedByTheirTypeAreDrawnAsThatType()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                designer.RibbonControl.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
                var view = designer.CurrentPageView.View;
                foreach (var tag in new object[] { typeof(StiPieSeries), StiGaugeType.Bullet })
                {
                    typeof(BaseItem).GetMethod("InternalMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(
                        Items(designer.RibbonControl).OfType<ButtonItem>().First(b => Equals(b.Tag, tag)), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    Mouse(view, "OnMouseDown", MouseButtons.Left, 40, 40);
                    Mouse(view, "OnMouseMove", MouseButtons.Left, 240, 200);
                    Mouse(view, "OnMouseUp", MouseButtons.Left, 240, 200);
                }

                var components = designer.Report.GetCurrentPage().GetComponents();
                Assert.IsType<StiPieSeries>(components.OfType<StiChart>().Single().Series.Cast<object>().Single());
                Assert.IsType<StiPieArea>(components.OfType<StiChart>().Single().Area);
                Assert.Equal(StiGaugeType.Bullet, components.OfType<StiGauge>().Single().Type);
            }
        }

        /// <summary>
        /// The ribbon's layout chosen single-line, the Insert and Home tabs clicked, then classic chosen again: the Home
        /// tab's groups stand side by side, none over another.
        /// </summary>
        [Fact]
        public void TheRibbonsGroupsStandSideBySideAfterItsLayoutIsChangedAndBack()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var ribbon = Show(form).RibbonDesignerUserControl;
                ribbon.ribbonTypeSingleLine.RaiseClick();
                foreach (var tab in new[] { ribbon.ribbonTabInsert, ribbon.ribbonTabHome })
                {
                    Mouse(ribbon.RibbonControl, "OnMouseDown", MouseButtons.Left, tab.Bounds.X + 4, tab.Bounds.Y + 4);
                    Mouse(ribbon.RibbonControl, "OnMouseUp", MouseButtons.Left, tab.Bounds.X + 4, tab.Bounds.Y + 4);
                    Application.DoEvents();
                }
                ribbon.ribbonTypeClassic.RaiseClick();

                var bars = ribbon.ribbonPanelHome.Controls.OfType<RibbonBar>().Where(b => b.Visible).OrderBy(b => b.Left).ToList();
                Assert.All(bars.Skip(1).Zip(bars, (bar, before) => bar.Left >= before.Right), Assert.True);
            }
        }

        [Fact]
        public void TheBackStagesNewPageStartsABlankReport()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.Report.IsModified = false;
                var backStage = designer.GetRibbonApplicationButton().Tag;
                var items = Field<FlowLayoutPanel>(backStage, "reportFlowItems").Controls.Cast<Control>().ToList();
                Assert.Contains(items, i => i.Text == StiDesignerOptions.Wizards[0].ServiceName);

                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(items[0], new object[] { EventArgs.Empty });

                Assert.Empty(designer.Report.GetCurrentPage().Components);
            }
        }

        [Fact]
        public void TheRibbonDesignerWritesItsQuickAccessToolbarAtItsClose()
        {
            var path = StiDesignerControl.GetDefaultRibbonQatConfigPath();
            File.Delete(path);
            try
            {
                var form = new StiRibbonDesigner(new StiReport());
                Show(form);
                form.Close();

                Assert.Contains("biQuickReportSave", File.ReadAllText(path).Split(','));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SaveAsWritesTheFileNamedInItsDialogInTheFormOfItsExtension()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTestsSaveAs.mrx");
            File.Delete(path);

            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);

                // The file dialog (Mono's form of the save dialog) takes the name, then the password form of
                // an encrypted report the password.
                EventHandler idle = (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != form);
                    if (dialog is StiSavePasswordForm)
                    {
                        Field<Control>(dialog, "textBoxPassword").Text = "secret";
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                    else if (dialog?.GetType().Name == "DialogForm")
                    {
                        var controls = Controls(dialog).ToList();
                        controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                    }
                };
                Application.Idle += idle;
                try
                {
                    Assert.True(StiActions.MainMenu.InvokeReportSaveAs(designer));
                }
                finally
                {
                    Application.Idle -= idle;
                }

                Assert.Equal(path, designer.ReportFileName);
            }

            Assert.True(StiReport.IsEncryptedFile(path));
            var opened = new StiReport();
            opened.LoadEncryptedReport(path, "secret");
            Assert.Equal("Sales", opened.Pages[0].Components.OfType<StiText>().Single().Text.Value);
            File.Delete(path);
        }

        /// <summary>
        /// Save As under an upper-case .MRX name asks for the password, as the lower-case name does, and encrypts with it.
        /// </summary>
        [Fact]
        public void SaveAsUnderAnUpperCaseMrxNameAsksForThePassword()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTestsSaveAsUpper.MRX");
            File.Delete(path);

            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                EventHandler idle = (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != form);
                    if (dialog is StiSavePasswordForm)
                    {
                        Field<Control>(dialog, "textBoxPassword").Text = "secret";
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                    else if (dialog?.GetType().Name == "DialogForm")
                    {
                        var controls = Controls(dialog).ToList();
                        controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                    }
                };
                Application.Idle += idle;
                try
                {
                    Assert.True(StiActions.MainMenu.InvokeReportSaveAs(designer));
                }
                finally
                {
                    Application.Idle -= idle;
                }
            }

            var opened = new StiReport();
            opened.LoadEncryptedReport(path, "secret");
            Assert.Equal("Sales", opened.Pages[0].Components.OfType<StiText>().Single().Text.Value);
            File.Delete(path);
        }

        /// <summary>
        /// The open dialog's report-only Open (no designer) loads the template picked in its file dialog into the report.
        /// </summary>
        [Fact]
        public void OpenWithoutADesignerLoadsThePickedTemplate()
        {
            var path = Path.Combine(Path.GetTempPath(), "DesignerControlTestsOpenReport.mrt");
            ReportWithTitle().Save(path);
            var report = new StiReport();

            EventHandler idle = (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                var controls = Controls(dialog).ToList();
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            Application.Idle += idle;
            try
            {
                Assert.True(new StiReportOpenDialog().Open(report));
            }
            finally
            {
                Application.Idle -= idle;
                File.Delete(path);
            }

            Assert.Equal("Sales", report.Pages[0].Components.OfType<StiText>().Single().Text.Value);
        }

        /// <summary>
        /// The cloud open cancelled in its window leaves the report that is still open with its undo history.
        /// </summary>
        [Fact]
        public void TheCloudOpenCancelledKeepsTheUndoHistory()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.UndoRedoSave("Title");
                designer.Report.IsModified = false;

                Assert.False(ModalDialog.Run<Stimulsoft.Cloud.GoogleDocs.StiCloudDialogForm, bool>(
                    () => StiReportOpenGoogleDocsDialog.OpenReport(designer), f => Field<Button>(f, "buttonCancel").PerformClick()));
                Assert.True(designer.UndoRedo.CanUndo);
            }
        }

        private static IEnumerable<Control> Controls(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        private static bool Open(StiDesignerControl designer, string path)
        {
            var opening = StiActions.MainMenu.InvokeReportOpenAsync(designer, path);
            while (!opening.IsCompleted) Application.DoEvents();
            return opening.Result;
        }

        [Fact]
        public void TheToolboxDrawsABandAndATextInIt()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);

                var band = Draw<StiDataBand>(designer, 40, 120, 300, 60);
                var text = Draw<StiText>(designer, StiConvert.XToScreen(designer, band.Left) + 20, StiConvert.YToScreen(designer, band.Top) + 10, 100, 20);

                Assert.Same(band, text.Parent);
                Assert.False(string.IsNullOrEmpty(text.Name));
            }
        }

        /// <summary>
        /// Bands clicked in from the Insert tab start on grid lines below their title strips, so a text drawn from
        /// the first grid row of each band is that band's.
        /// </summary>
        [Fact]
        public void ATextDrawnFromTheFirstGridRowOfABandIsTheBands()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                var grid = designer.Report.GetCurrentPage().GridSize;
                foreach (var y in new[] { 120, 400 })
                {
                    var band = Draw<StiDataBand>(designer, 40, y, 0, 0);
                    Assert.Equal(Math.Round(band.Top / grid) * grid, band.Top, 6);
                    var text = Draw<StiText>(designer, StiConvert.XToScreen(designer, band.Left) + 20, StiConvert.YToScreen(designer, band.Top) + 2, 100, 10);
                    Assert.Same(band, text.Parent);
                }
            }
        }

        /// <summary>
        /// A report title clicked in below a data band docks above it (by its kind); a header clicked in on the data band's
        /// title strip docks above it and a footer clicked in below it stays below (by where they were drawn).
        /// </summary>
        [Fact]
        public void BandsClickedInTakeTheirPlaceByKindAndPosition()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                var data = Draw<StiDataBand>(designer, 40, 120, 0, 0);
                var title = Draw<StiReportTitleBand>(designer, 40, 400, 0, 0);
                var header = Draw<StiHeaderBand>(designer, 40, StiConvert.YToScreen(designer, data.Top) - 4, 0, 0);
                var footer = Draw<StiFooterBand>(designer, 40, 600, 0, 0);

                Assert.Equal(new StiComponent[] { title, header, data, footer }, designer.Report.GetCurrentPage().Components.ToArray());
                Assert.True(title.Bottom < header.Top && header.Bottom < data.Top && data.Bottom < footer.Top);
            }
        }

        [Fact]
        public void ThePropertyGridChangesThePropertyOfTheSelectedComponent()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.SelectedObject = Title(designer);
                designer.AddSelectedToPropertyGrid();

                var grid = StiPropertiesPanelService.GetService(designer).PropertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                var item = Items(root).First(i => i.PropertyDescriptor?.Name == "Name");
                item.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(object), typeof(string).MakeByRefType() }, null)
                    .Invoke(item, new object[] { "Header", null });

                Assert.Equal("Header", Title(designer).Name);
            }
        }

        [Fact]
        public void ADoubleClickOpensTheEditorThatTheComponentsDesignerNames()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                var view = designer.CurrentPageView.View;
                Action doubleClick = () => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { EventArgs.Empty });

                // A text: its designer opens the text editor, whose OK keeps the expression typed in.
                Title(designer).Select();
                ModalDialog.Run<Stimulsoft.Report.Design.Editors.StiSystemTextEditorForm, bool>(() => { doubleClick(); return true; }, f =>
                {
                    Field<Stimulsoft.Report.Design.Editors.StiCodeEditor>(f, "codeEditorExpression").Text = "Total sales";
                    Field<Button>(f, "buttonOk").PerformClick();
                });
                Assert.Equal("Total sales", Title(designer).Text.Value);
            }
        }

        /// <summary>
        /// The text editor of a text that shows a system variable opens on its System Variables tab and fills the tree
        /// of its Data Column tab as well (the data sources under the "No" entry), so that a column can be chosen there.
        /// </summary>
        [Fact]
        public void TheTextEditorOfASystemVariableListsTheDataSources()
        {
            var report = ReportWithTitle();
            var products = new Stimulsoft.Report.Dictionary.StiDataTableSource("Products", "Products");
            products.Columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn("Name", typeof(string)));
            report.Dictionary.DataSources.Add(products);
            report.Pages[0].Components.OfType<StiText>().Single().Text = "{PageNumber}";

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                Title(designer).Select();
                var onSystemVariables = false;
                var sources = new List<string>();
                ModalDialog.Run<Stimulsoft.Report.Design.Editors.StiSystemTextEditorForm, bool>(() =>
                {
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(designer.CurrentPageView.View, new object[] { EventArgs.Empty });
                    return true;
                }, f =>
                {
                    IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
                    onSystemVariables = Field<Stimulsoft.Controls.StiTabulator>(f, "TabControl").SelectedTab == Field<Stimulsoft.Controls.StiTabulatorPage>(f, "pageSystemVariables");
                    sources.AddRange(Nodes(Field<TreeView>(f, "treeViewDataColumn").Nodes)
                        .Select(n => (n.Tag as Stimulsoft.Report.Dictionary.StiDataSource)?.Name).Where(n => n != null));
                    f.DialogResult = DialogResult.Cancel;
                });

                Assert.True(onSystemVariables);
                Assert.Equal(new[] { "Products" }, sources);
                Assert.Equal("{PageNumber}", Title(designer).Text.Value);
            }
        }

        /// <summary>
        /// Each key typed in the text editor stays, also while the completion list that a letter opens is shown.
        /// </summary>
        [Fact]
        public void TheTextEditorKeepsEveryKeyTyped()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                Title(designer).Select();
                var typed = ModalDialog.Run<Stimulsoft.Report.Design.Editors.StiSystemTextEditorForm, string>(() =>
                {
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(designer.CurrentPageView.View, new object[] { EventArgs.Empty });
                    return Title(designer).Text.Value;
                }, f =>
                {
                    var editor = Field<Stimulsoft.Report.Design.Editors.StiCodeEditor>(f, "codeEditorExpression");
                    editor.Text = "";
                    DesignerDialogs.Type(editor.Editor, "sum of");
                    Field<Button>(f, "buttonOk").PerformClick();
                });
                Assert.Equal("sum of", typed);
            }
        }

        /// <summary>
        /// A press on a category of the Insert tab (Cross-bands) whose menu is closed with no choice leaves no component
        /// to create: a press on the page then goes to the select tool, and a component picked next is drawn.
        /// </summary>
        [Fact]
        public void AfterACategoryClosedWithNoChoiceTheNextComponentIsDrawn()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                designer.RibbonControl.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
                Items(designer.RibbonControl).OfType<ButtonItem>().First(b => b.Tag?.GetType() == typeof(StiText)).RaiseClick();
                var crossBands = Items(designer.RibbonControl).OfType<ButtonItem>().First(b => b.SubItems.OfType<ButtonItem>().Any(i => i.Tag is StiCrossDataBand));
                typeof(BaseItem).GetMethod("InternalMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(crossBands, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                crossBands.Expanded = false;

                var view = designer.CurrentPageView.View;
                Mouse(view, "OnMouseDown", MouseButtons.Left, 60, 60);
                Mouse(view, "OnMouseUp", MouseButtons.Left, 60, 60);
                Assert.Same(designer.SelectTool, designer.CurrentTool);

                Draw<StiText>(designer, 40, 40, 120, 30);
                Assert.Single(designer.Report.GetCurrentPage().GetComponents().OfType<StiText>());
            }
        }

        /// <summary>
        /// The toolbox setup opened from the Insert tab and cancelled puts the toolbox back and shows the Insert tab again.
        /// </summary>
        [Fact]
        public void TheToolboxSetupCancelledLeavesTheInsertTab()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);
                designer.RibbonControl.Items.OfType<RibbonTabItem>().Single(t => t.Name == "ribbonTabInsert").Select();
                Items(designer.RibbonControl).OfType<ButtonItem>().First(b => b.Text == Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "SetupToolbox")).RaiseClick();
                var setup = Application.OpenForms.OfType<Stimulsoft.Report.Design.Toolbars.StiComponentsToolboxForm>().Single();
                Field<Button>(setup, "buttonCancel").PerformClick();
                Application.DoEvents();

                Assert.Equal("ribbonTabInsert", designer.RibbonControl.SelectedRibbonTabItem.Name);
            }
        }

        /// <summary>
        /// Hands each key to the key processing of the controls (PreProcessMessage) before it is dispatched, as the
        /// program's message loop (Application.Run) does and Application.DoEvents does not under Mono.
        /// </summary>
        private sealed class KeyProcessing : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m) =>
                m.Msg == 0x100 && Control.FromChildHandle(m.HWnd) is Control control && control.PreProcessMessage(ref m);
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V pressed on the page copy the selected component and paste a copy; Ctrl+Z takes the paste back
        /// and Ctrl+Y does it again, pressed where the designer puts the keyboard after an undo (the page view).
        /// </summary>
        [Fact]
        public void TheClipboardAndUndoKeysWorkOnThePage()
        {
            var keys = new KeyProcessing();
            Application.AddMessageFilter(keys);
            try
            {
                using (var form = new StiRibbonDesigner(ReportWithTitle()))
                {
                    var designer = Show(form);
                    Func<int> texts = () => designer.Report.GetCurrentPage().GetComponents().OfType<StiText>().Count();
                    Title(designer).Select();

                    DesignerDialogs.PressCtrl(designer.CurrentPageView.View, 'C');
                    DesignerDialogs.PressCtrl(designer.CurrentPageView.View, 'V');
                    Assert.Equal(2, texts());
                    DesignerDialogs.PressCtrl(designer.CurrentPageView, 'Z');
                    Assert.Equal(1, texts());
                    DesignerDialogs.PressCtrl(designer.CurrentPageView, 'Y');
                    Assert.Equal(2, texts());
                }
            }
            finally
            {
                Application.RemoveMessageFilter(keys);
            }
        }

        /// <summary>
        /// Ctrl+Z pressed in the dictionary's tree, where a drop from it leaves the keyboard, takes the dropped column back,
        /// and Ctrl+Y there does it again.
        /// </summary>
        [Fact]
        public void TheUndoKeysWorkInTheDictionaryAfterADrop()
        {
            var keys = new KeyProcessing();
            Application.AddMessageFilter(keys);
            try
            {
                var report = new StiReport();
                var band = BandOverOrders(report);
                using (var form = new StiRibbonDesigner(report))
                {
                    var designer = Show(form);
                    Func<int> dropped = () => designer.Report.GetCurrentPage().GetComponents().OfType<StiText>().Count(t => t.Text.Value == "{orders.Amount}");
                    var rect = StiViewControl.GetComponentRect(band);
                    DashboardDesignerTests.DragFromDictionary(designer, report.Dictionary.DataSources["orders"].Columns["Amount"],
                        designer.CurrentPageView.View, new System.Drawing.Point(rect.X + 40, rect.Y + 10));
                    var tree = StiDictionaryPanelService.GetService(designer).DictionaryControl.tvData;
                    Assert.Equal(1, dropped());

                    DesignerDialogs.PressCtrl(tree, 'Z');
                    Assert.Equal(0, dropped());
                    DesignerDialogs.PressCtrl(tree, 'Y');
                    Assert.Equal(1, dropped());
                }
            }
            finally
            {
                Application.RemoveMessageFilter(keys);
            }
        }

        /// <summary>
        /// A right click on the tab strip opens the page tabs' menu, whose Show Code Tab adds the code tab with the report's
        /// script.
        /// </summary>
        [Fact]
        public void TheTabStripsMenuShowsTheCodeTab()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                var menu = Field<ButtonItem>(designer, "cmPageContextMenu");
                var opened = false;
                menu.PopupOpen += (s, e) => opened = true;
                Mouse(Field<Control>(designer, "TabControl"), "OnMouseUp", MouseButtons.Right, 5, 5);
                menu.ClosePopup();
                Assert.True(opened);

                var showCodeTab = Field<ButtonItem>(designer, "ciShowCodeTab");
                // The menu shows the code tab where it is not shown (the choice is kept in the settings between runs).
                if (designer.PageCodeIndex != -1) showCodeTab.RaiseClick();
                showCodeTab.RaiseClick();
                try
                {
                    var tabs = Field<Stimulsoft.Controls.StiTabControl>(designer, "TabControl");
                    tabs.SelectedTabIndex = designer.PageCodeIndex;
                    Assert.Contains("public class Report", tabs.SelectedTab.Controls.OfType<StiDesignerCodeControl>().Single().Editor.Text);
                }
                finally
                {
                    if (designer.PageCodeIndex != -1) showCodeTab.RaiseClick();
                }
            }
        }

        /// <summary>
        /// The code editor's Go to Line dialog: a line typed and confirmed with OK closes it with OK and that line.
        /// </summary>
        [Fact]
        public void GoToLineClosesWithOkAndTheTypedLine()
        {
            using (var form = new Stimulsoft.Report.Design.Intellisense.StiGotoForm(1, 4))
            {
                form.Show();
                Field<Stimulsoft.Controls.StiTextBox>(form, "textBoxLine").Text = "3";
                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                form.Close();
                Assert.Equal(3, form.SelectedLine);
            }
        }

        /// <summary>
        /// Completion in the code editor follows a self-referencing relation: Employees.Manager is an Employees row.
        /// </summary>
        [Fact]
        public void CompletionFollowsASelfReferencingRelation()
        {
            var report = new StiReport();
            var employees = new Stimulsoft.Report.Dictionary.StiDataTableSource("Employees", "Employees");
            employees.Columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn("Id", typeof(int)));
            employees.Columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn("ManagerId", typeof(int)));
            employees.Columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn("Name", typeof(string)));
            report.Dictionary.DataSources.Add(employees);
            report.Dictionary.Relations.Add(new Stimulsoft.Report.Dictionary.StiDataRelation("Manager", employees, employees,
                new[] { "Id" }, new[] { "ManagerId" }));

            var context = new Stimulsoft.Report.Design.Intellisense.StiReportCodeContext(report);
            Assert.Equal(typeof(string), context.GetColumnType("Employees.Manager.Name"));
            Assert.NotNull(context.GetMembersOf("Employees.Manager"));
        }

        /// <summary>
        /// An event of a component, edited from the property grid, opens the event editor: the script typed in its code
        /// editor becomes the event's.
        /// </summary>
        [Fact]
        public void TheGridEditsAnEventInTheCodeEditor()
        {
            var text = ReportWithTitle().Pages[0].Components.OfType<StiText>().Single();
            var property = TypeDescriptor.GetProperties(text)["ClickEvent"];
            var context = new EditorContext(text, property);
            var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(context));

            ModalDialog.Run<Stimulsoft.Report.Design.Editors.StiEventEditorForm, object>(
                () => editor.EditValue(context, new System.ComponentModel.Design.ServiceContainer(), text.ClickEvent), f =>
                {
                    Field<Stimulsoft.Report.Design.Editors.StiCodeEditor>(f, "codeEditor").Text = "Title.Text = \"Hi\";";
                    Field<Button>(f, "btOk").PerformClick();
                });
            Assert.Equal("Title.Text = \"Hi\";", text.ClickEvent.Script);
        }

        private static IEnumerable<GridItem> Items(GridItem item) =>
            new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        [Fact]
        public void UndoTakesBackAnEditAndRedoDoesItAgain()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                designer.SelectedObject = Title(designer);

                StiActions.Clipboard.InvokeDelete(designer);
                Assert.Empty(designer.Report.GetCurrentPage().Components);

                StiActions.Clipboard.InvokeUndo(designer);
                Assert.Equal("Sales", Title(designer).Text.Value);

                StiActions.Clipboard.InvokeRedo(designer);
                Assert.Empty(designer.Report.GetCurrentPage().Components);
            }
        }

        [Fact]
        public void CopyCutPasteAndDeleteGoThroughTheClipboard()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);
                var page = designer.Report.GetCurrentPage();
                designer.SelectedObject = Title(designer);

                StiActions.Clipboard.InvokeCopy(designer);
                StiActions.Clipboard.InvokePaste(designer);
                Assert.Equal(2, page.Components.OfType<StiText>().Count());
                Assert.Equal(1, page.Components.OfType<StiText>().Select(t => t.Name).Distinct().Count() - 1);

                StiActions.Clipboard.InvokeCut(designer);
                Assert.Single(page.Components);
                StiActions.Clipboard.InvokePaste(designer);
                Assert.Equal(2, page.Components.Count);

                StiActions.Clipboard.InvokeSelectAll(designer);
                Assert.Equal(2, page.GetSelectedComponents().Count);
                StiActions.Clipboard.InvokeDelete(designer);
                Assert.Empty(page.Components);
            }
        }

        [Fact]
        public void ZoomChangesTheScaleOfThePage()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);

                StiActions.Zoom.SetZoomPageWidth(designer);
                var pageWidth = designer.Report.Info.Zoom;
                Assert.NotEqual(1, pageWidth);

                StiActions.Zoom.SetZoom100(designer);
                Assert.Equal(1, designer.Report.Info.Zoom);
                Assert.Equal(1, designer.Report.GetCurrentPage().Zoom);
            }
        }

        [Fact]
        public void PagesAreAddedSetUpAndDeleted()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
            {
                var designer = Show(form);

                StiActions.MainMenu.InvokePageNew(designer);
                Assert.Equal(2, designer.Report.Pages.Count);
                Assert.Same(designer.Report.Pages[1], designer.Report.GetCurrentPage());

                ModalDialog.Run<StiPageSetupForm, bool>(() => { StiActions.MainMenu.InvokePageSetup(designer); return true; }, f =>
                {
                    Field<RadioButton>(f, "radioLandscape").Checked = true;
                    Field<Button>(f, "buttonOk").PerformClick();
                });
                Assert.Equal(StiPageOrientation.Landscape, designer.Report.Pages[1].Orientation);

                Answer(DialogResult.Yes, () => StiActions.MainMenu.InvokePageDelete(designer));
                Assert.Single(designer.Report.Pages);
            }
        }

        [Fact]
        public void ThePreviewTabRendersTheReportInTheViewer()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);

                designer.RibbonControl.SelectedRibbonTabItem = designer.GetRibbonViewerTab();
                Application.DoEvents();

                var viewer = designer.DesignerPreviewControl;
                Assert.True(viewer.Visible);
                Assert.Single(viewer.ViewerControl.Report.RenderedPages);
                Assert.Contains(viewer.ViewerControl.Report.RenderedPages[0].Components.OfType<StiText>(), t => t.Text.Value == "Sales");
            }
        }

        /// <summary>
        /// The Preview tab of a report with a dashboard (named as the report) shows it in the viewer of dashboards, which
        /// draws its elements with their data; the trial notice of that viewer is closed as its user closes it.
        /// </summary>
        [Fact]
        public void ThePreviewTabOfADashboardShowsTheDashboardViewer()
        {
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region", typeof(string));
            sales.Columns.Add("Amount", typeof(decimal));
            sales.Rows.Add("North", 10m);
            sales.Rows.Add("South", 30m);
            var report = new StiReport { ReportName = "Orchard" };
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            var dashboard = new Stimulsoft.Dashboard.Components.StiDashboard { Name = "Orchard" };
            report.Pages.Add(dashboard);
            var table = new Stimulsoft.Dashboard.Components.Table.StiTableElement { Name = "Table1", Width = 300, Height = 200 };
            table.Columns.Add(new Stimulsoft.Dashboard.Components.Table.StiDimensionColumn("Sales.Region", "Region"));
            dashboard.Components.Add(table);

            var noticeClosed = false;
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.OfType<Stimulsoft.Dashboard.Viewer.Trial.StiUsingTrialVersionForm>().ToList().ForEach(n =>
            {
                n.AcceptButton.PerformClick();
                noticeClosed = true;
            });
            closer.Start();
            try
            {
                using (var form = new StiRibbonDesigner(report))
                {
                    var designer = Show(form);
                    designer.RibbonControl.SelectedRibbonTabItem = designer.GetRibbonViewerTab();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < 1000 || !noticeClosed && watch.Elapsed.TotalSeconds < 6)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }

                    var viewers = All(designer.DesignerPreviewControl.ViewerControl).ToList();
                    Assert.False(viewers.OfType<Stimulsoft.Report.Viewer.StiViewerControl>().Single().Visible);
                    var viewer = viewers.OfType<Stimulsoft.Dashboard.Viewer.StiDashboardViewerControl>().Single();
                    Assert.True(viewer.Visible);
                    var grid = All(viewer).OfType<Stimulsoft.Dashboard.Viewer.Controls.Table.StiTableViewControl>().Single();
                    Assert.Equal(2, grid.Rows.Count);
                }
            }
            finally
            {
                closer.Dispose();
            }
        }

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void TheCodeTabShowsTheScriptWhichCompiles()
        {
            using (var form = new StiRibbonDesigner(ReportWithTitle()))
            {
                var designer = Show(form);

                // The code tab is shown from the menu of the tabs (a setting kept for the next start).
                var showCodeTab = Field<ButtonItem>(designer, "ciShowCodeTab");
                var hidden = designer.PageCodeIndex == -1;
                if (hidden) showCodeTab.RaiseClick();
                designer.TabControl.SelectedTabIndex = designer.PageCodeIndex;
                Application.DoEvents();

                Assert.Contains("Title", designer.Report.Script);
                designer.Report.Compile();
                Assert.NotNull(designer.Report.CompiledReport);
                if (hidden) showCodeTab.RaiseClick();
            }
        }

        /// <summary>
        /// A double click on a control of a report form opens the event editor on the control's default event (its
        /// Click, which the dialog raises); OK writes the script typed into the event.
        /// </summary>
        [Fact]
        public void ADoubleClickOnAControlOfAFormOpensItsClickEventInTheEventEditor()
        {
            var report = new StiReport();
            var dialog = new Stimulsoft.Report.Dialogs.StiForm(report) { Name = "Form1" };
            var button = new Stimulsoft.Report.Dialogs.StiButtonControl(new RectangleD(1, 1, 2, 0.6)) { Name = "ButtonOk", Text = "OK" };
            dialog.Components.Add(button);
            report.Pages.Clear();
            report.Pages.Add(dialog);

            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                var view = designer.CurrentPageView.View;
                // A form is shown without margins.
                int x = (int)(dialog.Unit.ConvertToHInches(button.Left) * dialog.Zoom) + 10, y = (int)(dialog.Unit.ConvertToHInches(button.Top) * dialog.Zoom) + 5;
                Mouse(view, "OnMouseDown", MouseButtons.Left, x, y);
                Mouse(view, "OnMouseUp", MouseButtons.Left, x, y);

                ModalDialog.Run<Stimulsoft.Report.Design.Editors.StiEventEditorForm, bool>(() =>
                {
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
                    return true;
                }, editor =>
                {
                    Field<Control>(editor, "codeEditor").Text = "Form1.Close(System.Windows.Forms.DialogResult.OK);";
                    Field<Button>(editor, "btOk").PerformClick();
                });

                var edited = designer.Report.Pages[0].Components.OfType<Stimulsoft.Report.Dialogs.StiButtonControl>().Single();
                Assert.Equal("Form1.Close(System.Windows.Forms.DialogResult.OK);", edited.ClickEvent.Script);
            }
        }

        /// <summary>
        /// A double click on a math formula (its designer, which the component names) opens the formula's editor beside
        /// it; OK writes the LaTeX typed in its editor back to the component.
        /// </summary>
        [Fact]
        public void TheMathFormulasDesignerOpensItsEditorAndOkWritesTheFormula()
        {
            var report = new StiReport();
            var formula = new StiMathFormula(new RectangleD(1, 1, 3, 1)) { Name = "MathFormula1", LaTexExpression = "x" };
            report.Pages[0].Components.Add(formula);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                formula.Select();
                designer.DesignSelectedComponent();

                var editor = Assert.IsType<Stimulsoft.Report.Design.Components.StiMathFormulaEditorForm>(Stimulsoft.Report.Design.Inplace.StiInplaceDesigner.EditorForm);
                Assert.True(editor.Visible);
                var text = Field<Stimulsoft.Report.Design.Editors.StiCodeEditor>(editor, "textBoxLaText");
                Assert.Equal("x", text.Text);
                text.Text = @"\frac{a}{b}";
                ((Button)editor.AcceptButton).PerformClick();

                Assert.Equal(@"\frac{a}{b}", formula.LaTexExpression);
                Assert.False(editor.Visible);
            }
        }

        /// <summary>
        /// A double click on a shape opens the shape's editor beside it; OK puts the border style and size chosen on its
        /// copy into the shape.
        /// </summary>
        [Fact]
        public void TheShapesDesignerOpensItsEditorAndOkSetsTheBorderChosen()
        {
            var report = new StiReport();
            var shape = new StiShape(new RectangleD(1, 1, 3, 1)) { Name = "Shape1" };
            report.Pages[0].Components.Add(shape);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                shape.Select();
                designer.DesignSelectedComponent();

                var editor = Assert.IsType<Stimulsoft.Report.Design.Components.StiShapeEditorForm>(Stimulsoft.Report.Design.Inplace.StiInplaceDesigner.EditorForm);
                Field<ComboBox>(editor, "comboBoxStyle").SelectedIndex = 1;
                Field<TextBox>(editor, "textBoxSize").Text = "3";
                Assert.Equal(StiPenStyle.Solid, shape.Style);
                ((Button)editor.AcceptButton).PerformClick();

                Assert.Equal(StiPenStyle.Dash, shape.Style);
                Assert.Equal(3f, shape.Size);
            }
        }

        /// <summary>
        /// A new report's page is Page1 on its tab (a new dashboard's Dashboard1).
        /// </summary>
        [Fact]
        public void ANewReportShowsItsPageAsPage1()
        {
            using (var form = new StiRibbonDesigner(new StiReport()))
                Assert.Equal("Page1", Show(form).TabControl.Controls[0].Text);

            Assert.Equal("Dashboard1", StiReport.CreateNewDashboard().Pages[0].Name);
        }

        /// <summary>
        /// Bands made in code stand where code leaves them (at the top); the designer shows them one under another.
        /// </summary>
        [Fact]
        public void BandsMadeInCodeStandOneUnderAnotherInTheDesigner()
        {
            var report = new StiReport();
            var bands = new StiBand[] { new StiHeaderBand { Height = 1 }, new StiDataBand { Height = 1 }, new StiFooterBand { Height = 1 } };
            report.Pages[0].Components.AddRange(bands);
            using (var form = new StiRibbonDesigner(report))
            {
                Show(form);
                // Each below the title strip that the designer shows above it.
                Assert.Equal(new[] { 0d, 1d, 2d }, bands.Select((b, i) => Math.Round(b.Top - (i + 1) * b.HeaderSpace, 6)));
            }
        }

        /// <summary>
        /// A band's height typed in the property grid, or dragged by its bottom handle, moves the band below it down.
        /// </summary>
        [Fact]
        public void ABandsHeightChangedInTheGridOrByMouseMovesTheBandBelowIt()
        {
            var report = new StiReport();
            var first = new StiDataBand { Name = "DataBand1", Height = 2 };
            var second = new StiDataBand { Name = "DataBand2", Height = 1 };
            report.Pages[0].Components.AddRange(new StiBand[] { first, second });
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.SelectedObject = first;
                designer.AddSelectedToPropertyGrid();
                var grid = StiPropertiesPanelService.GetService(designer).PropertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                var item = Items(root).First(i => i.PropertyDescriptor?.Name == "Height");
                item.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(object), typeof(string).MakeByRefType() }, null)
                    .Invoke(item, new object[] { 2.1, null });
                Assert.Equal(first.Bottom + second.HeaderSpace, second.Top, 6);
                grid.SelectedGridItem = item;

                var view = designer.CurrentPageView.View;
                var rect = StiViewControl.GetComponentRect(first);
                Mouse(view, "OnMouseDown", MouseButtons.Left, rect.X + rect.Width / 2, rect.Bottom);
                Mouse(view, "OnMouseMove", MouseButtons.Left, rect.X + rect.Width / 2, rect.Bottom + 40);
                Mouse(view, "OnMouseUp", MouseButtons.Left, rect.X + rect.Width / 2, rect.Bottom + 40);
                Assert.True(first.Height > 2.1);
                Assert.Equal(first.Bottom + second.HeaderSpace, second.Top, 6);
                // The grid shows the new height at once (its text box of the selected Height too).
                Assert.Equal(first.Height.ToString(), Controls(grid).OfType<TextBox>().First().Text);
            }
        }

        /// <summary>
        /// A click on a band that holds a text selects the band alone (the grid shows it), and a drag moves the text with it.
        /// </summary>
        [Fact]
        public void AClickOnABandSelectsItAloneAndADragMovesItsTextWithIt()
        {
            var report = new StiReport();
            var text = new StiText(new RectangleD(1, 0.5, 3, 1)) { Name = "Text1" };
            var data = new StiDataBand { Name = "DataBand1", Height = 2 };
            data.Components.Add(text);
            report.Pages[0].Components.Add(data);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                var view = designer.CurrentPageView.View;
                var rect = StiViewControl.GetComponentRect(data);
                Mouse(view, "OnMouseDown", MouseButtons.Left, rect.Right - 10, rect.Bottom - 5);
                Assert.Equal(new object[] { data }, designer.GetSelectedObjects());

                var top = data.Top;
                Mouse(view, "OnMouseMove", MouseButtons.Left, rect.Right - 10, rect.Bottom + 35);
                Mouse(view, "OnMouseUp", MouseButtons.Left, rect.Right - 10, rect.Bottom + 35);
                Assert.True(data.Top > top);
                Assert.Equal(new RectangleD(1, 0.5, 3, 1), text.ClientRectangle);
            }
        }

        private static StiDataBand BandOverOrders(StiReport report)
        {
            var table = new System.Data.DataTable("orders");
            table.Columns.Add("Fruit", typeof(string));
            table.Columns.Add("Amount", typeof(decimal));
            report.RegData(table);
            report.Dictionary.Synchronize();
            var band = new StiDataBand { Name = "DataBand1", Height = 2, DataSourceName = "orders" };
            band.Components.Add(new StiText(new RectangleD(0.2, 0.2, 2, 0.5)) { Name = "Text1", Text = "{orders.Fruit}" });
            report.Pages[0].Components.Add(band);
            return band;
        }

        /// <summary>
        /// A text dragged with the mouse from the page into a data band becomes the band's, and dragged out again the page's.
        /// </summary>
        [Fact]
        public void ATextMovedIntoABandIsTheBandsAndMovedOutThePagesAgain()
        {
            var report = new StiReport();
            var band = BandOverOrders(report);
            var text = new StiText(new RectangleD(1, 10, 2, 0.5)) { Name = "Text2" };
            report.Pages[0].Components.Add(text);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                var view = designer.CurrentPageView.View;
                Action<System.Drawing.Point> drag = to =>
                {
                    var from = StiViewControl.GetComponentRect(text);
                    Mouse(view, "OnMouseDown", MouseButtons.Left, from.X + 5, from.Y + 5);
                    Mouse(view, "OnMouseMove", MouseButtons.Left, to.X + 5, to.Y + 5);
                    Mouse(view, "OnMouseUp", MouseButtons.Left, to.X + 5, to.Y + 5);
                };

                var inBand = StiViewControl.GetComponentRect(band);
                drag(new System.Drawing.Point(inBand.X + inBand.Width / 2, inBand.Y + 10));
                Assert.Same(band, text.Parent);
                Assert.Same(text, band.Components[1]);

                drag(new System.Drawing.Point(inBand.X + inBand.Width / 2, inBand.Bottom + 60));
                Assert.Same(report.Pages[0], text.Parent);
            }
        }

        /// <summary>
        /// A text of a band copied and pasted stands in the band, as its copy.
        /// </summary>
        [Fact]
        public void ATextPastedOverABandIsTheBands()
        {
            var report = new StiReport();
            var band = BandOverOrders(report);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.SelectedObject = band.Components[0];
                StiActions.Clipboard.InvokeCopy(designer);
                StiActions.Clipboard.InvokePaste(designer);

                Assert.Equal(new[] { "{orders.Fruit}", "{orders.Fruit}" }, band.Components.OfType<StiText>().Select(t => t.Text.Value));
                Assert.Single(report.Pages[0].Components);
            }
        }

        /// <summary>
        /// A column dragged from the dictionary onto a data band is a text of the column in the band.
        /// </summary>
        [Fact]
        public void AColumnDroppedOnABandIsATextOfTheColumnInTheBand()
        {
            var report = new StiReport();
            var band = BandOverOrders(report);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                var rect = StiViewControl.GetComponentRect(band);
                DashboardDesignerTests.DragFromDictionary(designer, report.Dictionary.DataSources["orders"].Columns["Amount"],
                    designer.CurrentPageView.View, new System.Drawing.Point(rect.X + 40, rect.Y + 10));

                Assert.Equal("{orders.Amount}", band.Components.OfType<StiText>().Last().Text.Value);
                Assert.Single(report.Pages[0].Components);
            }
        }

        /// <summary>
        /// CreateLabel ticked in the dictionary's options menu holds after the settings file is read again, as the
        /// designer's forms read it: a column dropped on a band then brings its label above its text.
        /// </summary>
        [Fact]
        public void CreateLabelTickedInTheDictionaryMenuGivesADroppedColumnItsLabel()
        {
            var report = new StiReport();
            var band = BandOverOrders(report);
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                var item = Field<ButtonItem>(StiDictionaryPanelService.GetService(designer), "itemCreateLabel");
                item.Checked = true;
                StiSettings.Load();
                var rect = StiViewControl.GetComponentRect(band);
                DashboardDesignerTests.DragFromDictionary(designer, report.Dictionary.DataSources["orders"].Columns["Amount"],
                    designer.CurrentPageView.View, new System.Drawing.Point(rect.X + 40, rect.Y + 30));
                item.Checked = false;

                var texts = band.Components.OfType<StiText>().ToList();
                Assert.True(texts.Single(t => t.Text.Value == "Amount").Bottom <= texts.Single(t => t.Text.Value == "{orders.Amount}").Top);
            }
        }

        /// <summary>
        /// Each band shows its title strip in the space left above it, a click on the strip selects the band, an
        /// empty text shows its markers when not selected, and Show Headers takes the strips and their space away.
        /// </summary>
        [Fact]
        public void BandsShowTheirTitleStripsAndShowHeadersHidesThem()
        {
            var report = new StiReport();
            var text = new StiText(new RectangleD(1, 0.5, 3, 1)) { Name = "Text1" };
            var data = new StiDataBand { Name = "DataBand1", Height = 2 };
            data.Components.Add(text);
            report.Pages[0].Components.AddRange(new StiBand[] { new StiHeaderBand { Height = 1 }, data, new StiFooterBand { Height = 1 } });
            using (var form = new StiRibbonDesigner(report))
            {
                var designer = Show(form);
                designer.Report.Info.ShowHeaders = true;
                var view = designer.CurrentPageView.View;
                Func<System.Drawing.Point> onStrip = () =>
                    new System.Drawing.Point(StiViewControl.GetComponentRect(data).Right - 10, StiViewControl.GetComponentRect(data).Y - 3);
                Func<System.Drawing.Color> paint = () =>
                {
                    using (var bitmap = new System.Drawing.Bitmap(view.Width, view.Height))
                    {
                        view.DrawToBitmap(bitmap, new System.Drawing.Rectangle(System.Drawing.Point.Empty, bitmap.Size));
                        // The corner marker of the text.
                        var corner = StiViewControl.GetComponentRect(text).Location;
                        Assert.Contains(Enumerable.Range(0, 9), i => bitmap.GetPixel(corner.X - 1 + i % 3, corner.Y - 1 + i / 3).GetBrightness() < 0.5f);
                        return bitmap.GetPixel(onStrip().X, onStrip().Y);
                    }
                };

                // The data band's strip runs from light to darker blue.
                var color = paint();
                Assert.True(color.B - color.R > 15, color.ToString());
                Assert.Equal(1 + 2 * data.HeaderSpace, data.Top, 6);
                Mouse(view, "OnMouseDown", MouseButtons.Left, onStrip().X, onStrip().Y);
                Mouse(view, "OnMouseUp", MouseButtons.Left, onStrip().X, onStrip().Y);
                Assert.True(data.IsSelected);

                designer.RibbonDesignerUserControl.biViewShowHeaders.RaiseClick();
                designer.Report.GetCurrentPage().ResetSelection();
                color = paint();
                Assert.False(color.B - color.R > 15, color.ToString());
                Assert.Equal(1d, data.Top);
            }
        }
    }
}
