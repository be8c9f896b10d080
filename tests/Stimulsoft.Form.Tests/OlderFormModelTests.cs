using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Stimulsoft.Form.Export.Services.HTML;
using Stimulsoft.Form.Export.Services.HTML.AngularJS;
using Stimulsoft.Form.Export.Services.HTML.ReactJS;
using Stimulsoft.Form.Properties;
using Xunit;
using OlderModel = Stimulsoft.Form.Elements;

namespace Stimulsoft.Form.Tests
{
    /// <summary>
    /// The older form model (Stimulsoft.Form.Elements): saved, loaded and exported to HTML (part 078).
    /// </summary>
    public class OlderFormModelTests
    {
        [Fact]
        public void TheHtmlExportWritesTheFormsFields()
        {
            var form = OlderModel.StiFormElement.GetEmpty();
            form.Pages[0].Elements.Add(new OlderModel.StiTextBoxElement
            {
                Label = "First name",
                InitialValue = "Ann & Bob",
                Geometry = new StiRectangleGeometry(10, 10, 200, 40)
            });
            form.Pages[0].Elements.Add(new OlderModel.StiCheckBoxElement
            {
                Text = "Agree",
                InitialState = true,
                Geometry = new StiRectangleGeometry(10, 60, 200, 40)
            });

            HtmlExporter.Export(form);

            var html = File.ReadAllText("HTML.html");
            File.Delete("HTML.html");
            Assert.Contains("<input type=\"text\" id=\"First_name\" name=\"First_name\" value=\"Ann &amp; Bob\"", html);
            Assert.Contains("<input type=\"checkbox\" checked id=\"Agree\"", html);
            // Placed from the page's corner (50 + 20 + the page's padding 37) by its geometry.
            Assert.Contains("position: absolute; Left:117px; Top:117px; Width:200px; Height:40px;", html);
        }

        [Fact]
        public void TheHtmlExportTicksOnlyATickedCheckBox()
        {
            var form = OlderModel.StiFormElement.GetEmpty();
            form.Pages[0].Elements.Add(new OlderModel.StiCheckBoxElement { Text = "Ticked", InitialState = true });
            form.Pages[0].Elements.Add(new OlderModel.StiCheckBoxElement { Text = "Unticked", InitialState = false });

            HtmlExporter.Export(form);

            var html = File.ReadAllText("HTML.html");
            File.Delete("HTML.html");
            Assert.Matches("<input [^>]*\\bchecked\\b[^>]*id=\"Ticked\"", html);
            Assert.Matches("<input type=\"checkbox\" id=\"Unticked\"", html);
            Assert.DoesNotMatch("<input [^>]*\\bchecked\\b[^>]*id=\"Unticked\"", html);
        }

        [Fact]
        public void TheAngularJSExportKeepsALeftLabelledTextBoxInOneTemplateString()
        {
            var form = OlderModel.StiFormElement.GetEmpty();
            form.Pages[0].Elements.Add(new OlderModel.StiTextBoxElement { Label = "First name", LabelAlignment = StiLabelAlignment.Left });

            new ExportToAngularJS(form).Save("AngularJS.html");

            var html = File.ReadAllText("AngularJS.html");
            File.Delete("AngularJS.html");
            // The directive's template is one double-quoted script string that ends only after its markup.
            Assert.Matches("template: \"[^\"]*<input type='text' id='First_name'[^\"]*</div>\",", html);
        }

        [Fact]
        public void TheReactJSExportMountsEachOfTwoTextBoxesWithItsOwnLabel()
        {
            var form = OlderModel.StiFormElement.GetEmpty();
            form.Pages[0].Elements.Add(new OlderModel.StiTextBoxElement { Label = "First name", Geometry = new StiRectangleGeometry(10, 10, 200, 40) });
            form.Pages[0].Elements.Add(new OlderModel.StiTextBoxElement { Label = "Last name", Geometry = new StiRectangleGeometry(10, 60, 200, 40) });

            new ExportToReactJS(form).Save("ReactJS.html");

            var html = File.ReadAllText("ReactJS.html");
            File.Delete("ReactJS.html");
            var ids = Regex.Matches(html, "<div id=\"([^\"]+)\" style=\"position: absolute;").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, ids.Distinct().Count());
            Assert.All(ids, id => Assert.Contains($"document.getElementById(\"{id}\")", html));
            Assert.Contains("Last name", html);
        }

        [Fact]
        public void TwoRowLabelsOfOneTableLeaveANewTableWithThreeRows()
        {
            var table = new OlderModel.StiTableElement { RowLabels = StiImmutableList<string>.Empty.AddRange(new[] { "A", "B" }) };

            Assert.Equal(2, table.ColumnCollection[0].Cells.Count);
            Assert.Equal(3, new OlderModel.StiTableElement().ColumnCollection[0].Cells.Count);
        }

        [Fact]
        public void AFormOfTheOlderModelIsSavedAndLoaded()
        {
            var form = OlderModel.StiFormElement.GetEmpty();
            form.Pages[0].Padding = new StiPadding(10, 20, 10, 20);
            form.Pages[0].Elements.Add(new OlderModel.StiTextBoxElement { Label = "First name", InitialValue = "Ann" });

            var loaded = OlderModel.StiFormElement.LoadForm(form.SaveFormToString());

            Assert.Equal(20, loaded.Pages[0].Padding.Top);
            var textBox = Assert.IsType<OlderModel.StiTextBoxElement>(Assert.Single(loaded.Pages[0].Elements));
            Assert.Equal("Ann", textBox.InitialValue);
        }
    }
}
