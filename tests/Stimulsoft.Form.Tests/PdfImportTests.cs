using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Export;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Import.Helper;
using Stimulsoft.Form.Pdf.Import.Image;
using Stimulsoft.Form.Pdf.Import.ParsePdf;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    public class PdfImportTests
    {
        /// <summary>
        /// A one-page PDF form with two filled text fields, laid out as the form's PDF writer lays out
        /// its objects (one key a line, a media box and an annotations array with spaced brackets).
        /// </summary>
        /// <summary>
        /// A PDF text string in UTF-16BE with its byte order mark, one char a byte.
        /// </summary>
        private static string TextString(string text)
        {
            return "(\u00FE\u00FF" + string.Concat(text.Select(c => "\0" + c)) + ")";
        }

        private static byte[] CreatePdfForm(string firstName = null, string pageContent = null, string firstFieldFlags = null, string secondField = null)
        {
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R 5 0 R] >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [ 0 0 612 792 ] /Annots 6 0 R >>",
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T " + (firstName ?? TextString("FirstName")) + " /V (Ann)" + (firstFieldFlags != null ? " /Ff " + firstFieldFlags : "") + " /Rect [50 700 250 720] /P 3 0 R /F 4 /DA (/Helv 10 Tf 0 g) >>",
                secondField ?? "<< /Type /Annot /Subtype /Widget /FT /Tx /T " + TextString("City") + " /V (Riga) /Rect [50 650 250 670] /P 3 0 R /F 4 /DA (/Helv 10 Tf 0 g) >>",
                "[ 4 0 R 5 0 R ]",
            };
            if (pageContent != null)
            {
                objects[2] = objects[2].Replace(" >>", " /Contents 7 0 R >>");
                objects.Add($"<< /Length {pageContent.Length} >>\nstream\n{pageContent}\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.7\n");
            var offsets = new List<int>();
            for (var index = 0; index < objects.Count; index++)
            {
                offsets.Add(pdf.Length);
                // One key a line, as PDF writers lay out dictionaries.
                var dictionary = objects[index].Replace("<< /", "<<\n/").Replace(" /Type", "\n/Type").Replace(" >>", "\n>>");
                foreach (var key in new[] { "Subtype", "FT", "T", "V", "Ff", "Opt", "AP", "Off", "AS", "Rect", "P", "F", "DA", "Pages", "AcroForm", "Kids", "Count", "Parent", "MediaBox", "Annots", "Contents" })
                    dictionary = dictionary.Replace(" /" + key + " ", "\n/" + key + " ");
                pdf.Append($"{index + 1} 0 obj\n{dictionary}\nendobj\n");
            }

            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f\n");
            foreach (var offset in offsets)
                pdf.Append($"{offset:D10} 00000 n\n");
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");

            return Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString());
        }

        [Fact]
        public void ImportedPdfFormGivesBackItsFields()
        {
            var document = StiPdfParser.Parse(CreatePdfForm());
            Hashtable data = StiPdfImportDocumentHelper.ConvertData(document);

            Assert.Equal("Ann", data["FirstName"]);
            Assert.Equal("Riga", data["City"]);
        }

        [Fact]
        public void AFieldNameWrittenAsAPlainStringKeepsItsCharacters()
        {
            var document = StiPdfParser.Parse(CreatePdfForm("(Queen)"));
            Hashtable data = StiPdfImportDocumentHelper.ConvertData(document);

            Assert.Equal("Ann", data["Queen"]);
        }

        [Fact]
        public void ImportedPdfFormBecomesAFormWithItsFields()
        {
            var form = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(CreatePdfForm()), false);

            var page = Assert.Single(form.Pages);
            Assert.Equal(612 * 4 / 3m, page.Width, 6);
            var textBoxes = page.Elements.OfType<StiTextBoxElement>().ToList();
            Assert.Equal(new[] { "FirstName", "City" }, textBoxes.Select(t => t.Name));
            Assert.Equal(new[] { "Ann", "Riga" }, textBoxes.Select(t => t.Text));
            // The field's rectangle, in points from the page's bottom, becomes a place in pixels
            // from its top: x 50 is 66.67, y 792 - 700 - 20 = 72 is 96.
            Assert.Equal(50 * 4 / 3m, textBoxes[0].Geometry.X, 4);
            Assert.Equal(72 * 4 / 3m, textBoxes[0].Geometry.Y, 4);
        }

        [Fact]
        public void APasswordFieldIsImportedAsAPasswordField()
        {
            // 8192 is the password flag alone (bit 14).
            var form = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(CreatePdfForm(firstFieldFlags: "8192")), false);

            var textBox = form.Pages[0].Elements.OfType<StiTextBoxElement>().First();
            Assert.True(textBox.IsPassword);
            Assert.False(textBox.IsMultiline);
        }

        [Fact]
        public void ASelectedRadioButtonWhoseOnStateIsNotZeroIsImportedSelected()
        {
            // A radio button (flags 49152) in its on state "1", as the writer names the second
            // button of a group.
            var radioButton = "<< /Type /Annot /Subtype /Widget /FT /Btn /T (Choice) /Ff 49152 /AP << /N << /1 4 0 R /Off 4 0 R >> >> /AS /1 /Rect [50 650 70 670] /P 3 0 R /F 4 /DA (/Helv 10 Tf 0 g) >>";
            var form = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(CreatePdfForm(secondField: radioButton)), false);

            var selection = Assert.Single(form.Pages[0].Elements.OfType<StiSingleSelectionElement>());
            Assert.True(Assert.Single(selection.Options).IsSelected);
        }

        [Fact]
        public void AComboBoxWithMoreFlagsIsImportedAsADropDown()
        {
            // The combo flag with do-not-spell-check (131072 + 4194304), as PDF editors write it.
            var comboBox = "<< /Type /Annot /Subtype /Widget /FT /Ch /T (Pick) /Ff 4325376 /Opt [ " + TextString("a") + " " + TextString("b") + " ] /V (b) /Rect [50 650 250 670] /P 3 0 R /F 4 /DA (/Helv 10 Tf 0 g) >>";
            var form = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(CreatePdfForm(secondField: comboBox)), false);

            Assert.Equal("Pick", Assert.Single(form.Pages[0].Elements.OfType<StiComboBoxElement>()).Name);
        }

        [Fact]
        public void PageLinesThatShareOneLineWidthAreImported()
        {
            // One width for both segments, the second drawn from right to left.
            var document = StiPdfParser.Parse(CreatePdfForm(pageContent: "2 w\n10 10 m\n100 10 l\nS\n100 50 m\n10 80 l\nS"));

            var form = StiPdfImport.StiImportFromPdf(document, false);

            var line = Assert.Single(form.Pages[0].Elements.OfType<StiLineElement>());
            Assert.Equal(2 * 4 / 3m, line.Geometry.Height, 3);
            // The sloped segment becomes a panel from its smaller X: 10 points are 13.33 pixels.
            var panel = Assert.Single(form.Pages[0].Elements.OfType<StiPanelElement>());
            Assert.Equal(10 * 4 / 3m, panel.Geometry.X, 3);
            Assert.Equal(90 * 4 / 3m, panel.Geometry.Width, 3);
        }

        [Fact]
        public void APageLineWithoutALineWidthIsImportedOnePointWide()
        {
            var form = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(CreatePdfForm(pageContent: "10 10 m\n100 10 l\nS")), false);

            Assert.Equal(4 / 3m, Assert.Single(form.Pages[0].Elements.OfType<StiLineElement>()).Geometry.Height, 3);
        }

        [Fact]
        public void AnExportedFormWithAnEmptyDateBoxIsImportedBack()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiDateTimeBoxElement
            {
                Name = "Birthday",
                InitialState = StiDateTimeBoxValueChoise.Custom,
                DateValue = null,
                Geometry = new StiRectangleGeometry(40, 40, 300, 40)
            });
            var pdf = new ElledorPdfExporter().ExportForm(form);

            var imported = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(pdf), false);

            var dateBox = Assert.Single(imported.Pages[0].Elements.OfType<StiDateTimeBoxElement>());
            Assert.Equal("Birthday", dateBox.Name);
        }

        [Fact]
        public void AnExportedNumberBoxWithoutARangeIsImportedWithoutOne()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiNumberBoxElement { Name = "Amount", Value = 5, Geometry = new StiRectangleGeometry(40, 40, 300, 40) });
            var pdf = new ElledorPdfExporter().ExportForm(form);

            var imported = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(pdf), false);

            var numberBox = Assert.Single(imported.Pages[0].Elements.OfType<StiNumberBoxElement>());
            Assert.False(numberBox.UseRange);
            Assert.Equal(5, numberBox.Value);
        }
    }
}
