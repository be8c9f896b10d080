using System.IO;
using System.Reflection;

namespace Stimulsoft.Designer.Forms.Helpers
{
    /// <summary>
    /// The designer's folders: the program's own and its localizations beside it.
    /// </summary>
    internal static class StiFolderHelper
    {
        internal static string GetRunningExecutableFolder()
        {
            return Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
        }

        internal static string GetLocalizationsFolder()
        {
            return Path.Combine(GetRunningExecutableFolder(), "Localization");
        }
    }
}
