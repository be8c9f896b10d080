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

        Panel,

        /// <summary>
        /// The parameters are asked neither in a dialog nor in a panel (the dashboard viewer then shows its parameters
        /// button).
        /// </summary>
        NoDialog
    }
}
