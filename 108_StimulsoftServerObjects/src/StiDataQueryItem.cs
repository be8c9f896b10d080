/*
 * Describes a data element defined by query text, an optional parameter list and a query type,
 * together with a state key and a refresh frequency. Type and RefreshFrequency start at Query and
 * Always, matching their declared defaults.
 */
using System;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Server.Objects
{
    public class StiDataQueryItem : StiDataElementItem, IStiStateKey
    {
        #region IStiStateKey
        [System.ComponentModel.DefaultValue(default(string))]
        public string StateKey { get; set; }
        #endregion IStiStateKey

        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DataQueryItem;
        #endregion IStiIdent

        #region Properties
        [System.ComponentModel.DefaultValue(default(string))]
        public string Query { get; set; }
        
        /// <summary>
        /// Parameters stays null until assigned, so code reading it has to allow for null.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<StiDataParameter>))]
        public System.Collections.Generic.List<StiDataParameter> Parameters { get; set; }

        [System.ComponentModel.DefaultValue(StiRefreshFrequency.Always)]
        public StiRefreshFrequency RefreshFrequency { get; set; } = StiRefreshFrequency.Always;

        [System.ComponentModel.DefaultValue(StiQueryType.Query)]
        public StiQueryType Type { get; set; } = StiQueryType.Query;
        #endregion Properties
    }
}
