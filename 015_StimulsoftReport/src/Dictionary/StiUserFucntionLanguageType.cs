/*
 * Two language choices, C# or VB, for user functions.
 */
namespace Stimulsoft.Report.Dictionary
{
    public enum StiUserFucntionLanguageType
    {
        CSharp,
        VB
    }
}
