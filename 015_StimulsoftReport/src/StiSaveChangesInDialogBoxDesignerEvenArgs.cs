#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The arguments of the event that the designer raises when it saves the changes made in a dialog
    /// box (StiSaveChangesInDialogBoxDesignerEventHandler).
    /// </summary>
    public class StiSaveChangesInDialogBoxDesignerEvenArgs : EventArgs
    {
    }
}
