using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class VariableTests
    {
        private static StiReport CitiesReport(out StiVariable variable)
        {
            var cities = new DataTable("Cities");
            cities.Columns.Add("Code", typeof(int));
            cities.Columns.Add("Name", typeof(string));
            cities.Columns.Add("Country", typeof(string));
            cities.Rows.Add(2, "Paris", "FR");
            cities.Rows.Add(1, "Berlin", "DE");
            cities.Rows.Add(2, "Paris", "EU");

            var report = new StiReport();
            report.RegData("Cities", cities);
            report.Dictionary.Synchronize();

            variable = new StiVariable("", "City", "City", typeof(LongList), "", false) { RequestFromUser = true };
            variable.DialogInfo.ItemsInitializationType = StiItemsInitializationType.Columns;
            variable.DialogInfo.KeysColumn = "Cities.Code";
            variable.DialogInfo.ValuesColumn = "Cities.Name";
            variable.DialogInfo.BindingValue = true;
            variable.DialogInfo.BindingValuesColumn = "Cities.Country";
            report.Dictionary.Variables.Add(variable);
            return report;
        }

        [Fact]
        public void ItemsOfRequestFromUserVariableComeFromDataColumns()
        {
            var report = CitiesReport(out var variable);

            report.Dictionary.Connect();
            StiVariableHelper.FillItemsOfVariables(report);
            report.Dictionary.Disconnect();

            var items = variable.DialogInfo.GetDialogInfoItems(variable.Type).Cast<StiLongDialogInfoItem>().ToList();
            Assert.Equal(new long[] { 2, 1 }, items.Select(i => i.Key));
            Assert.Equal(new[] { "Paris", "Berlin" }, items.Select(i => i.Value));
            Assert.Equal(new object[] { "FR", "EU" }, items[0].ValueBinding);
            Assert.All(items, i => Assert.True(i.Checked));

            variable.DialogInfo.SortDirection = StiVariableSortDirection.Ascending;
            variable.DialogInfo.SortField = StiVariableSortField.Values;
            Assert.Equal(new[] { "Berlin", "Paris" }, variable.DialogInfo.OrderBy(items.Cast<StiDialogInfoItem>().ToList()).Select(i => i.Value));
        }

        [Fact]
        public void ItemsOfVariableSurviveSavingTheReport()
        {
            var report = new StiReport();
            var variable = new StiVariable("", "V", "V", typeof(StringList), "", false) { RequestFromUser = true };
            variable.DialogInfo.SetDialogInfoItems(new List<StiDialogInfoItem>
            {
                new StiStringDialogInfoItem { Key = "a", Value = "A" },
                new StiStringDialogInfoItem { Key = "b", Value = "B", Checked = false }
            }, variable.Type);
            report.Dictionary.Variables.Add(variable);

            var path = Path.GetTempFileName();
            try
            {
                report.Save(path);
                report = new StiReport();
                report.Load(path);
            }
            finally
            {
                File.Delete(path);
            }

            var items = report.Dictionary.Variables["V"].DialogInfo.GetDialogInfoItems(typeof(StringList));
            Assert.Equal(new[] { "a:A:True", "b:B:False" }, items.Select(i => $"{i.KeyObject}:{i.Value}:{i.Checked}"));
        }

        [Fact]
        public void ValueSetForVariableShowsInRenderedText()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "Region", "Region", typeof(string), "North", false) { RequestFromUser = true });
            var page = report.Pages.Count > 0 ? report.Pages[0] : new StiPage(report);
            if (report.Pages.Count == 0) report.Pages.Add(page);

            var band = new StiReportTitleBand(new RectangleD(0, 0, 10, 1));
            band.Components.Add(new StiText(new RectangleD(0, 0, 5, 1), "Region: {Region}"));
            page.Components.Add(band);

            StiVariableHelper.SetVariableValue(report, report.Dictionary.Variables["Region"], "South");
            report.Render();

            var texts = report.RenderedPages[0].GetComponents().OfType<StiText>().Select(t => t.Text.Value);
            Assert.Contains("Region: South", texts);
        }

        [Fact]
        public void RangeItemsAndRangeValueKeepFromAndTo()
        {
            var variable = new StiVariable("", "Period", "Period", typeof(StringRange), "", false) { RequestFromUser = true };
            var item = new StiStringRangeDialogInfoItem { From = "A", To = "M", Value = "First half" };
            variable.DialogInfo.SetDialogInfoItems(new List<StiDialogInfoItem> { item }, variable.Type);

            var read = (StiStringRangeDialogInfoItem)variable.DialogInfo.GetDialogInfoItems(variable.Type).Single();
            Assert.Equal(("A", "M", "First half"), (read.From, read.To, read.Value));

            var report = new StiReport();
            report.Dictionary.Variables.Add(variable);
            StiVariableHelper.SetVariableValue(report, variable, new StringRange(read.From, read.To));
            var range = (StringRange)StiParser.ParseTextValue(report, new StiExpression("{Period}"));
            Assert.Equal(("A", "M"), (range.From, range.To));
        }

        private static string RenderSavedAndLoaded(StiReport report, string text)
        {
            report.Pages[0].Components.Add(new StiText(new RectangleD(0, 0, 10, 1)) { Name = "T", Text = text });
            var path = Path.GetTempFileName();
            try
            {
                report.Save(path);
                report = new StiReport();
                report.Load(path);
            }
            finally
            {
                File.Delete(path);
            }

            report.Render(false);
            return ((StiText)report.RenderedPages[0].GetComponents()[0]).Text.Value;
        }

        [Fact]
        public void RangeValuesComeBackFromASavedTemplateInAnyCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var report = new StiReport();
                report.Dictionary.Variables.Add(new StiVariable("", "DR", "DR", typeof(DateTimeRange), "", false)
                    { ValueObject = new DateTimeRange(new System.DateTime(2026, 1, 1), new System.DateTime(2026, 3, 31)) });
                report.Dictionary.Variables.Add(new StiVariable("", "N", "N", typeof(DecimalRange), "", false) { ValueObject = new DecimalRange(1.5m, 7.25m) });

                var text = RenderSavedAndLoaded(report, "{DR.FromDate.ToString(\"yyyy-MM-dd\")} - {DR.ToDate.ToString(\"yyyy-MM-dd\")} | {N.From} {N.To}");
                Assert.Equal("2026-01-01 - 2026-03-31 | 1,5 7,25", text);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ARangeGivenByFromAndToExpressionsIsEvaluated()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "DE", "DE", "", typeof(DateTimeRange), "", false, StiVariableInitBy.Expression, true)
            {
                InitByExpressionFrom = "DateTime.Parse(\"2026-02-01\")",
                InitByExpressionTo = "DateTime.Parse(\"2026-02-28\")"
            });

            var text = RenderSavedAndLoaded(report, "{DE.FromDate.ToString(\"yyyy-MM-dd\")} - {DE.ToDate.ToString(\"yyyy-MM-dd\")}");
            Assert.Equal("2026-02-01 - 2026-02-28", text);
            Assert.Equal(new System.DateTime(2026, 2, 28), ((DateTimeRange)report["DE"]).To);
        }

        [Fact]
        public void TheIndexerGivesNullForAVariableWhoseExpressionFails()
        {
            var report = new StiReport();
            report.Dictionary.Variables.Add(new StiVariable("", "V", "V", "", typeof(string), "Foo(", false, StiVariableInitBy.Expression, true));

            Assert.Null(report["V"]);
        }

        [Fact]
        public void ADashboardReadsTheValueOfAnExpressionVariableNotItsText()
        {
            var report = new StiReport();
            var variable = new StiVariable("", "Y", "Y", "", typeof(int), "1 + 2", false, StiVariableInitBy.Expression, false);
            report.Dictionary.Variables.Add(variable);

            Assert.Equal(3, System.Convert.ToInt32(((Stimulsoft.Base.IStiAppVariable)variable).GetValue()));
        }
    }
}
