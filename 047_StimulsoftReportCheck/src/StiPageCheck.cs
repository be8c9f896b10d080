namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Base class of the checks of a page.
    /// </summary>
    public abstract class StiPageCheck : StiCheck
    {
        #region Properties.Override
        public override StiCheckObjectType ObjectType
        {
            get
            {
                return StiCheckObjectType.Page;
            }
        }
        #endregion
    }
}
