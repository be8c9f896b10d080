/*
 * A NuGet dialog with a settable IsDownloaded flag that can also be closed from code.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiNuGetWindow
    {
        bool IsDownloaded { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(System.IntPtr intPtr);

        void Close();
    }
}
