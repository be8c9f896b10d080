using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Editors;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PropertyEditorsTests
    {
        /// <summary>The property grid's host: it shows the drop-down and the user clicks an item (or nothing).</summary>
        private class EditorHost : IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly object instance;
            private readonly PropertyDescriptor property;
            private readonly Action<Control> user;

            public EditorHost(object instance, PropertyDescriptor property, Action<Control> user)
            {
                this.instance = instance;
                this.property = property;
                this.user = user;
            }

            public void DropDownControl(Control control) => user(control);

            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public IContainer Container => null;
            public object Instance => instance;
            public PropertyDescriptor PropertyDescriptor => property;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        /// <summary>The user clicks the item of the list (or closes it without a click).</summary>
        private static Action<Control> Click(int? item) => control =>
        {
            if (item == null) return;
            var listBox = (ListBox)control;
            listBox.SelectedIndex = item.Value;
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(listBox, new object[] { EventArgs.Empty });
        };

        private static object Edit(object component, string propertyName, Action<Control> user)
        {
            var property = TypeDescriptor.GetProperties(component)[propertyName];
            var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            var host = new EditorHost(component, property, user);

            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(host));
            return editor.EditValue(host, host, property.GetValue(component));
        }

        [Fact]
        public void TheIconEditorOfADashboardButtonSetsTheIconFoundBySearch()
        {
            var value = Edit(new StiButtonElementIconSet(), "Icon", control =>
            {
                control.Controls.OfType<StiSearchBox>().Single().Text = "PieChart";
                var picker = control.Controls.OfType<Panel>().Single().Controls.OfType<StiFontIconSelectionControl>().Single();
                using (var bitmap = new Bitmap(picker.Width, picker.Height))
                    picker.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));

                // The user clicks the one icon that the search leaves.
                var click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                for (var y = 0; y < picker.Height && picker.SelectedIcon == null; y += 4)
                for (var x = 0; x < picker.Width && picker.SelectedIcon == null; x += 4)
                    click.Invoke(picker, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            });

            Assert.Equal(StiFontIcons.PieChart, value);
        }

        [Fact]
        public void TheBoolEditorOfAComponentPropertySetsTheClickedValue()
        {
            var markdown = new StiMarkdown();
            var property = TypeDescriptor.GetProperties(markdown)["CanBreak"];

            property.SetValue(markdown, Edit(markdown, "CanBreak", Click(0)));
            Assert.True(markdown.CanBreak);

            property.SetValue(markdown, Edit(markdown, "CanBreak", Click(1)));
            Assert.False(markdown.CanBreak);
        }

        [Fact]
        public void TheBrushRowOfATextSetsTheKindClickedAndItsBorderRowOpensTheBorderForm()
        {
            var text = new StiText();

            Assert.IsType<Stimulsoft.Base.Drawing.StiHatchBrush>(Edit(text, "Brush", Click(2)));
            Assert.IsType<Stimulsoft.Base.Drawing.Design.StiBorderEditor>(TypeDescriptor.GetProperties(text)["Border"].GetEditor(typeof(UITypeEditor)));
        }

        /// <summary>
        /// A text's style row lists the report's styles; the style clicked there colours the text at once.
        /// </summary>
        [Fact]
        public void TheStyleRowOfATextListsTheReportsStylesAndAppliesTheOneClicked()
        {
            var report = new StiReport();
            report.Styles.Add(new StiStyle("Style1") { TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red) });
            var text = new StiText { Name = "Text1" };
            report.Pages[0].Components.Add(text);

            Assert.IsType<StiStyleEditor>(TypeDescriptor.GetProperties(text)["ComponentStyle"].GetEditor(typeof(UITypeEditor)));
            TypeDescriptor.GetProperties(text)["ComponentStyle"].SetValue(text, Edit(text, "ComponentStyle", panel =>
            {
                var styles = panel.Controls.OfType<ListBox>().First();
                Assert.Equal(new[] { "", "Style1" }, styles.Items.Cast<string>());
                Click(1)(styles);
            }));

            Assert.Equal("Style1", text.ComponentStyle);
            Assert.Equal(Color.Red, ((Stimulsoft.Base.Drawing.StiSolidBrush)text.TextBrush).Color);
        }

        /// <summary>
        /// The Items row of a report dialog's combo box opens the string collection editor: each line typed there
        /// (Enter ends a line with the platform's new line) is an item after OK.
        /// </summary>
        [Fact]
        public void TheItemsRowOfADialogComboBoxTakesTheLinesTypedInTheStringEditor()
        {
            var report = new StiReport();
            var form = new Stimulsoft.Report.Dialogs.StiForm(report) { Name = "Form1" };
            report.Pages.Add(form);
            var combo = new Stimulsoft.Report.Dialogs.StiComboBoxControl { Name = "ComboBoxControl1" };
            form.Components.Add(combo);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var property = TypeDescriptor.GetProperties(combo)["Items"];
                var editor = Assert.IsType<StiStringCollectionEditor>(property.GetEditor(typeof(UITypeEditor)));

                ModalDialog.Run<StiStringCollectionForm, object>(() => editor.EditValue(new EditorContext(combo, property), null, combo.Items), dialog =>
                {
                    DesignerDialogs.Field<Control>(dialog, "textEntry").Text = "Alpha" + Environment.NewLine + "Beta" + Environment.NewLine;
                    ((Button)dialog.AcceptButton).PerformClick();
                });
            }

            Assert.Equal(new object[] { "Alpha", "Beta" }, combo.Items.ToArray());
        }

        [Fact]
        public void ADropDownClosedWithoutAClickKeepsTheValue()
        {
            var markdown = new StiMarkdown { CanBreak = true };

            Assert.Equal(true, Edit(markdown, "CanBreak", Click(null)));
        }
    
        /// <summary>
        /// The cross-tab's Sort in the designer's grid opens the cross-tab's data source form on its sort page; a
        /// column picked there in descending order is the cross-tab's sorting after OK.
        /// </summary>
        [Fact]
        public void TheSortEditorOfACrossTabSortsItByTheColumnPickedInItsDataSourceForm()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var products = new StiDataTableSource("Products", "Products");
            products.Columns.Add(new StiDataColumn("Name", typeof(string)));
            report.Dictionary.DataSources.Add(products);
            var crossTab = new StiCrossTab { Name = "CrossTab1", DataSourceName = "Products" };
            report.Pages[0].Components.Add(crossTab);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();

                var property = TypeDescriptor.GetProperties(crossTab)["Sort"];
                var editor = Assert.IsType<StiSortEditor>(property.GetEditor(typeof(UITypeEditor)));

                var result = ModalDialog.Run<StiCrossTabDataSourceForm, object>(
                    () => editor.EditValue(new EditorContext(crossTab, property), null, crossTab.Sort), form =>
                    {
                        Assert.Equal(2, DesignerDialogs.Field<Stimulsoft.Controls.StiTabControl>(form, "tabControl").SelectedIndex);
                        var sortLevel = (StiSortZoneControl)DesignerDialogs.Field<Control>(DesignerDialogs.Field<StiColumnsSort>(form, "columnsSort"), "zcSorts").Controls[0];
                        sortLevel.cbColumn.Text = "Name";
                        sortLevel.cbOrder.SelectedIndex = 1;
                        DesignerDialogs.Field<Button>(form, "btOk").PerformClick();
                    });

                Assert.Equal(new[] { "DESC", "Name" }, crossTab.Sort);
                Assert.Same(crossTab.Sort, result);
            }
        }

        [Fact]
        public void TheShiftModeEditorGivesTheCheckedFlags()
        {
            var text = new StiText();
            Action<Control> user = panel =>
            {
                var boxes = panel.Controls.OfType<CheckBox>().ToArray();
                Assert.Equal(new[] { true, false, false }, boxes.Select(b => b.Checked));
                boxes[0].Checked = false;
                boxes[2].Checked = true;
            };

            Assert.Equal(StiShiftMode.OnlyInWidthOfComponent, Edit(text, "ShiftMode", user));
        }
    
        [Fact]
        public void TheHeadersEditorOfAHierarchicalBandOffersTheHeadersThatTheEnginePrintsWithIt()
        {
            var page = new StiPage();
            var tree = new StiHierarchicalBand { Name = "Tree", Headers = "Header2; Gone" };
            page.Components.AddRange(new StiComponent[]
            {
                new StiHeaderBand { Name = "Header1" }, new StiDataBand { Name = "Data1" },
                new StiHeaderBand { Name = "Header2" }, new StiHeaderBand { Name = "Header3" }, tree
            });
            Action<Control> user = panel =>
            {
                var boxes = panel.Controls.OfType<CheckBox>().ToArray();
                Assert.Equal(new[] { "Header2", "Header3" }, boxes.Select(b => b.Text));
                Assert.Equal(new[] { true, false }, boxes.Select(b => b.Checked));
                boxes[1].Checked = true;
            };

            Assert.Equal("Header2;Header3", Edit(tree, "Headers", user));
            Assert.Null(tree.DataBandInfoV2.Headers);
        }

        [Fact]
        public void TheColorsEditorGivesTheEditedListInItsOrder()
        {
            using (var designerWindow = new Form())
            {
                designerWindow.Show();
                var colors = new[] { Color.Red, Color.Blue };
                var result = ModalDialog.Run(() => new StiColorsCollectionEditor().EditValue(null, null, colors), (StiColorsEditorForm form) =>
                {
                    var buttons = form.Controls.OfType<Button>().ToArray();
                    buttons[0].PerformClick();                                  // add: white, selected at the end
                    buttons[2].PerformClick();                                  // move it up
                    ((Button)form.AcceptButton).PerformClick();
                });

                Assert.Equal(new[] { Color.Red, Color.White, Color.Blue }, (Color[])result);
                Assert.Equal(new[] { Color.Red, Color.Blue }, colors);
            }
        }
    

        /// <summary>
        /// The designer's editor of the selected image (as a double click opens it): the web address typed on its
        /// tab is the image's after OK.
        /// </summary>
        [Fact]
        public void TheImageEditorOfTheSelectedImageSetsTheWebAddressTyped()
        {
            var report = new StiReport();
            var image = new StiImage { Name = "Image1" };
            report.Pages[0].Components.Add(image);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)window.DesignerControl;
                image.Select();

                ModalDialog.Run<StiImageEditorForm, bool>(() => { designer.DesignSelectedComponent(); return true; }, form =>
                {
                    DesignerDialogs.Field<StiCodeEditor>(form, "codeEditorImageURL").Text = "https://example.com/logo.png";
                    ((Button)form.AcceptButton).PerformClick();
                });
            }

            Assert.Equal("https://example.com/logo.png", image.ImageURL.Value);
        }

        /// <summary>
        /// A double click on a markdown component (the designer's design of the selected component) opens its markdown
        /// editor; the text typed there is the component's after OK.
        /// </summary>
        [Fact]
        public void TheMarkdownEditorOfTheSelectedMarkdownSetsItsText()
        {
            var report = new StiReport();
            var markdown = new StiMarkdown { Name = "Notes", Text = "old" };
            report.Pages[0].Components.Add(markdown);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)window.DesignerControl;
                markdown.Select();

                ModalDialog.Run<StiMarkdownEditorForm, bool>(() => { designer.DesignSelectedComponent(); return true; }, form =>
                {
                    DesignerDialogs.Field<RichTextBox>(form, "textBox").Text = "# Notes";
                    ((Button)form.AcceptButton).PerformClick();
                });
            }

            Assert.Equal("# Notes", markdown.Text);
        }

        /// <summary>
        /// The globalization editor of the report's menu shows its no-culture page while the report has no culture;
        /// the page's link adds the culture chosen in the add culture form.
        /// </summary>
        [Fact]
        public void TheGlobalizationEditorAddsACultureFromItsNoCulturePage()
        {
            var report = new StiReport();
            DesignerDialogs.Run(report, designer =>
            {
                StiActions.Report.InvokeGlobalizationEditor(designer);
                var editor = Application.OpenForms.OfType<StiGlobalizationEditorForm>().Single();
                var page = editor.Controls.OfType<StiNoCultureControl>().Single();
                Assert.True(page.Visible);
                var link = DesignerDialogs.Field<Label>(page, "hyperlinkClickHere");
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty });
                Assert.False(page.Visible);
                editor.Close();
            }, new System.Collections.Generic.Dictionary<string, Action<Form>>
            {
                ["StiAddCultureForm"] = form =>
                {
                    DesignerDialogs.Field<Control>(form, "textBoxCulture").Text = "de-DE";
                    ((IButtonControl)form.AcceptButton).PerformClick();
                }
            }, designer => { });

            Assert.Equal("de-DE", Assert.Single(report.GlobalizationStrings.Cast<StiGlobalizationContainer>()).CultureName);
        }

        /// <summary>
        /// After the last of three cultures is removed in the globalization editor, the culture selected in its place
        /// is the one whose strings the editor lists and changes.
        /// </summary>
        [Fact]
        public void AfterACultureIsRemovedTheGlobalizationEditorEditsTheSelectedCulture()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiText(new Stimulsoft.Base.Drawing.RectangleD(1, 1, 3, 0.5)) { Name = "Title", Text = "Sales" });
            foreach (var name in new[] { "de-DE", "fr-FR", "it-IT" })
            {
                var container = new StiGlobalizationContainer(name);
                container.FillItemsFromReport(report);
                report.GlobalizationStrings.Add(container);
            }

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                StiActions.Report.InvokeGlobalizationEditor((StiDesignerControl)window.DesignerControl);
                var editor = Application.OpenForms.OfType<StiGlobalizationEditorForm>().Single();
                try
                {
                    DesignerDialogs.Field<ListBox>(editor, "listBoxCultures").SelectedIndex = 2;
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(DesignerDialogs.Field<Control>(editor, "toolButtonRemoveCulture"), new object[] { EventArgs.Empty });
                    Assert.Equal(1, DesignerDialogs.Field<ListBox>(editor, "listBoxCultures").SelectedIndex);

                    var item = (StiGlobalizationItem)DesignerDialogs.Field<ListBox>(editor, "listBoxComponents").SelectedItem;
                    DesignerDialogs.Field<StiCodeEditor>(editor, "codeEditorExpression").Text = "Ventes";

                    Assert.Contains(report.GlobalizationStrings[1].Items.Cast<StiGlobalizationItem>(), i => ReferenceEquals(i, item));
                    Assert.Equal("Ventes", item.Text);
                    Assert.DoesNotContain(report.GlobalizationStrings[0].Items.Cast<StiGlobalizationItem>(), i => i.Text == "Ventes");
                }
                finally
                {
                    editor.Close();
                }
            }
        }

        /// <summary>
        /// The globalization editor opened with no widths kept in the settings shows its culture list and its item list at
        /// their designed widths.
        /// </summary>
        [Fact]
        public void TheGlobalizationEditorShowsItsListsWhenTheSettingsKeepNoWidths()
        {
            var report = new StiReport();
            report.GlobalizationStrings.Add(new StiGlobalizationContainer("de-DE"));
            var settingsPath = StiOptions.Configuration.DefaultReportSettingsPath;
            StiOptions.Configuration.DefaultReportSettingsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var editor = new StiGlobalizationEditorForm(report);
            try
            {
                editor.Show();
                Application.DoEvents();
                Assert.Equal(84, DesignerDialogs.Field<ListBox>(editor, "listBoxCultures").Width);
                Assert.Equal(128, DesignerDialogs.Field<ListBox>(editor, "listBoxComponents").Width);
            }
            finally
            {
                editor.Close();
                System.IO.File.Delete(StiOptions.Configuration.DefaultReportSettingsPath);
                StiOptions.Configuration.DefaultReportSettingsPath = settingsPath;
            }
        }

        /// <summary>
        /// The colours row of a progress element: choosing Edit colors and then cancelling the colours dialog keeps the
        /// element's colours.
        /// </summary>
        [Fact]
        public void TheColorsRowOfAProgressKeepsItsColorsWhenTheColorsDialogIsCancelled()
        {
            var progress = new Stimulsoft.Dashboard.Components.Progress.StiProgressElement { SeriesColors = new[] { Color.Red, Color.Green } };

            using (var owner = new Form())
            {
                owner.Show();
                var value = ModalDialog.Run<StiColorsEditorForm, object>(() => Edit(progress, "SeriesColors", Click(3)), form => form.Close());

                Assert.Equal(new[] { Color.Red, Color.Green }, (Color[])value);
            }
        }

        /// <summary>
        /// The simple image editor of a picture kept as bytes (a report's icon): Cancel gives back the bytes as they were.
        /// </summary>
        [Fact]
        public void TheSimpleImageEditorOfAPictureKeptAsBytesGivesTheBytesBackOnCancel()
        {
            var report = new StiReport();
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                report.ReportIcon = stream.ToArray();
            }
            var property = TypeDescriptor.GetProperties(report)["ReportIcon"];

            var value = ModalDialog.Run<StiSimpleImageEditorForm, object>(
                () => new StiSimpleImageEditor().EditValue(new EditorContext(report, property), null, report.ReportIcon),
                form => DesignerDialogs.Field<Button>(form, "buttonCancel").PerformClick());

            Assert.Same(report.ReportIcon, value);
        }

        /// <summary>
        /// The relation row of several selected bands: the dialog edits the first band; OK gives its relation to
        /// every selected band, Cancel leaves each band its own.
        /// </summary>
        [Fact]
        public void TheRelationEditorOfSeveralBandsGivesTheRelationOnOkAndKeepsEachOnCancel()
        {
            var report = new StiReport();
            var orders = new StiDataTableSource("Orders", "Orders");
            orders.Columns.Add(new StiDataColumn("CustomerID", typeof(int)));
            var customers = new StiDataTableSource("Customers", "Customers");
            customers.Columns.Add(new StiDataColumn("ID", typeof(int)));
            report.Dictionary.DataSources.Add(orders);
            report.Dictionary.DataSources.Add(customers);
            var relation = new StiDataRelation("CustomerOrders", "CustomerOrders", "CustomerOrders", customers, orders,
                new[] { "ID" }, new[] { "CustomerID" });
            report.Dictionary.Relations.Add(relation);
            var first = new StiDataBand { Name = "DataBand1", DataSourceName = "Orders", DataRelationName = "CustomerOrders" };
            var second = new StiDataBand { Name = "DataBand2", DataSourceName = "Orders" };
            report.Pages[0].Components.Add(first);
            report.Pages[0].Components.Add(second);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var property = TypeDescriptor.GetProperties(first)["DataRelation"];
                var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
                Func<string, object> edit = button => ModalDialog.Run<StiBandForm, object>(
                    () => editor.EditValue(new EditorContext(new object[] { first, second }, property), null, null),
                    form => DesignerDialogs.Field<Button>(form, button).PerformClick());

                edit("btCancel");
                Assert.True(string.IsNullOrEmpty(second.DataRelationName));

                edit("btOk");
                Assert.Equal("CustomerOrders", second.DataRelationName);
            }
        }
    }
}
