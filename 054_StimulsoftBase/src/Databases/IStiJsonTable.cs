namespace Stimulsoft.Base.Databases;

/// <summary>
/// A table that keeps each element as JSON in its Content column; only the properties marked as table
/// fields have columns of their own.
/// </summary>
public interface IStiJsonTable
{
}
