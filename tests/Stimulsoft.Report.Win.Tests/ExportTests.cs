using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Xunit;

namespace Stimulsoft.Report.Win.Tests
{
    public class ExportTests
    {
        [Fact]
        public void EveryFormatOfTheSaveMenuExportsToItsFile()
        {
            using (var form = ViewerTests.ShowForm(ViewerTests.TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var save = ViewerTests.Field<ButtonItem>(viewer, "tbSave");
                typeof(StiViewerControl).GetMethod("ButtonSave_PopupOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(viewer, new object[] { save, new PopupOpenEventArgs() });

                var items = save.SubItems.Cast<BaseItem>().Where(i => i.Tag is StiExportService).ToList();
                var shown = new System.Collections.Generic.List<Form>();
                Assert.Equal(StiOptions.Services.Exports.Count, items.Count);
                foreach (var item in items)
                {
                    var service = (StiExportService)item.Tag;
                    var path = Path.Combine(Path.GetTempPath(), "viewer-export-all." + service.DefaultExtension);
                    File.Delete(path);

                    // The setup form of the format (where it has one) is taken as it opens; the file dialog gets the path.
                    // A data format of a report without data writes an empty file; no window but these two shows.
                    ModalHelper.RunAll(() => item.RaiseClick(), modal =>
                    {
                        shown.Add(modal);
                        var fileName = modal.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                            .OfType<ComboBox>().FirstOrDefault(c => c.Text == "Report");
                        if (fileName != null) fileName.Text = path;
                        modal.AcceptButton.PerformClick();
                    });

                    Assert.True(File.Exists(path), service.GetType().Name);
                }

                // Each format opens a settings form: its own setup form, or the export form of the formats that have none.
                Assert.All(shown, modal => Assert.True(modal.GetType().DeclaringType == typeof(CommonDialog) || modal is Form && modal.GetType().Namespace.StartsWith("Stimulsoft.Report"), modal.GetType().Name));
                Assert.Equal(7, shown.Count(modal => modal.GetType().Name.EndsWith("ExportSetupForm")));
                Assert.Equal(items.Count - 7, shown.Count(modal => modal is Stimulsoft.Report.Win.Export.StiExportForm2013));
            }
        }

        /// <summary>
        /// The page range widened by its form (as the export form's anchor does) keeps the box of the pages within its group.
        /// </summary>
        [Fact]
        public void ThePagesBoxOfThePageRangeStandsWithinItsGroup()
        {
            using (var form = new Form())
            {
                var range = new StiPagesRangeControl();
                form.Controls.Add(range);
                form.Show();
                range.Width = 420;
                var box = ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(range);
                Assert.Equal(range.Width - 16, box.Right);
            }
        }

        /// <summary>
        /// The image setup form's settings, expanded, stand above its buttons: the form takes the height of its group.
        /// </summary>
        [Fact]
        public void TheExpandedSettingsOfASetupFormStandAboveItsButtons()
        {
            using (var form = new StiImageExportSetupForm())
            {
                form.Show();
                var settings = form.Controls.OfType<Stimulsoft.Controls.StiGroupBox>().Single(g => g.AllowCollapse);
                settings.Collapsed = true;
                settings.Collapsed = false;
                Assert.True(form.Controls.OfType<Stimulsoft.Controls.StiGroupLine>().Single().Top >= settings.Bottom);
            }
        }

        [Fact]
        public void PdfOfTheSaveMenuTakesThePasswordAndPageRangeOfTheExportForm()
        {
            var path = Path.Combine(Path.GetTempPath(), "viewer-export-test.pdf");
            File.Delete(path);
            using (var form = ViewerTests.ShowForm(ViewerTests.TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var save = ViewerTests.Field<ButtonItem>(viewer, "tbSave");
                typeof(StiViewerControl).GetMethod("ButtonSave_PopupOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(viewer, new object[] { save, new PopupOpenEventArgs() });
                var item = save.SubItems.Cast<BaseItem>().Single(i => i.Tag is StiPdfExportService);

                ModalHelper.Run(() => item.RaiseClick(),
                    setup =>
                    {
                        Assert.IsType<Stimulsoft.Report.Win.Export.StiExportForm2013>(setup);
                        ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(ModalHelper.Find<StiPagesRangeControl>(setup)).Text = "2";
                        setup.Controls.Find("textBoxUserPassword", true).Single().Text = "secret";
                        setup.AcceptButton.PerformClick();
                    },
                    dialog =>
                    {
                        dialog.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                            .OfType<ComboBox>().Single(c => c.Text == "Report").Text = path;
                        dialog.AcceptButton.PerformClick();
                    });

                var bytes = File.ReadAllBytes(path);
                Assert.ThrowsAny<System.Exception>(() => UglyToad.PdfPig.PdfDocument.Open(bytes).GetPage(1).Text);
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(bytes, new UglyToad.PdfPig.ParsingOptions { Password = "secret" }))
                {
                    Assert.Equal(1, pdf.NumberOfPages);
                    var text = pdf.GetPage(1).Text;
                    Assert.Contains("Second", text);
                    Assert.DoesNotContain("First", text);
                }
            }
        }

        [Fact]
        public void SaveMenuExportsThroughTheSetupFormOfTheFormat()
        {
            var path = Path.Combine(Path.GetTempPath(), "viewer-export-test.pptx");
            File.Delete(path);
            using (var form = ViewerTests.ShowForm(ViewerTests.TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var save = ViewerTests.Field<ButtonItem>(viewer, "tbSave");
                typeof(StiViewerControl).GetMethod("ButtonSave_PopupOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(viewer, new object[] { save, new PopupOpenEventArgs() });
                var item = save.SubItems.Cast<BaseItem>().Single(i => i.Tag is StiPowerPointExportService);

                string setupForm = null;
                ModalHelper.Run(() => item.RaiseClick(),
                    setup =>
                    {
                        // The second page alone, through the page range of the setup form.
                        setupForm = setup.GetType().Name;
                        ModalHelper.Find<Stimulsoft.Controls.StiTextBox>(ModalHelper.Find<StiPagesRangeControl>(setup)).Text = "2";
                        setup.AcceptButton.PerformClick();
                    },
                    dialog =>
                    {
                        dialog.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                            .OfType<ComboBox>().Single(c => c.Text == "Report").Text = path;
                        dialog.AcceptButton.PerformClick();
                    });

                Assert.Equal("StiPptExportSetupForm", setupForm);
                using (var archive = ZipFile.OpenRead(path))
                {
                    var slides = archive.Entries.Where(e => e.FullName.StartsWith("ppt/slides/slide")).ToList();
                    var slide = Assert.Single(slides);
                    using (var reader = new StreamReader(slide.Open()))
                    {
                        var xml = reader.ReadToEnd();
                        Assert.Contains("Second page", xml);
                        Assert.DoesNotContain("First page", xml);
                    }
                }
            }
        }

        [Fact]
        public void SaveMenuWritesAnXlsxWorkbook()
        {
            var path = Path.Combine(Path.GetTempPath(), "viewer-export-test.xlsx");
            File.Delete(path);
            using (var form = ViewerTests.ShowForm(ViewerTests.TwoPageReport()))
            {
                var viewer = form.ViewerControl;
                var save = ViewerTests.Field<ButtonItem>(viewer, "tbSave");
                typeof(StiViewerControl).GetMethod("ButtonSave_PopupOpen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(viewer, new object[] { save, new PopupOpenEventArgs() });
                var item = save.SubItems.Cast<BaseItem>().Single(i => (i.Tag as StiExportService)?.DefaultExtension == "xlsx");

                ModalHelper.Run(() => item.RaiseClick(),
                    setup => setup.AcceptButton.PerformClick(),
                    dialog =>
                    {
                        dialog.Controls.OfType<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                            .OfType<ComboBox>().Single(c => c.Text == "Report").Text = path;
                        dialog.AcceptButton.PerformClick();
                    });
            }

            using (var archive = ZipFile.OpenRead(path))
                Assert.NotNull(archive.GetEntry("xl/workbook.xml"));
        }
    }
}
