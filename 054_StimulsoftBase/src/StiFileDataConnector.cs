using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The data connectors of files (CSV, dBase, Excel, JSON, XML): each reads the content of a file into a DataSet;
    /// the test of a connection is a read, the schema is the tables and columns that the read gives.
    /// </summary>
    public abstract class StiFileDataConnector : StiDataConnector
    {
        #region Properties
        /// <summary>
        /// The type of the file items that this connector reads.
        /// </summary>
        public abstract StiFileType FileType { get; }

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override bool IsAvailable => true;
        #endregion

        #region Methods
        public abstract DataSet GetDataSet(StiFileDataOptions options);

        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }

        public StiTestConnectionResult TestConnection(StiFileDataOptions options)
        {
            try
            {
                GetDataSet(options);
                return StiTestConnectionResult.MakeFine();
            }
            catch (Exception exception)
            {
                return StiTestConnectionResult.MakeWrong(exception.Message);
            }
        }

        public StiDataSchema RetrieveSchema(StiFileDataOptions options)
        {
            var dataSet = GetDataSet(options);
            var schema = new StiDataSchema { ConnectionIdent = ConnectionIdent };
            if (dataSet == null) return schema;

            foreach (DataTable table in dataSet.Tables)
                schema.Tables.Add(new StiDataTableSchema(table));

            foreach (DataRelation relation in dataSet.Relations)
            {
                for (var index = 0; index < relation.ParentColumns.Length; index++)
                    schema.AddRelationColumns(relation.RelationName, relation.ParentTable.TableName, relation.ParentColumns[index].ColumnName,
                        relation.ChildTable.TableName, relation.ChildColumns[index].ColumnName);
            }

            return schema;
        }

        /// <summary>
        /// The file connector of the connection ident, or null for the other kinds of connections.
        /// </summary>
        public static StiFileDataConnector Get(StiConnectionIdent ident)
        {
            switch (ident)
            {
                case StiConnectionIdent.CsvDataSource: return new StiCsvConnector();
                case StiConnectionIdent.DBaseDataSource: return StiDBaseConnector.Get();
                case StiConnectionIdent.ExcelDataSource: return new StiExcelConnector();
                case StiConnectionIdent.JsonDataSource: return new StiJsonConnector();
                case StiConnectionIdent.XmlDataSource: return new StiXmlConnector();
                default: return null;
            }
        }
        #endregion
    }
}
