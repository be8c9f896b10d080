/*
 * A keyed app cell that also gives its name and the app that owns it.
 */
namespace Stimulsoft.Base;

public interface IStiAppComponent : IStiAppCell
{
    string GetName();
    IStiApp GetApp();
}
