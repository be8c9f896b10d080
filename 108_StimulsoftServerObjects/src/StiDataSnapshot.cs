/*
 * Holds data as serialized bytes, a DataTable or a DataSet, converting lazily between the bytes
 * and the object form that Type calls for. The static factories fix Type at creation and may
 * supply both forms at once. GetContent serializes an object on first need and caches the bytes;
 * GetDataSet and GetDataTable rebuild an object from the bytes and cache it. Type decides which
 * getter applies: a DataTable snapshot refuses GetDataSet, and a DataSet snapshot answers
 * GetDataTable only with a copy of a named table.
 */
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

using StiReport = Stimulsoft.Report.StiReport;

namespace Stimulsoft.Server.Objects
{
    #region StiDataSnapshot
    public class StiDataSnapshot
    {
        #region Fields
        /// <summary>
        /// Cached bytes; once set, GetContent returns them without looking at the objects.
        /// </summary>
        private byte[] content;

        private DataTable dataTable;

        private DataSet dataSet;
        #endregion

        #region Properties
        public StiDataSnapshotType Type { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the StiDataSnapshot object is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.content == null && this.dataTable == null && this.dataSet == null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the contents of StiDataSnapshot in an array of bytes.
        /// </summary>
        /// <returns>The contents of StiDataSnapshot in an array of bytes.</returns>
        public byte[] GetContent()
        {
            if (this.content != null) return this.content;

           // When both objects are present the DataSet's bytes win, because its line runs second.
           // A factory given both an object and bytes returns the given bytes unchanged.
           if (this.dataTable != null) content = DataTableExtensions.WriteToArray(this.dataTable);
           if (this.dataSet != null) content = DataSetExtensions.WriteToArray(this.dataSet);

            return this.content;
        }

        /// <summary>
        /// Returns the DataSet, which the StiDataSnapshot object owns.
        /// </summary>
        /// <returns>DataSet, which the StiDataSnapshot object owns.</returns>
        public DataSet GetDataSet()
        {
            // Throws for DataTable snapshots. With neither a cached set nor bytes, the result is
            // null.
            if (this.Type == StiDataSnapshotType.DataTable)
                throw new StiNotSupportedException();

            if (this.dataSet != null) return dataSet;

            if (this.content != null)
            {
                this.dataSet = new DataSet();
                this.dataSet.Read(this.content);
            }

            return this.dataSet;
        }
        
        /// <summary>
        /// Returns the DataTable, which the StiDataSnapshot object owns, or a copy of the named table of its DataSet.
        /// </summary>
        public DataTable GetDataTable(string tableName = null)
        {
            if (this.Type == StiDataSnapshotType.DataSet)
            {
                // With no table name there is nothing to pick from the set, so the result is null.
                if (string.IsNullOrWhiteSpace(tableName)) return null;

                var ds = this.GetDataSet();
                // The field check guards against GetDataSet having returned null. A name missing
                // from the set gives null, and a found table is copied so changes to it do not
                // reach the cached set.
                if (this.dataSet != null && ds.Tables[tableName] != null)
                    return ds.Tables[tableName].Copy();
            }
            else
            {
                // Bytes are read into a table only once; later calls return the cached table and
                // ignore tableName.
                if (this.dataTable == null && this.content != null)
                {
                    this.dataTable = new DataTable();
                    // A supplied name replaces the table's name before reading; without one the
                    // table keeps the name it was created with.
                    this.dataTable.TableName = string.IsNullOrWhiteSpace(tableName) ? dataTable.TableName : tableName;
                    this.dataTable.Read(this.content);
                }
                return dataTable;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// These four factories are the only way to set the private fields and Type, which has a
        /// private setter.
        /// </summary>
        public static StiDataSnapshot GetAsDataTable(byte[] content)
        {
            return new StiDataSnapshot()
            {
                content = content,
                Type = StiDataSnapshotType.DataTable
            };
        }

        public static StiDataSnapshot GetAsDataTable(DataTable dataTable, byte[] content = null)
        {
            return new StiDataSnapshot()
            {
                content = content,
                dataTable = dataTable,
                Type = StiDataSnapshotType.DataTable
            };
        }

        public static StiDataSnapshot GetAsDataSet(byte[] content)
        {
            return new StiDataSnapshot()
            {
                content = content,
                Type = StiDataSnapshotType.DataSet
            };
        }

        public static StiDataSnapshot GetAsDataSet(DataSet dataSet, byte[] content = null)
        {
            return new StiDataSnapshot()
            {
                content = content,
                dataSet = dataSet,
                Type = StiDataSnapshotType.DataSet
            };
        }
    }
    #endregion
}
