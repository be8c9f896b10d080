/*
 * Opens the components toolbox window for a designer, first closing any active in-place editor,
 * then owning it by the root window and registering it with StiWpfInplaceDesigner.AllWindows.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using ObtaFen.Designer;
using Stimulsoft.Report.Design;

namespace ObtaFen.Toolbars
{
    public static class StiToolboxSetupHelper
    {
        public static void Show(StiDesignerControl designer)
        {
            try
            {
                if (StiWpfInplaceDesigner.IsEditorActivated)
                {
                    StiWpfInplaceDesigner.Close(true);
                }

                var window = new StiComponentsToolboxWindow(designer)
                {
                    Owner = designer.Parameters.GetRootWindow()
                };
                window.Show();
                StiWpfInplaceDesigner.AllWindows.Add(window);
            }
            catch (Exception e)
            {
                // Any failure while opening is shown to the user rather than thrown.
                StiExceptionProvider.Show(e);
            }
        }
    }
}
