/*
 * Holds the owner and AST root that LoadSubQueries passes along.
 */
namespace Stimulsoft.Database
{
	internal class InternalSubqueriesLoader
	{
		public ControlOwner Loader;
		public AstNode RootNode;
	}
}
