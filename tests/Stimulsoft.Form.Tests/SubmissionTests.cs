using System.Collections;
using System.Text;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Submission;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    public class SubmissionTests
    {
        private static StiForm CreateForm()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiTextBoxElement { Name = "FirstName" });
            form.Pages[0].Elements.Add(new StiCheckBoxElement { Name = "Agree" });
            form.Pages[0].Elements.Add(new StiNumberBoxElement { Name = "Age" });
            return form;
        }

        [Fact]
        public void SubmittedXfdfGivesTheFormsValues()
        {
            var xfdf = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><fields>" +
                "<field name=\"FirstName\"><value>Ann</value></field>" +
                "<field name=\"Agree\"><value>Yes</value></field>" +
                "<field name=\"Age\"><value>42,5</value></field>" +
                "</fields></xfdf>";

            var submission = new StiPdfFormSubmission();
            submission.ParseXFDF(Encoding.UTF8.GetBytes(xfdf));
            Hashtable values = submission.ConvertData(CreateForm());

            Assert.Equal("Ann", values["FirstName"]);
            Assert.Equal(true, values["Agree"]);
            Assert.Equal(42.5m, values["Age"]);
        }

        [Fact]
        public void ATotalWithTheApostropheSeparatorGivesItsNumber()
        {
            var form = StiForm.GetEmpty();
            var table = new StiTableElement { Name = "Order" };
            table.TotalsRow.Fields.Add(new StiTotalsFieldItem { ThousandSeparator = StiThousandSeparator.Apostrophe });
            form.Pages[0].Elements.Add(table);

            var submission = new StiPdfFormSubmission(new Hashtable { ["Order.TotalsField0"] = "1`234.50" });

            Assert.Equal(1234.50m, submission.GetTableTotalFieldDecimalValue("Order", 0, form));
        }

        [Fact]
        public void SubmittedFdfGivesTheFormsValues()
        {
            var fdf = "%FDF-1.2\n1 0 obj\n<</FDF<</Fields[<</T(FirstName)/V(B\\(o\\)b)>><</T(Agree)/V(Off)>><</T(Age)/V(7)>>]>>>>\nendobj\ntrailer\n<</Root 1 0 R>>\n%%EOF";

            var submission = new StiPdfFormSubmission();
            submission.ParseXFDF(Encoding.ASCII.GetBytes(fdf));
            Hashtable values = submission.ConvertData(CreateForm());

            Assert.Equal("B(o)b", values["FirstName"]);
            Assert.Equal(false, values["Agree"]);
            Assert.Equal(7m, values["Age"]);
        }
    }
}
