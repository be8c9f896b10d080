/*
 * A data source backed by a database object in a FROM clause; its display name is built from that
 * object's qualified name and the alias.
 */
using System.ComponentModel;

namespace Stimulsoft.Database
{

	[ToolboxItem(false)]
	public class DataSourceObject : DataSource
	{
		public SQLDatabaseObject DatabaseObject => GetDatabaseObject();

		public DataSourceObject(ControlOwner AOwner, QueryBuilder qb, UnionSubQuery usq)
			: base(AOwner, qb, usq)
		{
		}

		private SQLDatabaseObject GetDatabaseObject()
		{
			if (astFromSource != null)
			{
				return ((SQLFromObject)astFromSource).FromObj;
			}
			return null;
		}

		/// <summary>
		/// Example: alias "o" over dbo.Orders gives "o (dbo.Orders)". With no alias, a multi-part
		/// name gives the ExtractName token followed by the full name in parentheses, and a
		/// one-part name is shown alone. Without a database object the base name is used.
		/// </summary>
		protected override string GetDataSourceName()
		{
			if (DatabaseObject != null)
			{
				SQLQualifiedName qualifiedName = new SQLQualifiedName(DatabaseObject.SyntaxProvider);
				qualifiedName.Assign(DatabaseObject);
				if (base.Alias != "")
				{
					return base.Alias + " (" + qualifiedName.QualifiedNameWithoutQuotes + ")";
				}
				if (qualifiedName.Count > 1)
				{
					AstToken nameToken = qualifiedName.ExtractName();
					return nameToken.Token + " (" + qualifiedName.QualifiedNameWithoutQuotes + ")";
				}
				return qualifiedName.QualifiedNameWithoutQuotes;
			}
			return base.GetDataSourceName();
		}
	}
}
