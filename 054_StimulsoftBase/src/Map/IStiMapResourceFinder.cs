/*
 * Two lookups from a resource name to a string: Get and GetLang.
 */
namespace Stimulsoft.Base.Map
{
    public interface IStiMapResourceFinder
    {
        string Get(string resourceName);
        string GetLang(string resourceName);
    }
}
