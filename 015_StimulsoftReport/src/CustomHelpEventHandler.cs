/*
 * Handler signature for custom help requests, taking the sender and a CustomHelpEventArgs.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void CustomHelpEventHandler(object sender, CustomHelpEventArgs e);
}
