/*
 * Date picker contract whose nullable DateTime Value can also hold no date.
 */
#region using

using System;

#endregion

namespace Stimulsoft.Report.App
{
    public interface IStiDatePickerUI
    {
        #region Properties
        DateTime? Value { get; set; }
        #endregion
    }
}
