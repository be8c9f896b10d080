using System.Collections;
using System.Linq;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Export;
using Stimulsoft.Form.Pdf.Import.Helper;
using Stimulsoft.Form.Pdf.Import.Image;
using Stimulsoft.Form.Pdf.Import.ParsePdf;
using Stimulsoft.Form.Properties;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms.Fields;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    /// <summary>
    /// A form as a new user makes it (a labelled text box, a number box, a check box, a combo box and
    /// a panel holding a text box), exported to PDF and read back.
    /// </summary>
    public class NewUserFormTests
    {
        private static StiForm CreateForm()
        {
            var form = StiForm.GetEmpty();
            var name = new StiTextBoxElement { Name = "Queen", Text = "Zoë Odile", Geometry = new StiRectangleGeometry(40, 40, 300, 40) };
            name.Label.Value = "Keeper";
            form.Pages[0].Elements.Add(name);
            form.Pages[0].Elements.Add(new StiNumberBoxElement { Name = "Age", Value = 42, Geometry = new StiRectangleGeometry(40, 100, 300, 40) });
            form.Pages[0].Elements.Add(new StiCheckBoxElement { Name = "Agree", IsChecked = true, Geometry = new StiRectangleGeometry(40, 160, 300, 40) });
            var combo = new StiComboBoxElement { Name = "City", Geometry = new StiRectangleGeometry(40, 220, 300, 40) };
            combo.Options.Add(new StiSelectableTextItem { Text = "Riga" });
            combo.Options.Add(new StiSelectableTextItem { Text = "Oslo", IsSelected = true });
            form.Pages[0].Elements.Add(combo);
            var panel = new StiPanelElement { Name = "Panel1", Geometry = new StiRectangleGeometry(40, 280, 400, 200) };
            panel.Elements.Add(new StiTextBoxElement { Name = "Street", Text = "Main", Geometry = new StiRectangleGeometry(10, 10, 300, 40) });
            form.Pages[0].Elements.Add(panel);
            return form;
        }

        [Fact]
        public void TheFormsOwnPdfImportsWithItsValues()
        {
            var form = CreateForm();
            var pdf = new ElledorPdfExporter().ExportForm(form);

            Hashtable data = StiPdfImportDocumentHelper.ConvertData(StiPdfParser.Parse(pdf));

            Assert.Equal("Zoë Odile", data["Queen"]);
            Assert.Equal("42", data["Age"]);
            Assert.Equal(true, data["Agree"]);
            Assert.Equal("Oslo", data["City"]);
            Assert.Equal("Main", data["Panel1.Street"]);
            Assert.Equal(form.Guid, data["StiFormGuid"]);

            var imported = StiPdfImport.StiImportFromPdf(StiPdfParser.Parse(pdf), false);
            var elements = imported.Pages.SelectMany(p => p.Elements).ToList();
            Assert.True(Assert.Single(elements.OfType<StiCheckBoxElement>(), e => e.Name == "Agree").IsChecked);
            Assert.Equal("Zoë Odile", Assert.Single(elements.OfType<StiTextBoxElement>(), e => e.Name == "Queen").Text);
        }

        [Fact]
        public void TheLabelIsDrawnWithItsGlyphsAndTheFieldKeepsItsHeight()
        {
            var pdf = new ElledorPdfExporter().ExportForm(CreateForm());

            using (var document = PdfDocument.Open(pdf))
            {
                Assert.Contains("Keeper", document.GetPage(1).Text);

                Assert.True(document.TryGetForm(out var acroForm));
                var field = Assert.Single(acroForm.GetFieldsForPage(1).OfType<AcroTextField>(), f => f.Information.PartialName == "Queen");
                // The 10 pt text needs about 18 pt: the field is not squeezed under its label.
                Assert.True(field.Bounds.Value.Height >= 17, "height " + field.Bounds.Value.Height);
            }
        }
    }
}
