using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Filters;
using Xunit;

namespace Stimulsoft.Data.Tests
{
    public class DataEngineTests
    {
        private class TestMeter : IStiMeter
        {
            public TestMeter(string key, string expression)
            {
                Key = key;
                Expression = expression;
                Label = key;
            }

            public int GetUniqueCode() => Key.GetHashCode();

            public string Key { get; set; }

            public string Expression { get; set; }

            public string Label { get; set; }
        }

        private static DataTable MakeTable(string name, string[] columns, Type[] types, params object[][] rows)
        {
            var table = new DataTable(name);
            for (var i = 0; i < columns.Length; i++)
                table.Columns.Add(columns[i], types[i]);

            foreach (var row in rows)
                table.Rows.Add(row);

            return table;
        }

        [Fact]
        public void QueryJoinsFiltersGroupsAggregatesAndSorts()
        {
            var customers = DataTableHelper.AddTableNameToColumnNames(MakeTable("Customers",
                new[] { "Id", "Country" }, new[] { typeof(int), typeof(string) },
                new object[] { 1, "DE" }, new object[] { 2, "FR" }, new object[] { 3, "DE" }, new object[] { 4, "IT" }));

            var orders = DataTableHelper.AddTableNameToColumnNames(MakeTable("Orders",
                new[] { "CustomerId", "Amount" }, new[] { typeof(int), typeof(decimal) },
                new object[] { 1, 5m }, new object[] { 1, 20m }, new object[] { 2, 30m },
                new object[] { 3, 12m }, new object[] { 3, 50m }, new object[] { 2, 8m }));

            var links = new List<StiDataLink>
            {
                new StiDataLink
                {
                    ParentTable = "Customers", ParentColumns = new[] { "Customers.Id" },
                    ChildTable = "Orders", ChildColumns = new[] { "Orders.CustomerId" }
                }
            };

            var joined = StiTableJoinHelper.JoinTables(new[] { customers, orders }, links);

            // Left join: six order rows plus the Italian customer without orders.
            Assert.Equal(7, joined.Rows.Count);

            var filtered = StiDataFilterRuleHelper.Filter(joined,
                new List<StiDataFilterRule> { new StiDataFilterRule("Orders.Amount", StiDataFilterCondition.GreaterThan, "10") });

            var meters = new List<IStiMeter>
            {
                new TestMeter("country", "Customers.Country"),
                new TestMeter("total", "Sum(Orders.Amount)"),
                new TestMeter("count", "Count(Orders.Amount)")
            };

            var grouped = StiDataFinalizer.Finalize(null, filtered, meters);
            var sorted = StiDataSorter.Sort(grouped, new List<StiDataSortRule> { new StiDataSortRule("total", StiDataSortDirection.Ascending) });

            Assert.Equal(2, sorted.Rows.Count);
            Assert.Equal(new object[] { "FR", 30m, 1 }, sorted.Rows[0]);
            Assert.Equal(new object[] { "DE", 82m, 3 }, sorted.Rows[1]);
        }

        [Fact]
        public void BetweenKeepsBothEndsAndChecksCellsOfAnyNumberType()
        {
            var table = MakeTable("T", new[] { "T.N" }, new[] { typeof(int) },
                new object[] { 9 }, new object[] { 10 }, new object[] { 15 }, new object[] { 20 }, new object[] { 21 });

            var rule = new StiDataFilterRule("key", "T.N", StiDataFilterCondition.Between, "10", "20");
            var result = StiDataFilterRuleHelper.Filter(table, new List<StiDataFilterRule> { rule });

            Assert.Equal(new[] { 10, 15, 20 }, result.Rows.Cast<DataRow>().Select(r => (int)r[0]));

            // The filter itself takes only boxed doubles; the engine converts the cells.
            var filter = new StiNumberBetweenFilter { MinValue = 10, MaxValue = 20 };
            Assert.True(filter.Check(20d));
            Assert.False(filter.Check(20.000001d));
            Assert.False(filter.Check(15));
        }

        /// <summary>
        /// A date picker's rules (their dates written MM/dd/yyyy) filter a date column: EqualTo keeps that day's row,
        /// Between the rows of both ends and between.
        /// </summary>
        [Fact]
        public void DatePickerRulesFilterADateColumn()
        {
            var table = MakeTable("T", new[] { "T.Day" }, new[] { typeof(DateTime) },
                new object[] { new DateTime(2026, 2, 10) }, new object[] { new DateTime(2026, 3, 15) },
                new object[] { new DateTime(2026, 5, 31) }, new object[] { new DateTime(2026, 6, 30) });

            int[] Keep(StiDataFilterRule rule) => StiDataFilterRuleHelper.Filter(table, new List<StiDataFilterRule> { rule })
                .Rows.Cast<DataRow>().Select(r => ((DateTime)r[0]).Month).ToArray();

            Assert.Equal(new[] { 3 }, Keep(new StiDataFilterRule("T.Day", StiDataFilterCondition.EqualTo, "03/15/2026")));
            Assert.Equal(new[] { 3, 5 }, Keep(new StiDataFilterRule("key", "T.Day", StiDataFilterCondition.Between, "03/01/2026", "05/31/2026")));
        }

        [Fact]
        public void PairEqualToKeepsTheRowsOfAChartPoint()
        {
            var table = MakeTable("T", new[] { "T.Month", "T.Region" }, new[] { typeof(string), typeof(string) },
                new object[] { "Jan", "North" }, new object[] { "Jan", "South" }, new object[] { "Feb", "North" });

            // A chart point of argument Jan in series North.
            var rule = new StiDataFilterRule("0", "T.Month", "T.Region", StiDataFilterCondition.PairEqualTo, "Jan", "North");
            var result = StiDataFilterRuleHelper.Filter(table, new List<StiDataFilterRule> { rule });

            Assert.Equal(new[] { "Jan|North" }, result.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
        }

        [Fact]
        public void TextAndNullConditionsOfTheTableMenusFilterTextCells()
        {
            var table = MakeTable("T", new[] { "T.S" }, new[] { typeof(string) },
                new object[] { "Smith" }, new object[] { "smithers" }, new object[] { "" }, new object[] { DBNull.Value }, new object[] { "Jones" });

            string[] Keep(StiDataFilterCondition condition, string value = null) => StiDataFilterRuleHelper
                .Filter(table, new List<StiDataFilterRule> { new StiDataFilterRule("key", "T.S", condition, value) })
                .Rows.Cast<DataRow>().Select(r => r[0] == DBNull.Value ? null : (string)r[0]).ToArray();

            Assert.Equal(new[] { "Smith", "smithers" }, Keep(StiDataFilterCondition.Contains, "SMITH"));
            Assert.Equal(new[] { "Smith" }, Keep(StiDataFilterCondition.Equals, "Smith"));
            Assert.Equal(new[] { "smithers", "", null, "Jones" }, Keep(StiDataFilterCondition.NotEquals, "Smith"));
            Assert.Equal(new string[] { null }, Keep(StiDataFilterCondition.IsNull));
            Assert.Equal(new[] { "" }, Keep(StiDataFilterCondition.IsEmpty));
            Assert.Empty(Keep(StiDataFilterCondition.IsAlwaysFalse));
        }

        [Fact]
        public void RulesOfAColumnJoinByTheirOperationAndColumnsWithAnd()
        {
            var table = MakeTable("T", new[] { "T.S", "T.N" }, new[] { typeof(string), typeof(int) },
                new object[] { "Smith", 1 }, new object[] { "smithers", 2 }, new object[] { "Jones", 3 }, new object[] { "Brown", 4 }, new object[] { "Jones", 5 });

            // Of T.S: one of the Or rules (Contains, EqualTo) and every And rule (NotEquals); of T.N: less than 5.
            var rules = new List<StiDataFilterRule>
            {
                new StiDataFilterRule("key", "T.S", StiDataFilterCondition.Contains, "smith"),
                new StiDataFilterRule("key", "T.S", StiDataFilterCondition.EqualTo, "Jones"),
                new StiDataFilterRule("key", "T.S", StiDataFilterCondition.NotEquals, "Smith"),
                new StiDataFilterRule("key", "T.N", StiDataFilterCondition.LessThan, "5")
            };

            Assert.Equal(new[] { 2, 3 }, StiDataFilterRuleHelper.Filter(table, rules).Rows.Cast<DataRow>().Select(r => (int)r[1]));
        }

        /// <summary>
        /// The picks of one element on a column pass the rows of each; another element's pick on the column narrows them.
        /// </summary>
        [Fact]
        public void RulesOfAColumnFromTwoElementsJoinWithAnd()
        {
            var table = MakeTable("T", new[] { "T.R", "T.N" }, new[] { typeof(string), typeof(int) },
                new object[] { "East", 1 }, new object[] { "North", 2 }, new object[] { "West", 3 });

            var rules = new List<StiDataFilterRule>
            {
                new StiDataFilterRule("T.R", StiDataFilterCondition.EqualTo, "North") { ElementKey = "A" },
                new StiDataFilterRule("T.R", StiDataFilterCondition.EqualTo, "West") { ElementKey = "A" },
                new StiDataFilterRule("T.R", StiDataFilterCondition.EqualTo, "West") { ElementKey = "B" }
            };

            Assert.Equal(new[] { 3 }, StiDataFilterRuleHelper.Filter(table, rules).Rows.Cast<DataRow>().Select(r => (int)r[1]));
        }

        [Fact]
        public void GroupsAreOrderedByValueWithEmptyKeysFirst()
        {
            var table = MakeTable("T", new[] { "T.N", "T.V" }, new[] { typeof(int), typeof(decimal) },
                new object[] { 10, 1m }, new object[] { 2, 2m }, new object[] { 2, 3m },
                new object[] { 33, 4m }, new object[] { DBNull.Value, 5m });

            var meters = new List<IStiMeter> { new TestMeter("n", "T.N"), new TestMeter("v", "Sum(T.V)") };

            var result = StiDataFinalizer.Finalize(null, table, meters);

            // Numbers compare by value (2 < 10 < 33), not by text ("10" < "2").
            Assert.Equal(new object[] { DBNull.Value, 2, 10, 33 }, result.Rows.Select(r => r[0]));
            Assert.Equal(new object[] { 5m, 5m, 1m, 4m }, result.Rows.Select(r => r[1]));
        }
    }
}
