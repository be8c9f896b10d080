/*
 * Holds one build's version, description and date, and derives an installer download link from
 * them. Url picks one of three installer names according to which date cutoff the build's Date
 * falls after.
 */
#region Usings

using System;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperBuild
    public class StiDeveloperBuild
    {
        public string Version { get; set; }

        public string Description { get; set; }

        public DateTime Date { get; set; }

        public string Url
        {
            get
            {
                // The comparisons are strict, so a build dated exactly on a cutoff falls through
                // to the next branch; a Date left at its default is earlier than both cutoffs and
                // gets the reports installer.
                if (Date > new DateTime(2019, 6, 1))
                    return $"https://downloads.example/install/product-designer-{Version}.exe";

                if (Date > new DateTime(2018, 10, 10))
                    return $"https://downloads.example/install/product-ultimate-{Version}.exe";

                return $"https://downloads.example/install/product-reports-{Version}.exe";
            }
        }
    }
    #endregion
}
