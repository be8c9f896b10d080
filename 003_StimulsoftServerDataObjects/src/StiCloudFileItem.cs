using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.IO;
using Stimulsoft.Server.Objects;
using System;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации о файле в облачном хранилище.
    /// </summary>
    public class StiCloudFileItem : StiFileItem, IStiStateKey
    {
        #region IStiResource
        /// <summary>
        /// Files of cloud storages are told apart from other file items by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.CloudFile;
        #endregion

        #region IStiCloudFile

        /// <summary>
        /// Derived from DownloadProgress, so it is neither serialized nor stored as a table field.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [StiIgnoreTableField]
        public bool IsDownloading => DownloadProgress != null;

        /// <summary>
        /// Gets or sets a progress of file downloading.
        /// </summary>
        public float? DownloadProgress { get; set; }

        /// <summary>
        /// Получает или задает имя в источнике.
        /// </summary>
        [StiTableField]
        [StiTableIndex]
        [StiTableFieldLengthAttribute(255)]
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
        #endregion

        /// <summary>
        /// New cloud files refresh every fifteen minutes unless set otherwise, matching the
        /// declared default.
        /// </summary>
        public StiCloudFileItem()
        {
            this.RefreshFrequency = StiRefreshFrequency.FifteenMinutes;
        }
    }
}
