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

        NewDictionary,

        /// <summary>
        /// The new report keeps its own dictionary and takes from the old one only what the NewReport options allow.
        /// </summary>
        None,

        /// <summary>
        /// The names of the WPF designers' options window for MergeDictionary and NewDictionary.
        /// </summary>
        LoadGenerateMerge = MergeDictionary,

        AlwaysGenerateNew = NewDictionary
    }
}
