using System.Globalization;
using System.Linq;
using System.Threading;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;
using Xunit;

namespace Stimulsoft.Form.Tests
{
    public class FormFileTests
    {
        private static StiForm CreateForm()
        {
            var form = StiForm.GetEmpty();
            var page = form.Pages[0];

            var textBox = new StiTextBoxElement { Name = "FirstName", Text = "Ann" };
            textBox.Label.Value = "First name";
            textBox.Geometry = new StiRectangleGeometry(10, 20, 300, 40);
            page.Elements.Add(textBox);

            var checkBox = new StiCheckBoxElement { Name = "Agree", IsChecked = true };
            page.Elements.Add(checkBox);

            var panel = new StiPanelElement { Name = "Box" };
            panel.Elements.Add(new StiTextBoxElement { Name = "City", Text = "Riga" });
            page.Elements.Add(panel);

            return form;
        }

        [Fact]
        public void FormSavedInReportFileLoadsWithItsElements()
        {
            var form = CreateForm();
            var reportJson = form.SaveToString();

            var loaded = new StiForm();
            loaded.LoadFromString(reportJson);

            Assert.Equal(form.Guid, loaded.Guid);
            var elements = loaded.Pages.Single().Elements;
            Assert.Equal(3, elements.Count);

            var textBox = Assert.IsType<StiTextBoxElement>(elements[0]);
            Assert.Equal("FirstName", textBox.Name);
            Assert.Equal("Ann", textBox.Text);
            Assert.Equal("First name", textBox.Label.Value);
            Assert.Equal(new StiRectangleGeometry(10, 20, 300, 40), textBox.Geometry);

            var checkBox = Assert.IsType<StiCheckBoxElement>(elements[1]);
            Assert.True(checkBox.IsChecked);

            var panel = Assert.IsType<StiPanelElement>(elements[2]);
            var city = Assert.IsType<StiTextBoxElement>(panel.Elements.Single());
            Assert.Equal("Riga", city.Text);
            Assert.Equal(new[] { "FirstName", "Agree", "City", "Box" }, loaded.GetAllItems().Select(e => e.Name));
        }

        [Fact]
        public void FormSavedAsXmlLoadsWithItsElements()
        {
            var form = CreateForm();
            var xml = new StiXmlSerializedObject(form).XElement.ToString();

            var loaded = StiFormObject.LoadAsBase<StiForm>(new StiXmlSerializedObject(xml));

            Assert.Equal(new[] { "FirstName", "Agree", "City", "Box" }, loaded.GetAllItems().Select(e => e.Name));
        }

        [Fact]
        public void FormSavedAsXmlKeepsItsFractionsInACommaCulture()
        {
            var form = StiForm.GetEmpty();
            form.Pages[0].Elements.Add(new StiTextBoxElement { Name = "FirstName", Geometry = new StiRectangleGeometry(10.5m, 20, 300, 40) });
            var xml = new StiXmlSerializedObject(form).XElement.ToString();

            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var loaded = StiFormObject.LoadAsBase<StiForm>(new StiXmlSerializedObject(xml));
                Assert.Equal(10.5m, loaded.Pages[0].Elements[0].Geometry.X);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ReportWithoutFormIsRefused()
        {
            Assert.Throws<Stimulsoft.Form.Exceptions.StiFormNotFoundInReportException>(
                () => new StiForm().LoadFromString("{\"Pages\":{\"0\":{\"Ident\":\"StiPage\"}}}"));
        }
    }
}
