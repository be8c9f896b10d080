/*
 * An app cell that can hand out its dictionary.
 */
namespace Stimulsoft.Base;

public interface IStiApp : IStiAppCell
{
    IStiAppDictionary GetDictionary();
}
