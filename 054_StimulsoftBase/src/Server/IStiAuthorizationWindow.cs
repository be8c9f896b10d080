/*
 * An authorization dialog with a settable CheckClose flag, shown with no argument or with an
 * IntPtr.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiAuthorizationWindow
    {
        bool CheckClose { get; set; }

        bool? ShowDialog();

        bool? ShowDialog(System.IntPtr intPtr);
    }
}
