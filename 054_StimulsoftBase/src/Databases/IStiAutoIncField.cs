namespace Stimulsoft.Base.Databases;

/// <summary>
/// A table with an auto-increment column beside its key, which orders its rows as they were added.
/// </summary>
public interface IStiAutoIncField
{
}
