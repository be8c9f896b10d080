using System;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The SQL-92 dialect as PostgreSQL reads it: its scanner (PostgreSQLScanner) takes PUBLIC, the
    /// name of the default schema, as an identifier, and names written without quotes stand in lower
    /// case, as the server keeps them.
    /// </summary>
    public class PostgreSQLSyntaxProvider : SQL92SyntaxProvider
    {
        static PostgreSQLSyntaxProvider()
        {
            Helpers.SyntaxProviderList.RegisterSyntaxProvider(typeof(PostgreSQLSyntaxProvider));
        }

        public PostgreSQLSyntaxProvider()
        {
            IdentCaseSens = IdentCaseSensitivity.SensitiveLowerCase;
        }

        protected override Type GetScannerClass()
        {
            return typeof(PostgreSQLScanner);
        }

        public override string GetSyntaxProviderDescription()
        {
            return "PostgreSQL";
        }
    }
}
