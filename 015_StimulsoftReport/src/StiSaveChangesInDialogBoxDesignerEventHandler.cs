/*
 * Handler signature for saving dialog box changes in the designer.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public delegate void StiSaveChangesInDialogBoxDesignerEventHandler(object sender, StiSaveChangesInDialogBoxDesignerEvenArgs e);

}
