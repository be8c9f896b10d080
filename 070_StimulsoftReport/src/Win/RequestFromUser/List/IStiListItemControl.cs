/*
 * Contract for a list entry control exposing its value, focus and string form.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report.Win.Parameters.List
{
    public interface IStiListItemControl
    {
        object Value
        {
            get;
        }

        void SetFocus();

        string GetValueStr();
    }
}
