#region Using directives
using System.Collections.Generic;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Adapters.OnlineService;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Services
        {
            /// <summary>
            /// Gets the kinds of data connections that the designer offers for a new connection.
            /// </summary>
            public static List<PriviVel> Databases { get; } = new List<PriviVel>
            {
                new StiSqlDatabase(), new StiPostgreSQLDatabase(), new StiMySqlDatabase(), new StiSQLiteDatabase(),
                new StiOdbcDatabase(), new StiOleDbDatabase(), new StiDuckDbDatabase(), new StiODataDatabase(),
                new StiXmlDatabase(), new StiJsonDatabase(), new StiCsvDatabase(), new StiDBaseDatabase(), new StiGisDatabase(), new StiExcelDatabase(),
                new StiMongoDbDatabase(), new StiAzureTableStorageDatabase(), new ZenmezaHttpDatabase(), new ZenmezaNocoDatabase()
            };

            /// <summary>
            /// Gets the adapters of the data sources that the designer offers.
            /// </summary>
            public static List<StiDataAdapterService> DataAdapters { get; } = new List<StiDataAdapterService>
            {
                new StiSqlAdapterService(), new StiDuckDbAdapterService(), new StiODataAdapterService(),
                new StiMongoDbAdapterService(), new StiAzureTableStorageAdapterService(), new ZenmezaHttpAdapterService(),
                new ZenmezaNocoDbAdapterService(), new StiDataTableAdapterService(), new StiBusinessObjectAdapterService(),
                new StiEnumerableAdapterService2(), new StiCrossTabAdapterService(), new StiUserAdapterService(),
                new StiVirtualAdapterService(), new StiDataTransformationAdapterService(), new StiDbUserAdapterService()
            };

            /// <summary>
            /// Gets the aggregate functions of the totals that the designer's dictionary lists.
            /// </summary>
            public static List<StiAggregateFunctionService> AggregateFunctions { get; } = new List<StiAggregateFunctionService>
            {
                new StiCountFunctionService(), new StiCountDistinctFunctionService(),
                new StiSumDecimalFunctionService(), new StiSumDoubleFunctionService(), new StiSumIntFunctionService(),
                new StiSumTimeFunctionService(), new StiSumDistinctDecimalFunctionService(),
                new StiAvgDecimalFunctionService(), new StiAvgDoubleFunctionService(), new StiAvgIntFunctionService(),
                new StiAvgDateFunctionService(), new StiAvgTimeFunctionService(),
                new StiMaxDecimalFunctionService(), new StiMaxDoubleFunctionService(), new StiMaxIntFunctionService(),
                new StiMaxDateFunctionService(), new StiMaxTimeFunctionService(), new StiMaxStrFunctionService(),
                new StiMinDecimalFunctionService(), new StiMinDoubleFunctionService(), new StiMinIntFunctionService(),
                new StiMinDateFunctionService(), new StiMinTimeFunctionService(), new StiMinStrFunctionService(),
                new StiMedianDecimalFunctionService(), new StiMedianDoubleFunctionService(), new StiMedianIntFunctionService(),
                new StiModeDecimalFunctionService(), new StiModeDoubleFunctionService(), new StiModeIntFunctionService(),
                new StiFirstFunctionService(), new StiLastFunctionService(), new StiStDevFunctionService(), new StiStDevPFunctionService()
            };

            /// <summary>
            /// Gets the text formats that the designer offers.
            /// </summary>
            public static List<StiFormatService> Formats { get; } = new List<StiFormatService>
            {
                new StiGeneralFormatService(), new StiNumberFormatService(), new StiCurrencyFormatService(),
                new StiDateFormatService(), new StiTimeFormatService(), new StiPercentageFormatService(),
                new StiBooleanFormatService(), new StiCustomFormatService()
            };
        }
    }
}
