using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Export;
using Stimulsoft.Form.Properties;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    public class PdfExportTests
    {
        [Fact]
        public void ExportedFormHoldsItsFieldsInTheAcroForm()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiTextBoxElement
            {
                Name = "FirstName",
                Text = "Ann",
                Geometry = new StiRectangleGeometry(40, 40, 300, 40)
            });
            var checkBox = new StiCheckBoxElement
            {
                Name = "Agree",
                IsChecked = true,
                Geometry = new StiRectangleGeometry(40, 100, 300, 40)
            };
            checkBox.Text.Value = "I agree";
            form.Pages[0].Elements.Add(checkBox);

            var pdf = new ElledorPdfExporter().ExportForm(form);

            using (var document = PdfDocument.Open(pdf))
            {
                Assert.True(document.TryGetForm(out var acroForm));
                var fields = acroForm.GetFieldsForPage(1).ToList();

                var textField = Assert.Single(fields.OfType<AcroTextField>(), f => f.Information.PartialName == "FirstName");
                Assert.Equal("Ann", textField.Value);

                // The check box is a button field (its /T and /V) whose widget is checked (/AS).
                var widget = document.GetPage(1).ExperimentalAccess.GetAnnotations()
                    .Single(a => a.AnnotationDictionary.ContainsKey(NameToken.Parent));
                var parent = (DictionaryToken)document.Structure.GetObject((IndirectReference)((IndirectReferenceToken)widget.AnnotationDictionary.Data[NameToken.Parent]).Data).Data;
                Assert.Equal("Agree", ((StringToken)parent.Data[NameToken.T]).Data);
                Assert.Equal(NameToken.Btn, parent.Data[NameToken.Ft]);
                Assert.Equal("0", ((NameToken)parent.Data[NameToken.V]).Data);
                Assert.Equal("0", ((NameToken)widget.AnnotationDictionary.Data[NameToken.As]).Data);
            }
        }

        [Fact]
        public void ATwoPageFormWithALabelWritesEachObjectOnce()
        {
            var form = StiForm.GetEmpty();
            var label = new StiLabelElement { Name = "Title", Geometry = new StiRectangleGeometry(40, 40, 300, 40) };
            label.Text.Expression = "Order";
            form.Pages[0].Elements.Add(label);
            form.Pages.Add(new StiFormPage());
            form.Pages[1].Elements.Add(new StiTextBoxElement { Name = "City", Text = "Riga", Geometry = new StiRectangleGeometry(40, 40, 300, 40) });

            var pdf = new ElledorPdfExporter().ExportForm(form);

            // The document's shared scripts are written once, not again with every page.
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(pdf);
            var numbers = Regex.Matches(text, @"(?m)^(\d+) 0 obj").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(numbers.Count, numbers.Distinct().Count());
        }

        [Fact]
        public void AnExternalParameterBeforeAQuoteStaysOneTextInTheLabelScript()
        {
            var form = StiForm.GetEmpty();
            var label = new StiLabelElement { Name = "Title", Geometry = new StiRectangleGeometry(40, 40, 300, 40) };
            label.Text.Expression = "{External('name')}'s order";
            form.Pages[0].Elements.Add(label);

            var pdf = new ElledorPdfExporter(new ElledorPdfExporterSettings { ExternalParameterGetter = name => "Ann" }).ExportForm(form);

            using (var document = PdfDocument.Open(pdf))
            {
                var text = Encoding.GetEncoding("ISO-8859-1").GetString(pdf);
                var scripts = Regex.Matches(text, @"(?m)^(\d+) 0 obj").Cast<Match>()
                    .Select(m => document.Structure.GetObject(new IndirectReference(long.Parse(m.Groups[1].Value), 0)).Data)
                    .OfType<DictionaryToken>().Where(d => d.ContainsKey(NameToken.Create("JS")))
                    .Select(d => d.Data["JS"]).OfType<StringToken>().Select(t => t.Data);
                Assert.Contains(scripts, s => s.Contains("('Ann\\'s order')"));
            }
        }

        [Fact]
        public void ANumberBoxWithItsRangeOffTakesAnyValue()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiNumberBoxElement { Name = "Age", Value = 42, RangeFormat = StiNumberRangeFormat.Values, Geometry = new StiRectangleGeometry(40, 40, 300, 40) });

            var pdf = new ElledorPdfExporter().ExportForm(form);

            Assert.DoesNotContain("AFRange_Validate", Encoding.GetEncoding("ISO-8859-1").GetString(pdf));
        }

        [Fact]
        public void AnImageAndAPageBackgroundWriteEachMaskWithOneLength()
        {
            byte[] png;
            using (var bitmap = new System.Drawing.Bitmap(4, 4))
            using (var stream = new System.IO.MemoryStream())
            {
                bitmap.SetPixel(1, 1, System.Drawing.Color.FromArgb(128, 255, 0, 0));
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }
            var form = StiForm.GetEmpty();
            form.Pages[0].BackgroundImage = png;
            form.Pages[0].Elements.Add(new StiImageElement { Name = "Logo", Image = png, PreserveAspectRatio = false, Geometry = new StiRectangleGeometry(40, 40, 100, 100) });

            var pdf = new ElledorPdfExporter().ExportForm(form);

            // Each alpha mask (a DeviceGray image) states only the length of the bytes it stores.
            var masks = Regex.Matches(Encoding.GetEncoding("ISO-8859-1").GetString(pdf), @"(?s)\d+ 0 obj\s*<<((?:(?!>>).)*/ColorSpace /DeviceGray(?:(?!>>).)*)>>\s*stream")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.True(masks.Count >= 2);
            Assert.All(masks, mask => Assert.Single(Regex.Matches(mask, @"/Length\s")));
        }
    }
}
