/*
 * Serves as the base for commands that page through a data source. Index and Count choose the
 * window, DataFormatType sets the encoding, and the Result properties return the data, whether
 * more follows, and a version key.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Services;
using System;
using System.ComponentModel;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region DataCommands
    #region StiDataRequestCommand
    public abstract class StiDataRequestCommand : StiCommand
    {
        #region Properties
        /// <summary>
        /// A new permissions object is built on every get, asking for Run rights on item data
        /// sources.
        /// </summary>
        public override StiCommandPermissions Permissions
        {
            get
            {
                return new StiCommandPermissions { ItemDataSources = StiPermissions.Run };
            }
        }

        [DefaultValue(StiDataFormatType.Csv)]
        public StiDataFormatType DataFormatType { get; set; }

        /// <summary>
        /// ClearArguments reads these attributes, so a cleared command returns to Index 0, Count
        /// 5000 and Csv, matching the constructor.
        /// </summary>
        [DefaultValue(0)]
        public int Index { get; set; }

        [DefaultValue(5000)]
        public int Count { get; set; }

        public string VersionKey { get; set; }

        public string ResultData { get; set; }

        public bool? ResultNextExists { get; set; }

        public string ResultVersionKey { get; set; }
        #endregion

        #region Methods
        public StiDataRequestCommand()
        {
            Index = 0;
            Count = 5000;
            DataFormatType = StiDataFormatType.Csv;
        }
        #endregion
    }
    #endregion
    #endregion
}
