/*
 * Declares an internal class with no fields, properties or methods.
 */
namespace Stimulsoft.Client.Web
{
    internal class StiEmptyObject
    {
    }
}
