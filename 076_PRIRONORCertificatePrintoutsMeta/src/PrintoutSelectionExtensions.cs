using System;
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.MetaInfo
{
    /// <summary>
    /// Chooses the printout for a certificate's data model.
    /// </summary>
    public static class PrintoutSelectionExtensions
    {
        /// <summary>
        /// The printout made for the model version (the highest printout version of those); where none is, the one made for
        /// the nearest lower model version of the same major version (a model adds to its minor versions only); else null.
        /// </summary>
        public static T TryFindBestPrintoutForModel<T>(this IEnumerable<T> printouts, Func<T, PrintoutManifest> manifest, SignificantVersion modelVersion)
            where T : class
        {
            return printouts
                .Where(p => manifest(p).ModelVersion.Major == modelVersion.Major && manifest(p).ModelVersion <= modelVersion)
                .OrderByDescending(p => manifest(p).ModelVersion)
                .ThenByDescending(p => manifest(p).PrintoutVersion)
                .FirstOrDefault();
        }
    }
}
