namespace Stimulsoft.Base.Databases;

/// <summary>
/// A JSON table whose Content leaves out the properties that have columns of their own.
/// </summary>
public interface IStiReduceJson
{
}
