using System.Threading.Tasks;

namespace PRIRONOR.CertificatePrintouts
{
	/// <summary>
	/// Handles loading of certificate printout definitions (<see cref="PRIRONOR.CertificatePrintouts.MetaInfo.PrintoutPackageInfo"/>).
    /// Every known printout package must be loaded through this interface.
	/// </summary>
	public interface ICertPrintoutDefinitionsReader
	{
		/// <summary>
		/// Loads all the package definitions from the specified folder.
		/// </summary>
		/// <param name="definitionsFolder">The definitions folder.</param>
		/// <param name="enableOptimization">if set to <c>true</c> the packages will be loaded only if they are not loaded or the version of the model (data) points to a new unknown version. if set to <c>false</c> always all printout manifests will be loaded from the packages in specified folder.</param>
		/// <exception cref="System.ArgumentNullException">definitionsFolder is <c>null</c> or empty.</exception>
        void LoadDefinitions(string definitionsFolder, bool enableOptimization = true);

		/// <summary>
		/// Loads all the package definitions from the specified folder asynchronously.
		/// </summary>
		/// <param name="definitionsFolder">The definitions folder.</param>
		/// <param name="enableOptimization">if set to <c>true</c> the packages will be loaded only if they are not loaded or the version of the model (data) points to a new unknown version. if set to <c>false</c> always all printout manifests will be loaded from the packages in specified folder.</param>
		/// <exception cref="System.ArgumentNullException">definitionsFolder is <c>null</c> or empty.</exception>
		/// <returns>Task representing async operation.</returns>
		Task LoadDefinitionsAsync(string definitionsFolder, bool enableOptimization = true);
	}
}
