/*
 * Base contract for app items that keep a string key, read by GetKey and replaced by SetKey.
 */
namespace Stimulsoft.Base
{
    public interface IStiAppCell
    {
        string GetKey();
        void SetKey(string key);
    }
}
