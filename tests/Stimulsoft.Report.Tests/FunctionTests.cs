using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class FunctionTests
    {
        private static StiText OrdersText(out StiReport report)
        {
            var orders = new DataTable("Orders");
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add(10m);
            orders.Rows.Add(20m);

            report = new StiReport();
            report.RegData("Orders", orders);
            report.Dictionary.Synchronize();

            var page = report.Pages.Count > 0 ? report.Pages[0] : new StiPage(report);
            if (report.Pages.Count == 0) report.Pages.Add(page);

            var band = new StiDataBand(new RectangleD(0, 0, 10, 1)) { Name = "DataBand1", DataSourceName = "Orders" };
            var text = new StiText(new RectangleD(0, 0, 5, 1)) { Name = "Text1" };
            band.Components.Add(text);
            page.Components.Add(band);
            report.Dictionary.Connect();
            return text;
        }

        [Fact]
        public void ExpressionErrorGivesTheNamesItsMessageIsFilledWith()
        {
            var text = OrdersText(out _);

            var column = StiParser.CheckExpression("{Orders.Amont + 1}", text);
            Assert.Equal(StiParser.ParserErrorCode.ItemDoesNotContainDefinition, column.ParserErrorCode);
            Assert.Equal(new object[] { "Orders", "Amont" }, column.ErrorArguments);

            var name = StiParser.CheckExpression("{Ordrs.Amount}", text);
            Assert.Equal(new object[] { "Ordrs" }, name.ErrorArguments);
        }

        [Fact]
        public void FunctionListOffersTheParsersFunctionsByCategoryWithTheirArguments()
        {
            var text = OrdersText(out _);

            var categories = StiFunctions.GetFunctionsGrouppedInCategories();
            Assert.Equal(new[] { "Programming", "Totals" }, categories.Keys.Cast<string>().OrderBy(k => k));

            var iSum = StiFunctions.GetFunctions(null, "iSum", true);
            Assert.Equal(new[] { "value, condition", "band, value, condition" }, iSum.Select(f => string.Join(", ", f.ArgumentNames)));
            Assert.Contains(StiFunctions.GetFunctions(null, "Sum", false), f => f.FunctionName == "prSum");
            Assert.Equal("decimal Sum(object value)", StiFunctions.GetFunctions(null, "Sum", true)[0].GetLongFunctionString(StiReportLanguageType.CSharp));

            // Every listed function, called with arguments of its listed types, is one the parser compiles.
            var argumentTexts = new Dictionary<System.Type, string>
            {
                { typeof(StiComponent), "DataBand1" }, { typeof(bool), "Orders.Amount > 15" }, { typeof(object), "Orders.Amount" }
            };
            foreach (StiFunction function in categories.Values.Cast<List<StiFunction>>().SelectMany(l => l))
            {
                var call = $"{{{function.FunctionName}({string.Join(", ", function.ArgumentTypes.Select(t => argumentTexts[t]))})}}";
                Assert.Null(StiParser.CheckExpression(call, text));
            }
            Assert.Equal(30m, StiParser.ParseTextValue("{Sum(DataBand1, Orders.Amount)}", text));

            foreach (var name in StiSystemVariablesHelper.GetSystemVariables(null))
                Assert.Null(StiParser.CheckExpression("{" + name + "}", text));
        }

        [Fact]
        public void UserFunctionOfTheDictionaryIsEvaluatedByTheParser()
        {
            var text = OrdersText(out var report);
            var function = new StiUserFunction { Name = "Twice", Script = "value * 2 + shift", Category = StiFunctionCategory.Math };
            function.Arguments.Add(new StiUserFunctionArgumentValue { Name = "value", Type = StiUserFunctionArgumentType.Int });
            function.Arguments.Add(new StiUserFunctionArgumentValue { Name = "shift", Type = StiUserFunctionArgumentType.Int });
            report.Dictionary.UserFunctions.Add(function);

            Assert.Equal(7, StiParser.ParseTextValue("{Twice(3, 1)}", text));
            Assert.Equal("Math", StiUserFunctionHelper.GetCategoryName(function));
            Assert.NotNull(StiParser.CheckExpression("{Twice(3)}", text));

            // A script body needs the compiled report: the parser does not know it.
            function.ScriptMode = StiFunctionScriptMode.Script;
            Assert.NotNull(StiParser.CheckExpression("{Twice(3, 1)}", text));
        }
    }
}
