/*
 * Links a subquery from the SQL tree to a SubQuery object: the constructor builds and loads that
 * SubQuery under the loader's owner, and GetASTTree returns the SubQuery's rebuilt ResultAST
 * rather than the parsed node.
 */
namespace Stimulsoft.Database
{
    public class SubSelectStatementProxy : SQLSubSelectStatementProxy
    {
        #region Fields

        SubQuery fSubQuery;
        ControlOwner fOwner;
        AstNode fRootNode;
        #endregion

        #region Properties

        public AstNode RootNode { get { return fRootNode; } }

        public SubQuery SubQuery { get { return fSubQuery; } }

        #endregion

        #region Constructors

        /// <summary>
        /// AParam must be an InternalSubqueriesLoader; the proxy is registered in the owner's
        /// fOwnedSubQueries before the SubQuery is built.
        /// </summary>
        public SubSelectStatementProxy(BaseSyntaxProvider sp, object AParam, SQLSubSelectStatement ASubQuery) : base (sp, AParam, ASubQuery)
		{
            fOwner = ((InternalSubqueriesLoader)AParam).Loader;
            fRootNode = ((InternalSubqueriesLoader)AParam).RootNode;
            fOwner.fOwnedSubQueries.Add(this);
            fSubQuery = new SubQuery(fOwner, fOwner.QueryBuilder, fOwner.ParentUnionSubQuery);
            fSubQuery.LoadFromAST(ASubQuery);
			// если у владельца панели уже созданы
			if (fOwner.ControlsCreated && fSubQuery.CanCreateControls())
                fSubQuery.CreateControls();
        }
        #endregion

        public override SQLSubSelectStatement GetASTTree() { return (SQLSubSelectStatement) this.fSubQuery.ResultAST; }
    }
}
