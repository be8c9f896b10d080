using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class StyleSheetTests
    {
        /// <summary>
        /// The style designer opens a .sts as JSON when the file is JSON, else as XML (StiStyleDesigner.ProcessStyleOpen).
        /// </summary>
        private static StiStylesCollection Open(string path)
        {
            var sheet = new StiStylesSheet(new StiStylesCollection());
            if (StiJsonChecker.IsValidJsonFile(path))
                sheet.LoadFromJsonFile(path);
            else
                sheet.Load(path);
            return sheet.Styles;
        }

        private static StiStylesCollection CreateStyles()
        {
            var styles = new StiStylesCollection();
            styles.Add(new Stimulsoft.Report.StiChartStyle("Sales") { StyleColors = new[] { Color.Red, Color.Green }, CollectionName = "Charts" });
            styles.Add(new StiTableStyle("Grid") { HeaderColor = Color.Navy, GridColor = Color.Silver });
            styles.Add(new StiIndicatorStyle("Trend") { PositiveColor = Color.Green, NegativeColor = Color.Orange });
            return styles;
        }

        private static void AssertStyles(StiStylesCollection styles)
        {
            Assert.Equal(new[] { "Sales", "Grid", "Trend" }, styles.Select(s => s.Name).ToArray());

            var chart = Assert.IsType<Stimulsoft.Report.StiChartStyle>(styles[0]);
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Green.ToArgb() }, chart.StyleColors.Select(c => c.ToArgb()).ToArray());
            Assert.Equal("Charts", chart.CollectionName);

            var table = Assert.IsType<StiTableStyle>(styles[1]);
            Assert.Equal(Color.Navy.ToArgb(), table.HeaderColor.ToArgb());
            Assert.Equal(Color.Silver.ToArgb(), table.GridColor.ToArgb());

            var indicator = Assert.IsType<StiIndicatorStyle>(styles[2]);
            Assert.Equal(Color.Orange.ToArgb(), indicator.NegativeColor.ToArgb());
        }

        [Fact]
        public void AStylesFileOpensWithItsChartTableAndIndicatorStylesFromXmlAndJson()
        {
            var xmlPath = Path.GetTempFileName();
            var jsonPath = Path.GetTempFileName();
            try
            {
                new StiStylesSheet(CreateStyles()).Save(xmlPath);
                AssertStyles(Open(xmlPath));

                var jStyles = new JObject();
                var index = 0;
                foreach (var style in CreateStyles())
                    jStyles.Add((index++).ToString(), style.SaveToJsonObject(StiJsonSaveMode.Report));
                File.WriteAllText(jsonPath, new JObject { ["Styles"] = jStyles }.ToString());
                AssertStyles(Open(jsonPath));
            }
            finally
            {
                File.Delete(xmlPath);
                File.Delete(jsonPath);
            }
        }

        [Fact]
        public void AStyleCopiedAsJsonPastesAsAStyleOfItsKind()
        {
            var style = new StiTableStyle("Grid") { DataColor = Color.Beige };
            var text = style.SaveToJsonObject(StiJsonSaveMode.Report).ToString();

            var pasted = StiStylesCollection.LoadStyleFromJObject(JObject.Parse(text));

            var table = Assert.IsType<StiTableStyle>(pasted);
            Assert.Equal("Grid", table.Name);
            Assert.Equal(Color.Beige.ToArgb(), table.DataColor.ToArgb());
        }
    }
}
