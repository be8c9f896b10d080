/*
 * Holds the statistics for one column a query uses: its name, schema, object name and database,
 * the matching metadata field and object when known, and the selected and used-in-text flags. The
 * constructor builds a full name from these parts, and a syntax provider change is pushed down to
 * every stored name.
 */
namespace Stimulsoft.Database
{
    public class StatisticsColumn : StatisticsBase
    {
        private SQLQualifiedName fName;
        private AstTokenIdentifier fSchema;
        private AstTokenIdentifier fObjectName;
        private SQLQualifiedName fDatabase;
        private SQLQualifiedName fFullName;
        private bool fUsedInQueryText;
        private bool fSelected;
        private MetadataField fMetadataField;
        private MetadataObject fMetadataObject;

        public SQLQualifiedName Name => fName;
        public AstTokenIdentifier ObjectName => fObjectName;
        public AstTokenIdentifier Schema => fSchema;
        public SQLQualifiedName Database => fDatabase;
        public SQLQualifiedName FullName => fFullName;
        public bool Selected => fSelected;
        public bool UsedInQueryText => fUsedInQueryText;
        public MetadataObject MetadataObject => fMetadataObject;
        public MetadataField MetadataField => fMetadataField;

        public StatisticsColumn(BaseSyntaxProvider ASyntaxProvider, MetadataField AMetadataField, SQLQualifiedName AName,
                    MetadataObject AMetadataObject, AstTokenIdentifier ASchema, AstTokenIdentifier AObjectName,
                    SQLQualifiedName ADatabase, bool ASelected, bool AUsedInQueryText)
            : base(ASyntaxProvider)
        {
            fMetadataField = AMetadataField;
            fName = AName.Clone();
            fMetadataObject = AMetadataObject;
            fSchema = ASchema.Clone();
            fObjectName = AObjectName.Clone();
            fDatabase = ADatabase.Clone();
            fSelected = ASelected;
            fUsedInQueryText = AUsedInQueryText;
            // Clears the datasource link on the stored database name when it is a database object.
            if (fDatabase is SQLDatabaseObject)
                ((SQLDatabaseObject)fDatabase).Datasource = null;
            // The full name starts from the database name and adds the schema only if its token is
            // non-empty. It then adds the object name, then fName's parts from the last index down
            // to 0.
            fFullName = fDatabase.Clone();
            if (fSchema.Token != "")
                fFullName.AddName(fSchema.Clone());
            fFullName.AddName(fObjectName.Clone());
            for (int i = fName.Count - 1; i >= 0; i--)
                fFullName.AddName(fName[i].Clone());
        }

        /// <summary>
        /// Keeps all five stored names on the same provider as the record.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            fName.SyntaxProvider = SyntaxProvider;
            fSchema.SyntaxProvider = SyntaxProvider;
            fObjectName.SyntaxProvider = SyntaxProvider;
            fDatabase.SyntaxProvider = SyntaxProvider;
            fFullName.SyntaxProvider = SyntaxProvider;
        }
    }
}
