/*
 * Right-to-left switch; Yes is 0, so a default value means Yes.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiRightToLeftType
    {
        Yes,

        No
    }
}
