/*
 * Handler signature for going to a component, taking StiGotoCompEventArgs.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void StiGotoCompEventHandler(object sender, StiGotoCompEventArgs e);

}
