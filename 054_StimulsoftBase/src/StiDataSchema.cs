using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// What a connector finds in a database: tables, views, queries, stored procedures and the
    /// relations between them.
    /// </summary>
    public class StiDataSchema
    {
        #region Properties
        public StiConnectionIdent ConnectionIdent { get; set; }

        public List<StiDataTableSchema> Tables { get; set; } = new List<StiDataTableSchema>();

        public List<StiDataTableSchema> Views { get; set; } = new List<StiDataTableSchema>();

        public List<StiDataTableSchema> Queries { get; set; } = new List<StiDataTableSchema>();

        public List<StiDataTableSchema> StoredProcedures { get; set; } = new List<StiDataTableSchema>();

        public List<StiDataRelationSchema> Relations { get; set; } = new List<StiDataRelationSchema>();
        #endregion

        #region Methods
        /// <summary>
        /// Adds one pair of columns to the relation of this name, creating the relation on its first
        /// pair, so calling it once per column pair builds a composite relation.
        /// </summary>
        public void AddRelationColumns(string relationName, string parentSourceName, string parentColumn, string childSourceName, string childColumn)
        {
            if (this.Relations == null)
                this.Relations = new List<StiDataRelationSchema>();

            var relation = this.Relations.FirstOrDefault(r => r.Name == relationName && r.ParentSourceName == parentSourceName && r.ChildSourceName == childSourceName);
            if (relation == null)
            {
                relation = new StiDataRelationSchema
                {
                    Name = relationName,
                    ParentSourceName = parentSourceName,
                    ChildSourceName = childSourceName
                };
                this.Relations.Add(relation);
            }

            relation.ParentColumns.Add(parentColumn);
            relation.ChildColumns.Add(childColumn);
        }

        /// <summary>
        /// Sorts every list by name, ignoring case; the columns keep their order. Returns this schema.
        /// </summary>
        public StiDataSchema Sort()
        {
            Sort(this.Tables);
            Sort(this.Views);
            Sort(this.Queries);
            Sort(this.StoredProcedures);

            this.Relations?.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));

            return this;
        }

        private static void Sort(List<StiDataTableSchema> list)
        {
            list?.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        #region Constructors
        public StiDataSchema()
        {
        }

        public StiDataSchema(StiConnectionIdent connectionIdent)
        {
            this.ConnectionIdent = connectionIdent;
        }
        #endregion
    }
}
