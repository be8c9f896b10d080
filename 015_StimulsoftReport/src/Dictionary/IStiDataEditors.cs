using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The designer's dialogs of the connections, which the databases open through StiDataEditorsHelper.
    /// </summary>
    public interface IStiDataEditors
    {
        DialogResult SqlDatabaseEdit(StiSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> SqlDatabaseEditAsync(StiSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult CsvDatabaseEdit(StiCsvDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult DBaseDatabaseEdit(StiDBaseDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult GisDatabaseEdit(StiGisDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult ExcelDatabaseEdit(StiExcelDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult JsonDatabaseEdit(StiJsonDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult XmlDatabaseEdit(StiXmlDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult NoSqlDatabaseEdit(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> NoSqlDatabaseEditAsync(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult HttpDatabaseEdit(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> HttpDatabaseEditAsync(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult NocoDatabaseEdit(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> NocoDatabaseEditAsync(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase);

        bool DataStoreAdapterEdit(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool DataStoreAdapterNew(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool VirtualAdapterEdit(StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool VirtualAdapterNew(StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool DbUserAdapterEdit(StiDbUserAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool DbUserAdapterNew(StiDbUserAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool CrossTabAdapterEdit(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);

        bool CrossTabAdapterNew(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource);
    }
}
