using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The designer's dialogs of the connections, which the databases open through StiDataEditorsHelper.
    /// </summary>
    public interface IStiDataEditors
    {
        DialogResult NoSqlDatabaseEdit(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> NoSqlDatabaseEditAsync(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult HttpDatabaseEdit(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> HttpDatabaseEditAsync(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase);

        DialogResult NocoDatabaseEdit(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase);

        Task<DialogResult> NocoDatabaseEditAsync(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase);
    }
}
