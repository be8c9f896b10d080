/*
 * Builds a SubQuery for a sub-select met while loading a syntax tree. AParam must be an
 * InternalSubqueriesLoader, whose loader becomes the owner, records this proxy and supplies the
 * parent union select. The new SubQuery is loaded from the tree and gets controls only when the
 * owner already has them. GetASTTree returns its current ResultAST rather than the original tree.
 */
using Stimulsoft.Database;

namespace Stimulsoft.Database
{
    public class SubSelectStatementProxy : SQLSubSelectStatementProxy
    {
        private SubQuery fSubQuery;

        private ControlOwner fOwner;
        
        private AstNode fRootNode;
        public AstNode RootNode
        {
            get
            {
                return fRootNode;
            }
        }

        public SubQuery SubQuery
        {
            get { return fSubQuery; }
        }

        public SubSelectStatementProxy(BaseSyntaxProvider sp, object AParam, SQLSubSelectStatement ASubQuery) : base(sp, AParam, ASubQuery)
        {
            fOwner = (((InternalSubqueriesLoader)AParam).Loader);
            fRootNode = (((InternalSubqueriesLoader)AParam).RootNode);            
            
            fOwner.fOwnedSubQueries.Add(this);

            fSubQuery = new SubQuery(fOwner, fOwner.QueryBuilder, fOwner.ParentUnionSubQuery);
            fSubQuery.LoadFromAST(ASubQuery);
            if (((fOwner.ControlsCreated && fSubQuery.CanCreateControls())))
                fSubQuery.CreateControls();

        }

        public override SQLSubSelectStatement GetASTTree()
        {
            return (SQLSubSelectStatement)fSubQuery.ResultAST;
        }

    }
}
