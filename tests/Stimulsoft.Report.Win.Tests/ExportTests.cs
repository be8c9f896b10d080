using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Xunit;

namespace Stimulsoft.Report.Win.Tests
{
    public class ExportTests
    {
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
    }
}
