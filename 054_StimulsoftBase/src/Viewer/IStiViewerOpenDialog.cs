/*
 * By default, Run shows the dialog, has no file name, clears afterwards and has no owner.
 */
namespace Stimulsoft.Base.Viewer
{
    public interface IStiViewerOpenDialog
    {
        void Run(bool openDialog = true, string fileName = null, bool clearAfter = true, dynamic owner = null);
    }
}
