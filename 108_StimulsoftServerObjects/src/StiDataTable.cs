/*
 * Describes one table by key, name in the source and display name, with its column and parameter
 * lists. All members default to null, and ToString returns Name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiDataTable
    {
        #region Methods
        public override string ToString() => this.Name;
        #endregion

        #region Properties
        [DefaultValue(null)]
        public string Key { get; set; }

        [DefaultValue(null)]
        public string NameInSource { get; set; }

        [DefaultValue(null)]
        public string Name { get; set; }

        [DefaultValue(null)]
        public List<StiDataColumn> Columns { get; set; }

        [DefaultValue(null)]
        public List<StiDataParameter> Parameters { get; set; }
        #endregion
    }
}
