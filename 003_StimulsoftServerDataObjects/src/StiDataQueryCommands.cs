using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Data;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Контейнер для команд, связанных с источниками данных.
    /// </summary>
    public static class StiDataQueryCommands
    {
        /// <summary>
        /// Запрос схемы данных источника данных.
        /// </summary>
        public class RetrieveSchema : StiDataCommand
        {
            /// <summary>
            /// Fills ResultSchema with the result table of the stored query named by
            /// DataQueryItemKey.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.DataQueryRetrieveSchema;

            /// <summary>
            /// Needs edit rights on data sources, since queries live under them.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions()
            {
                ItemDataSources = StiPermissions.Edit
            };

            /// <summary>
            /// Ключ элемента.
            /// </summary>
            public string DataQueryItemKey { get; set; }

            /// <summary>
            /// Резульатирующая таблица.
            /// </summary>
            public StiDataTableSchema ResultSchema { get; set; }
        }

        /// <summary>
        /// Запрос выполнения запроса.
        /// </summary>
        public class Run : StiDataRequestCommand
        {
            /// <summary>
            /// Runs the stored query named by DataQueryItemKey; no permission set is declared here.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.DataQueryRun;

            /// <summary>
            /// Ключ источника данных.
            /// </summary>
            public string DataQueryItemKey { get; set; }
        }
    }
}
