using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Data;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Контейнер для команд, связанных с источниками данных.
    /// </summary>
    public static class StiDataSourceCommands
    {
        /// <summary>
        /// Запрос таблицы данных источника данных.
        /// </summary>
        public class GetData : StiDataRequestCommand
        {
            /// <summary>
            /// Returns the data of table TableName in the data source named by ItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.GetData;

            /// <summary>
            /// Ключ элемента.
            /// </summary>
            public string ItemKey { get; set; }

            /// <summary>
            /// Ключ таблицы.
            /// </summary>
            public string TableName { get; set; }
        }

        /// <summary>
        /// Запрос схемы данных источника данных.
        /// </summary>
        public class RetrieveSchema : StiDataCommand
        {
            /// <summary>
            /// Fills ResultSchema for the stored data source named by DataSourceItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.DataSourceRetrieveSchema;

            /// <summary>
            /// Needs edit rights on data sources.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions()
            {
                ItemDataSources = StiPermissions.Edit
            };

            /// <summary>
            /// Ключ элемента.
            /// </summary>
            public string DataSourceItemKey { get; set; }

            /// <summary>
            /// Резульатирующая схема данных.
            /// </summary>
            public StiDataSchema ResultSchema { get; set; }
        }

        /// <summary>
        /// Запрос выполнения запроса.
        /// </summary>
        public class RunQuery : StiDataRequestCommand
        {
            /// <summary>
            /// Runs QueryText against the stored data source named by DataSourceItemKey; no
            /// permission set is declared here.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.DataSourceRunQuery;

            /// <summary>
            /// Ключ источника данных.
            /// </summary>
            public string DataSourceItemKey { get; set; }

            /// <summary>
            /// Текст запроса.
            /// </summary>
            public string QueryText { get; set; }
        }
    }
}
