/*
 * Links a parent source to a child source by name, with lists of parent and child column names.
 * Every member defaults to null, and ToString shows Name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiDataRelation
    {
        #region Properties
        [DefaultValue(null)]
        public string Name { get; set; }

        [DefaultValue(null)]
        public string ParentSourceName { get; set; }

        [DefaultValue(null)]
        public string ChildSourceName { get; set; }

        [DefaultValue(null)]
        public List<string> ChildColumns { get; set; }

        [DefaultValue(null)]
        public List<string> ParentColumns { get; set; }

        #endregion

        #region Methods
        public override string ToString() => this.Name;
        #endregion
    }
}
