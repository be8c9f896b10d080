using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации об таблице источника данных.
    /// </summary>
    public class StiDataTableItem : StiDataElementItem, IStiFolder, IStiStateKey
    {
        #region StiItem
        /// <summary>
        /// Table items are told apart from queries and relations by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.DataTable;

        #region IStiResourceProvider

        /// <summary>
        /// A table always acts as a folder; being computed, it is not serialized or stored.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [StiIgnoreTableField]
        public override bool IsFolder => true;
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Получает или задает имя в источнике.
        /// </summary>
        [StiTableField]
        [StiTableIndex]
        [StiTableFieldLength(255)]
        public string NameInSource { get; set; }

        /// <summary>
        /// Gets or sets a refresh frequency.
        /// </summary>
        [DefaultValue(StiRefreshFrequency.FifteenMinutes)]
        public StiRefreshFrequency RefreshFrequency { get; set; }

        /// <summary>
        /// Gets or sets a time of file refreshing.
        /// </summary>
        public DateTime? Refreshed { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }

        /// <summary>
        /// Getor sets if folder has children.
        /// </summary>
        public bool HasItems { get; set; }
        #endregion

        /// <summary>
        /// New tables refresh every fifteen minutes unless set otherwise, matching the declared
        /// default.
        /// </summary>
        public StiDataTableItem()
        {
            this.RefreshFrequency = StiRefreshFrequency.FifteenMinutes;
        }
    }
}
