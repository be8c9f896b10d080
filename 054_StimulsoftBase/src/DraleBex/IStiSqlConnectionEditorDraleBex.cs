/*
 * An editor that supplies a connection string and its database type name.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiSqlConnectionEditorDraleBex : IStiEditorDraleBex
    {
        string GetConnectionString();

        string GetDatabaseType();
    }
}
