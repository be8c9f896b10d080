/*
 * A map editor dialog whose result is read as JSON text from ResultJson.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiCustomMapEditorWindow
    {
        string ResultJson { get; }

        bool? ShowDialog(System.IntPtr intPtr);
    }
}
