/*
 * Builds the list of database objects a parsed SELECT uses, as StatisticsDatabaseObject records,
 * and rebuilds it on each ReloadStatistics call. Objects resolved to metadata take their schema,
 * name, database and full name from it. Other objects have their written qualified name split into
 * an object name, an optional schema and a database.
 */
using System.Collections;

namespace Stimulsoft.Database
{
    public class StatisticsDatabaseObjectList : StatisticsBase
    {
        private ArrayList fDatabaseObjects;
        public int Count => GetCount();
        public StatisticsDatabaseObject this[int index] => GetItem(index);

        public StatisticsDatabaseObjectList(BaseSyntaxProvider ASyntaxProvider)
            : base(ASyntaxProvider)
        {
            fDatabaseObjects = new ArrayList();
        }

        private int GetCount()
        {
            return fDatabaseObjects.Count;
        }

        private StatisticsDatabaseObject GetItem(int AIndex)
        {
            return (StatisticsDatabaseObject)fDatabaseObjects[AIndex];
        }

        /// <summary>
        /// Passes a new syntax provider on to every record.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            for (int i = 0; i < Count; i++)
                this[i].SyntaxProvider = SyntaxProvider;
        }

        /// <summary>
        /// Clears the list and adds at most one record per used object, in the same order. AQuery
        /// is not read.
        /// </summary>
        internal void ReloadStatistics(SQLSelectStatement AQuery, StatsObjectList AUsedDatabaseObjects)
        {
            fDatabaseObjects.Clear();
            for (int i = 0; i < AUsedDatabaseObjects.Count; i++)
            {
                StatsObject lUsedObj = AUsedDatabaseObjects[i];
                if (lUsedObj.MetadataObject != null)
                {
                    StatisticsDatabaseObject lDbObject = new StatisticsDatabaseObject(SyntaxProvider, lUsedObj.MetadataObject,
                        lUsedObj.MetadataObject.Schema, lUsedObj.MetadataObject.Name, lUsedObj.MetadataObject.Database,
                        lUsedObj.MetadataObject.FullName);
                    fDatabaseObjects.Add(lDbObject);
                }
                else
                {
                    // The written name is cloned to serve as the full name, and its parts are
                    // copied into lDatabase, which is then taken apart. This leaves lFullName with
                    // every part.
                    SQLQualifiedName lDatabase = new SQLQualifiedName(SyntaxProvider);
                    SQLQualifiedName lFullName = lUsedObj.Name.Clone();
                    lDatabase.Assign(lFullName);
                    lDatabase.SyntaxProvider = SyntaxProvider;
                    // An empty name yields no record.
                    if (lDatabase.Count > 0)
                    {
                        // One part is taken off as the object name. A further part becomes the
                        // schema only if one exists and the dialect supports schemas; otherwise an
                        // empty identifier is used. The remainder stays as the database.
                        AstTokenIdentifier lName = lDatabase.ExtractName() as AstTokenIdentifier;

                        AstTokenIdentifier lSchema;
                        if ((lDatabase.Count > 0) && (SyntaxProvider.IsSupportSchemas()))
                            lSchema = lDatabase.ExtractName() as AstTokenIdentifier;
                        else
                            lSchema = new AstTokenIdentifier(SyntaxProvider);

                        StatisticsDatabaseObject lDbObject = new StatisticsDatabaseObject(SyntaxProvider, null, lSchema, lName, lDatabase, lFullName);
                        fDatabaseObjects.Add(lDbObject);
                    }
                }
            }
        }
    }
}
