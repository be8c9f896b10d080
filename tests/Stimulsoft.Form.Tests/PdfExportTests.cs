using System.Linq;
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
    }
}
