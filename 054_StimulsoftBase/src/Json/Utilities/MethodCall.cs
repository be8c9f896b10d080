/*
 * Delegate taking a typed target plus params arguments and returning TResult.
 */
namespace Stimulsoft.Base.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
