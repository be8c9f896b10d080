namespace Stimulsoft.Report.Components
{
    public enum StiProcessingDuplicatesType
    {
        #region Fields
        None,
        Merge,
        Hide,
        RemoveText,
        BasedOnTagMerge,
        BasedOnTagHide,
        BasedOnTagRemoveText,
        GlobalMerge,
        GlobalHide,
        GlobalRemoveText,
        BasedOnValueRemoveText,
        BasedOnValueAndTagMerge,
        BasedOnValueAndTagHide,
        GlobalBasedOnValueRemoveText,
        GlobalBasedOnValueAndTagMerge,
        GlobalBasedOnValueAndTagHide
        #endregion
    }
}
