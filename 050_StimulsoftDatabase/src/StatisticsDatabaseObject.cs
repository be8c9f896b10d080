/*
 * Describes one database object used by a query: its metadata object plus schema, name, database
 * and full name, each held as a separate clone.
 */
namespace Stimulsoft.Database
{

	public class StatisticsDatabaseObject : StatisticsBase
	{
		private AstTokenIdentifier fSchema;

		private AstTokenIdentifier fName;

		private SQLQualifiedName fDatabase;

		private SQLQualifiedName fFullName;

		private MetadataObject fMetadataObject;

        public AstTokenIdentifier Schema => fSchema;

        public AstTokenIdentifier Name => fName;

        public SQLQualifiedName Database => fDatabase;

        public SQLQualifiedName FullName => fFullName;

        public MetadataObject MetadataObject => fMetadataObject;

        public StatisticsDatabaseObject(BaseSyntaxProvider ASyntaxProvider, MetadataObject AMetadataObject, AstTokenIdentifier ASchema, AstTokenIdentifier AName, SQLQualifiedName ADatabase, SQLQualifiedName AFullName)
			: base(ASyntaxProvider)
		{
			fMetadataObject = AMetadataObject;
			// Each part is cloned so the statistics do not share nodes with the query's AST, and a
			// null part becomes an empty one with the given provider. AFullName has no null
			// fallback and must be given.
			fSchema = ((ASchema != null) ? ASchema.Clone() : new AstTokenIdentifier(ASyntaxProvider));
			fName = ((AName != null) ? AName.Clone() : new AstTokenIdentifier(ASyntaxProvider));
			fDatabase = ((ADatabase != null) ? ADatabase.Clone() : new SQLQualifiedName(ASyntaxProvider));
			fFullName = AFullName.Clone();
			// The Datasource link is cleared on the copy, so the statistics entry does not point
			// back at a query data source.
			if (fFullName is SQLDatabaseObject)
			{
				((SQLDatabaseObject)fFullName).Datasource = null;
			}
		}

		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			// The new provider is also passed on to the four cloned parts.
			base.SetSyntaxProvider(Value);
			fSchema.SyntaxProvider = SyntaxProvider;
			fName.SyntaxProvider = SyntaxProvider;
			fDatabase.SyntaxProvider = SyntaxProvider;
			fFullName.SyntaxProvider = SyntaxProvider;
		}
	}
}
