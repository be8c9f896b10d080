/*
 * A dialog shown over an IntPtr whose text result is read from Result.
 */
namespace Stimulsoft.Base.Wizards
{
    public interface IStiCharterMapWindow
    {
        string Result { get; }

        bool? ShowDialog(System.IntPtr intPtr);
    }
}
