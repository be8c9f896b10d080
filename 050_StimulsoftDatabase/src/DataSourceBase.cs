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

        private DatasourceGroup fGroup;
        #endregion

        #region Properties
        public SQLFromSource AstFromSource
        {
            get { return astFromSource; }
        }

        /// <summary>
        /// The query part (union sub-query) whose FROM clause holds the source.
        /// </summary>
        public UnionSubQuery Query
        {
            get
            {
                for (var owner = Owner; owner != null; owner = (owner as ControlOwner)?.Owner)
                {
                    if (owner is UnionSubQuery) return (UnionSubQuery)owner;
                }
                return null;
            }
        }

        /// <summary>
        /// The group that holds the source, or null for the FROM clause itself; setting it moves the
        /// source to the end of the other group's items.
        /// </summary>
        public DatasourceGroup Group
        {
            get { return fGroup; }
            set
            {
                if (fGroup == value) return;
                fGroup?.UnregisterDatasourceBase(this);
                fGroup = value;
                fGroup?.RegisterDatasourceBase(this);
            }
        }

        /// <summary>
        /// How the source is joined to the sources before it (null: listed with a comma).
        /// </summary>
        public SQLJoinKind JoinKind
        {
            get { return astFromSource?.JoinKind; }
            set
            {
                if (astFromSource == null || astFromSource.JoinKind == value) return;
                astFromSource.JoinKind = value;
                NotifySQLUpdated();
            }
        }

        /// <summary>
        /// The class of the join kind; setting another class makes a join of that class from the present one.
        /// </summary>
        public Type JoinKindClass
        {
            get { return JoinKind?.GetType(); }
            set
            {
                if (value == JoinKindClass) return;
                if (value == null)
                {
                    JoinKind = null;
                    return;
                }
                var joinKind = (SQLJoinKind)Activator.CreateInstance(value, astFromSource.SyntaxProvider);
                if (JoinKind != null)
                    joinKind.Assign(JoinKind);
                JoinKind = joinKind;
            }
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

        /// <summary>
        /// A copy of the FROM node whose join condition is the condition of the links that join the
        /// source in the FROM clause (several are joined with And).
        /// </summary>
        protected override AstNode CreateResultAST()
        {
            if (astFromSource == null) return null;

            var result = (SQLFromSource)astFromSource.Clone();
            result.JoinOn = null;
            if (Group != null)
            {
                SQLExpressionAnd and = null;
                foreach (var link in Group.Links)
                {
                    if (link.DatasourceOwner != this || link.Place != LinkPlace.From || link.LinkExpression == null) continue;

                    var condition = (SQLExpressionItem)link.LinkExpression.Clone();
                    if (result.JoinOn == null)
                    {
                        result.JoinOn = condition;
                        continue;
                    }
                    if (and == null)
                    {
                        and = new SQLExpressionAnd(astFromSource.SyntaxProvider);
                        and.Add(result.JoinOn);
                        result.JoinOn = and;
                    }
                    and.Add(condition);
                }
            }
            return result;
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
        /// Turns the join condition of the FROM node into a link of the FROM clause that joins this source.
        /// </summary>
        public virtual void LoadJoins()
        {
            if (astFromSource?.JoinOn == null || Query == null) return;

            var condition = astFromSource.JoinOn;
            astFromSource.JoinOn = null;
            Query.FromClause.AddLinkAST(this, condition, LinkPlace.From, false);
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
            Group = null;
            base.Dispose(disposing);
        }
        #endregion

        protected DataSourceBase(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
            : base(AOwner, qb, usq)
        {
            Group = AOwner as DatasourceGroup;
        }
    }
}
