/*
 * Three designer kinds; the native designer window passes Native.
 */
namespace ObtaFen
{
    internal enum StiDesingerType
    {
        Native,
        StimulsoftServer,
        CloudReports
    }
}
