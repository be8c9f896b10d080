namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Base class of the checks of a user function of the dictionary.
    /// </summary>
    public abstract class StiUserFunctionCheck : StiCheck
    {
        #region Properties.Override
        public override StiCheckObjectType ObjectType
        {
            get
            {
                return StiCheckObjectType.UserFunction;
            }
        }
        #endregion
    }
}
