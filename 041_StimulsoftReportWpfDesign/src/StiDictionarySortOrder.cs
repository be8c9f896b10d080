/*
 * Internal sort order choices: Asc, Desc or None.
 */
namespace Stimulsoft.Report.WpfDesign
{
    internal enum StiDictionarySortOrder
    {
        Asc,
        Desc,
        None
    }
}
