using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts
{
    /// <summary>
    /// Manages printout handling (definition) uncluding loading, discovering and configuring.
    /// </summary>
    public interface ICertPrintoutDefinitionManager
    {
        /// <summary>
        /// Loads definition of a certificate printout (<see cref="PrintoutPackageInfo"/>) from a folder.
        /// </summary>
        /// <param name="manifest">Deffinition of the printout</param>
        /// <param name="folderPath">Folder to load printout definition from.</param>
        /// <param name="forceLoad">Determines whether should reload stuff even if the PrintoutPackageInfo is loaded in the list.</param>
        /// <returns>True if definition was indeed loaded from the folder, false if it was already loaded previously.</returns>
        bool LoadDefinition(PrintoutManifest manifest, string folderPath, bool forceLoad = false);

        /// <summary>
        /// Determines whether specified manifest should be loaded (it is not loaded yet).
        /// </summary>
        /// <param name="manifest">definition of the printout</param>
        /// <returns>True if the manifest should be loaded, false if there is already record in the list of currently loaded certificate printout info.</returns>
        bool ShouldLoadDefinition(PrintoutManifest manifest);

        /// <summary>
        /// Determines whether anything is known about this package at all.
        /// </summary>
        /// <param name="printoutPackageId">Package identifier to check</param>
        /// <returns>True if the package is known, false otherwise</returns>
        bool KnowsPackage(PrintoutPackageId printoutPackageId);

        /// <summary>
        /// Determines whether specified printout definition info should be loaded (it is not loaded yet).
        /// </summary>
        /// <param name="printoutPackageId">Unique printout package id</param>
        /// <param name="modelVersion">data version of manifest to determine whether it should be loaded or not</param>
        /// <param name="certificates">Certificates handled by this printout</param>
        /// <returns>True if the printout package info should be loaded, false if there is already record in the list of currently loaded certificate printout info.</returns>
        bool ShouldLoadDefinition(PrintoutPackageId printoutPackageId, SignificantVersion modelVersion, string[] certificates);
    }
}
