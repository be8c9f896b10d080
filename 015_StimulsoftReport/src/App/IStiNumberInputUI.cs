/*
 * Number input contract; its decimal Value is non-nullable, so it always holds a number.
 */
#region using


#endregion

namespace Stimulsoft.Report.App
{
    public interface IStiNumberInputUI
    {
        #region Properties
        decimal Value { get; set; }
        #endregion
    }
}
