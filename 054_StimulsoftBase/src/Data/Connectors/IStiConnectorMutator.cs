/*
 * Row-changing operations that report success as a bool; Delete finds its row by a single integer
 * id.
 */
namespace Stimulsoft.Base.Data.Connectors;

public interface IStiConnectorMutator
{
    bool Insert(string tableName, string[] columns, object[] values);

    bool Update(string tableName, string[] columns, object[] values);

    bool Delete(string tableName, int id);
}
