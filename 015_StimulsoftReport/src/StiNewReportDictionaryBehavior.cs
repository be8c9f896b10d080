#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiNewReportDictionaryBehavior
    {
        /// <summary>
        /// MergeDictionary is zero, so it is what an unset value selects.
        /// </summary>
        MergeDictionary,

        NewDictionary
    }
}
