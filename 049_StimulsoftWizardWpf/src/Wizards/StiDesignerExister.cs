using System.IO;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Tells whether the separate form designer (DesignerForm.exe beside the program) is installed, so the
    /// new-report page offers forms only where they can be designed.
    /// </summary>
    internal static class StiDesignerExister
    {
        #region Methods
        public static bool IsDesignerFormExist()
        {
            var path = StiDesignerFormLauncher.GetDesignerPath();
            return path != null && File.Exists(path);
        }
        #endregion
    }
}
