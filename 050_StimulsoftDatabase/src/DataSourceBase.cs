using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the sources of a query's FROM clause on the diagram: a single source (DataSource)
    /// or a group of sources joined together (DatasourceGroup). A source keeps the FROM node of the
    /// syntax tree it was loaded from (astFromSource); its result is a copy of that node. A source
    /// made under a group joins that group's items and leaves them when it is disposed.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class DataSourceBase : ControlOwner
    {
        #region Fields
        /// <summary>
        /// The FROM node of the source (its object, alias and join kind).
        /// </summary>
        public SQLFromSource astFromSource;
        #endregion

        #region Properties
        public SQLFromSource AstFromSource
        {
            get { return astFromSource; }
        }

        /// <summary>
        /// The query part (union sub-query) the source belongs to.
        /// </summary>
        public UnionSubQuery Query
        {
            get { return ParentUnionSubQuery; }
        }

        /// <summary>
        /// The group that holds the source, or null for the FROM clause itself.
        /// </summary>
        public DatasourceGroup Group
        {
            get { return Owner as DatasourceGroup; }
        }

        public string DataSourceName
        {
            get { return GetDataSourceName(); }
        }
        #endregion

        #region Methods
        protected virtual string GetDataSourceName()
        {
            return astFromSource != null ? astFromSource.SimpleSQL(IdentQuotation.None, ObjectPrefixSkippingEnum.SkipNothing, null, null) : string.Empty;
        }

        protected override AstNode CreateResultAST()
        {
            return astFromSource != null ? (AstNode)astFromSource.Clone() : null;
        }

        /// <summary>
        /// Takes the FROM node; true when the source it names could be read (it has a FROM node).
        /// </summary>
        public virtual bool LoadFromAST(SQLFromSource fs)
        {
            astFromSource = fs;
            if (fs != null)
                fs.Data = this;
            NotifySQLUpdated();
            return fs != null;
        }

        /// <summary>
        /// Reads the links of the source from the join conditions of its FROM node.
        /// </summary>
        public virtual void LoadJoins()
        {
        }

        public virtual void SaveLayout(XmlDocument ADocument, XmlElement AUnionSubQuery)
        {
        }

        public virtual void LoadLayout(XmlElement AUnionSubQuery)
        {
        }

        /// <summary>
        /// Marks the fields that the select list uses.
        /// </summary>
        public virtual void UpdateChecks()
        {
        }

        /// <summary>
        /// Adds the single sources (not the groups) to the list.
        /// </summary>
        public virtual void GetDatasources(ArrayList AList)
        {
        }

        public virtual void GetDatasourceByClass(Type ADatasourceClass, ArrayList AList)
        {
            if (ADatasourceClass.IsInstanceOfType(this))
                AList.Add(this);
        }

        /// <summary>
        /// Adds the FROM nodes of the single sources to the list, the innermost first.
        /// </summary>
        public virtual void GetDatasourcesBottomUp(ArrayList l)
        {
        }

        public virtual bool ContainsDatasource(DataSourceBase ds, bool Recursive)
        {
            return ds == this;
        }

        protected override void Dispose(bool disposing)
        {
            Group?.UnregisterDatasourceBase(this);
            base.Dispose(disposing);
        }
        #endregion

        protected DataSourceBase(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
            : base(AOwner, qb, usq)
        {
            (AOwner as DatasourceGroup)?.RegisterDatasourceBase(this);
        }
    }
}
