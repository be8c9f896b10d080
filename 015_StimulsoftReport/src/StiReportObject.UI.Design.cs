/*
 * Declares an enum with three designer specification options.
 */
namespace Stimulsoft.Report
{
    public enum StiDesignerSpecification
    {
        /// <summary>
        /// Listed first, so this is the default zero value.
        /// </summary>
        Auto,
        Developer,
        BICreator
    }
}
