#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiParametersDisplayMode
    {
        /// <summary>
        /// Dialog is zero, so an unset mode reads as Dialog.
        /// </summary>
        Dialog,

        Panel
    }
}
