/*
 * Describes a data element for one table. It acts as a folder, carries a state key, an indexed
 * source name of up to 255 characters, the time of its last refresh and a refresh frequency that
 * starts at Always.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Server.Objects
{
    public class StiDataTableItem : StiDataElementItem, IStiFolder, IStiStateKey
    {
        #region IStiFolder
        [DefaultValue(false)]
        public bool HasItems { get; set; }

        /// <summary>
        /// Fixed at true and neither serialized nor stored, so every data table, including Excel
        /// tables derived from this class, reports itself as a folder.
        /// </summary>
        [JsonIgnore]
        [DefaultValue(true)]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsFolder => true;
        #endregion IStiFolder

        #region IStiStateKey

        [DefaultValue(default(string))]
        public string StateKey { get; set; }


        #endregion IStiStateKey

        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DataTableItem;
        #endregion IStiIdent

        #region Properties
        [DefaultValue(default(string))]
        [Base.Databases.StiTableField]
        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string NameInSource { get; set; }

        [DefaultValue(null)]
        public DateTime? Refreshed { get; set; }

        [DefaultValue(StiRefreshFrequency.Always)]
        public StiRefreshFrequency RefreshFrequency { get; set; } = StiRefreshFrequency.Always;
        #endregion Properties
    }
}
