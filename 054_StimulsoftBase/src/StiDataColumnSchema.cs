using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// One column of a table, view or query found in a database schema.
    /// </summary>
    public class StiDataColumnSchema
    {
        #region Properties
        public string Name { get; set; }

        public Type Type { get; set; }

        public bool PrimaryKey { get; set; }
        #endregion

        #region Methods.override
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region Constructors
        public StiDataColumnSchema(string name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }
        #endregion
    }
}
