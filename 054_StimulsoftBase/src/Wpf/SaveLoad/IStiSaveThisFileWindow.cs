/*
 * A save dialog that reports the chosen name in several forms (bare, with extension, full), the
 * filter text, a JSON-filter flag, more-options mode and SavaInCloud.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public interface IStiSaveThisFileWindow
    {
        bool IsMoreOptionsMode { get; }

        string Extension { get; }

        string FullFileName { get; }

        string FilterText { get; }

        bool IsJsonFilter { get; }

        bool SavaInCloud { get; }

        string FileName { get; }

        string FileNameWithExtension { get; }

        bool? ShowDialog(System.IntPtr handle);
    }
}
