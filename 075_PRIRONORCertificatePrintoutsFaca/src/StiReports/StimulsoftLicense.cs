using System;
using System.IO;
using Stimulsoft.Base;

namespace PRIRONOR.StiReports
{
    /// <summary>
    /// Hands the report engine the licence key kept beside the printouts (stimulsoft.key in the folder of this assembly),
    /// where there is one. None ships and the engine accepts none: the printouts are made as the engine's trial.
    /// </summary>
    public static class StimulsoftLicense
    {
        public static void InitializeLicense()
        {
            var path = Path.Combine(Path.GetDirectoryName(typeof(StimulsoftLicense).Assembly.Location) ?? string.Empty, "stimulsoft.key");
            if (!File.Exists(path))
                return;

            try
            {
                StiLicense.LoadFromFile(path);
            }
            catch (Exception)
            {
                // A key the engine rejects leaves it as the trial.
            }
        }
    }
}
