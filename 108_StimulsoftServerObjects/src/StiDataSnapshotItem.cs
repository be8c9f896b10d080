/*
 * Describes a resource item holding a data snapshot with an optional type and a state key. The
 * parameterless constructor generates a fresh key through StiKeyHelper, while the other
 * constructor takes one supplied by the caller.
 */
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiDataSnapshotItem : StiResourceItem, IStiStateKey
    {
        #region IStiStateKey
        [System.ComponentModel.DefaultValue(default(string))]
        public string StateKey { get; set; }
        #endregion IStiStateKey

        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DataSnapshotItem;
        #endregion IStiIdent

        #region Properties
        [System.ComponentModel.DefaultValue(null)]
        public StiDataSnapshotType? Type { get; set; }
        #endregion Properties

        #region Constructor
        public StiDataSnapshotItem() : this(StiKeyHelper.GenerateKey())
        {
        }

        /// <summary>
        /// The key is assigned exactly as given, without any check.
        /// </summary>
        public StiDataSnapshotItem(string key)
        {
            this.Key = key;
        }
        #endregion Constructor
    }
}
