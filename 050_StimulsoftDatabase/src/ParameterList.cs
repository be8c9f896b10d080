/*
 * Holds a Parameter for every SQLExpressionParameter found in an AST. ReloadParameterListFromAST
 * rebuilds the list by a depth-first walk, and the indexer reads it back.
 */
using System.Collections;

namespace Stimulsoft.Database
{
	public class ParameterList
	{
		private ArrayList fItems;

		private ArrayList fASTParamList;

		public int Count => GetCount();

        public Parameter this[int index] => GetItem(index);

        public ParameterList()
		{
			fItems = new ArrayList();
			fASTParamList = new ArrayList();
		}

		private int GetCount()
		{
			return fItems.Count;
		}

		private Parameter GetItem(int AIndex)
		{
			return (Parameter)fItems[AIndex];
		}

		private void AddNodeToListIfParameter(AstNodeBase AST)
		{
			if (AST != null && AST is SQLExpressionParameter)
			{
				fASTParamList.Add(AST);
			}
		}

		public void ReloadParameterListFromAST(AstNode AST)
		{
			fItems.Clear();
			// A null AST leaves the list empty without clearing fASTParamList.
			if (AST == null)
			{
				return;
			}
			fASTParamList.Clear();
			AST.TraverseASTTreeDepthFirst(AddNodeToListIfParameter);
			for (int i = 0; i < fASTParamList.Count; i++)
			{
				fItems.Add(new Parameter((SQLExpressionParameter)fASTParamList[i]));
			}
		}
	}
}
