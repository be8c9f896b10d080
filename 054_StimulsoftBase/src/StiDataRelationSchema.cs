using System.Collections.Generic;

namespace Stimulsoft.Base
{
    /// <summary>
    /// A relation found in a database schema: pairs of parent and child columns, matched by
    /// position.
    /// </summary>
    public class StiDataRelationSchema
    {
        #region Properties
        public string Name { get; set; }

        public string ParentSourceName { get; set; }

        public string ChildSourceName { get; set; }

        public List<string> ParentColumns { get; set; } = new List<string>();

        public List<string> ChildColumns { get; set; } = new List<string>();
        #endregion

        #region Methods.override
        public override string ToString()
        {
            return this.Name;
        }
        #endregion
    }
}
