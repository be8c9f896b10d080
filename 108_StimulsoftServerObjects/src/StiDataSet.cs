/*
 * Describes a schema set for one connection kind by key and name, with its tables and relations.
 * Only the constructor sets Ident, and the list members start as null.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiDataSet
    {
        #region Methods
        public override string ToString() => this.Name;

        public StiDataSet(StiConnectionIdent ident)
        {
            this.Ident = ident;
        }
        #endregion

        #region Properties
        public StiConnectionIdent Ident { get; private set; }

        [DefaultValue(null)]
        public string Key { get; set; }

        [DefaultValue(null)]
        public string Name { get; set; }

        [DefaultValue(null)]
        public List<StiDataTable> Tables { get; set; }

        [DefaultValue(null)]
        public List<StiDataRelation> Relations { get; set; }
        #endregion
    }
}
