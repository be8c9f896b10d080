/*
 * Parameterless generic delegate returning a T, supplied by each caller.
 */
namespace Stimulsoft.Base.Json.Utilities
{
    internal delegate T Creator<T>();
}
