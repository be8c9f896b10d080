/*
 * Switches the designer's interface language and stores the choice in the settings under
 * Localization, FileName. An empty or null file clears the localization. Otherwise only the bare
 * file name is used, and it is applied only when it resolves to a name.
 */
#region Using directives

using System.IO;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;

#endregion
        
namespace Stimulsoft.Report.Design
{
    public class StiLocalizationHelper
    {
        #region Static methods
        public static void SetLocalization(StiDesignerControl designer, string localizationFile)
        {
            if (string.IsNullOrEmpty(localizationFile))
            {
                StiLocalization.Localization = string.Empty;
                // The stored settings are loaded, then only this entry is changed and saved.
                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();
                designer.LocalizeDesigner();
            }
            else
            {
                var loc = StiOptions.Localization.GetDirectory();
                // The directory part is dropped, and GetParam looks the name up in the
                // localization directory.
                localizationFile = Path.GetFileName(localizationFile);

                string name;
                string language;
                string cultureName;
                StiLocalization.GetParam(localizationFile, out name, out language, out cultureName, loc);

                // When no name is found, nothing changes and no error is raised.
                if (!string.IsNullOrEmpty(name))
                {
                    StiLocalization.Localization = localizationFile;
                    StiSettings.Load();
                    StiSettings.Set("Localization", "FileName", localizationFile);
                    StiSettings.Save();
                    designer.LocalizeDesigner();
                }
            }
        }
        #endregion
    }
}
