/*
 * Holds the OLE DB connection string for the Access database file, which is resolved under the
 * application's data directory.
 */
namespace PhoneBook
{
    public class Connecton
    {
        public static string con = " Provider=Microsoft.ACE.OLEDB.12.0;Data Source=|DataDirectory|\\PhoneBookDB.accdb;" + "Persist Security Info=True";
    }
}
