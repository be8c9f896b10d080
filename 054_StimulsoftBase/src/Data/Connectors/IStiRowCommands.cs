using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Base.Data.Connectors;

/// <summary>
/// Every command addresses rows by maps from column name to value, so a composite key is passed as
/// one dictionary. Insert returns object, while Update and Delete return row counts.
/// </summary>
public interface IStiRowCommands
{
    /// <summary>
    /// Загружает одну строку по составному ключу: keys — имя PK-колонки → значение.
    /// </summary>
    DataTable Select(string tableName, Dictionary<string, object> keys);

    /// <summary>
    /// Вставляет строку; keyColumns — имена PK-/UNIQUE-колонок (для SQLite — rowid alias).
    /// </summary>
    object Insert(string tableName,
        string[] keyColumns,
        Dictionary<string, object> values);

    /// <summary>
    /// Обновляет строку по значениям ключа и возвращает количество изменённых записей.
    /// Если запись не найдена или не изменилась — возвращается 0.
    /// </summary>
    int Update(string tableName,
        Dictionary<string, object> keys,
        Dictionary<string, object> values);

    /// <summary>
    /// Удаляет строку по значениям ключа и возвращает количество удалённых записей.
    /// Если запись не найдена — возвращается 0.
    /// </summary>
    int Delete(string tableName, Dictionary<string, object> keys);
}
