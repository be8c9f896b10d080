/*
 * Loads a report template stored as a manifest resource in the assembly that contains
 * ResourceAccess. Each call returns a new StiReport built from the resource text.
 */
using System.IO;
using System.Reflection;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Objects
{
    public static class StiSchedulerReportsHelper
    {
        public static StiReport GetMailingsReport()
        {
            Assembly a = typeof (ResourceAccess).Assembly;
            // The name must match the embedded resource exactly, namespace path included;
            // otherwise GetManifestResourceStream returns null.
            string name = "Stimulsoft.Server.Objects.Resources.Mailings.mrt";
            using (Stream stream = a.GetManifestResourceStream(name))
            {
                using (var r = new StreamReader(stream))
                {
                    string str = r.ReadToEnd();
                    var rep = new StiReport();
                    rep.LoadFromString(str);

                    return rep;
                }
            }
        }
    }
}
