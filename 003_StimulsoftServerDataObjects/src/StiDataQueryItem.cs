using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации об запросе источника данных.
    /// </summary>
    public class StiDataQueryItem : StiDataElementItem, IStiStateKey
    {
        #region StiItem
        /// <summary>
        /// Query items are told apart from tables and relations by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.DataQuery;
        #endregion

        #region Properties
        /// <summary>
        /// Получает или задает период обновления данных.
        /// </summary>
        [DefaultValue(StiRefreshFrequency.FifteenMinutes)]
        public StiRefreshFrequency RefreshFrequency { get; set; }

        /// <summary>
        /// Получает или задает тип запроса.
        /// </summary>
        [DefaultValue(StiQueryType.Query)]
        public StiQueryType Type { get; set; }

        /// <summary>
        /// Получает или задает запрос к данным.
        /// </summary>
        public string Query { get; set; }

        /// <summary>
        /// Получает или задает список параметров запроса к данным.
        /// </summary>
        public List<StiDataParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }
        #endregion

        /// <summary>
        /// New queries are plain queries refreshed every fifteen minutes, matching the declared
        /// defaults.
        /// </summary>
        public StiDataQueryItem()
        {
            this.Type = StiQueryType.Query;
            this.RefreshFrequency = StiRefreshFrequency.FifteenMinutes;
        }
    }
}
