namespace Stimulsoft.Report.Components
{
    public enum StiImageProcessingDuplicatesType
    {
        #region Fields
        None,
        Merge,
        Hide,
        RemoveImage,
        GlobalMerge,
        GlobalHide,
        GlobalRemoveImage
        #endregion
    }
}
