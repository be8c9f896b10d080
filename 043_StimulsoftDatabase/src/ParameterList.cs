/*
 * Read-only list of Parameter snapshots rebuilt from a syntax tree; fASTParamList is a scratch
 * list that the traversal fills and that is then wrapped item by item.
 */
using System.Collections;

namespace Stimulsoft.Database
{
	public class ParameterList
	{
		#region Fields
		private ArrayList fItems;

		public int Count
		{
			get { return GetCount(); }
		}

		public Parameter this[int index]
		{
			get { return GetItem(index); }
		}
		#endregion

		#region Internal fields
		private ArrayList fASTParamList; /* of SQLExpressionParameter */
		#endregion

		#region Constructor

		public ParameterList() : base()
		{
			fItems = new ArrayList();
			fASTParamList = new ArrayList();
		}
		#endregion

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
			if ((AST != null) && (AST is SQLExpressionParameter))
				fASTParamList.Add(AST);
		}

		/// <summary>
		/// Items come in depth-first traversal order with one entry per parameter node, so a
		/// parameter written twice appears twice; a null tree leaves the list empty.
		/// </summary>
		public void ReloadParameterListFromAST(AstNode AST)
		{
			fItems.Clear();
			if (AST != null)
			{
				fASTParamList.Clear();
				AST.TraverseASTTreeDepthFirst(new AstTraverseProc(AddNodeToListIfParameter));
				for (int I = 0; I < fASTParamList.Count; I++)
					fItems.Add(new Parameter((SQLExpressionParameter)fASTParamList[I]));
			}
		}
	}

}
