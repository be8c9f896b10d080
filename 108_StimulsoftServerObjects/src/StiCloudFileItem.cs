/*
 * Describes a file item whose content comes from a cloud source. On top of the file item, it
 * records the file's name in that source, the time of the last refresh and a refresh frequency. It
 * also holds an optional download progress, and the presence of that value is what marks a
 * download as running.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiCloudFileItem : StiFileItem
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.CloudFileItem;               
        #endregion IStiIdent

        #region Properties                
        /// <summary>
        /// Computed from DownloadProgress rather than stored, so it is kept out of JSON and the
        /// table; setting the progress back to null ends the downloading state.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [Base.Databases.StiIgnoreTableField]
        public bool IsDownloading => this.DownloadProgress != null;

        public float? DownloadProgress { get; set; }

        [System.ComponentModel.DefaultValue(default(string))]
        [Base.Databases.StiTableField]
        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string NameInSource { get; set; }


        [System.ComponentModel.DefaultValue(null)]
        public DateTime? Refreshed { get; set; }

        [System.ComponentModel.DefaultValue(StiRefreshFrequency.Always)]
        public StiRefreshFrequency RefreshFrequency { get; set; } = StiRefreshFrequency.Always;
        #endregion Properties
    }
}
