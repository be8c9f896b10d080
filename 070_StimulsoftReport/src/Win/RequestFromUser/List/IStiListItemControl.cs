#region Using directives


#endregion

namespace Stimulsoft.Report.Win.RequestFromUser.List
{
    /// <summary>
    /// Contract for one entry control in a list of values.
    /// </summary>
    public interface IStiListItemControl
    {
        object Value
        {
            get;
        }

        /// <summary>
        /// Moves input focus into the control.
        /// </summary>
        void SetFocus();
    }
}
