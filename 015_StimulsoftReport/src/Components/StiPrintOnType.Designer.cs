using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Specifies a way to local printing of a component.
	/// Used only by engine of the version StiEngineVersion.EngineV2
	/// </summary>
    [Flags]
	public enum StiPrintOnType
	{
        #region Fields
		/// <summary>
		/// The band prints on all pages.
		/// </summary>
        AllPages = 0,

        /// <summary>
        /// The band prints on all pages except the first page.
        /// </summary>
		ExceptFirstPage = 1,

        /// <summary>
        /// The band prints on all pages except the last page.
        /// </summary>
        ExceptLastPage = 2,

        /// <summary>
        /// The band prints on all pages except the first and last pages.
        /// </summary>
		ExceptFirstAndLastPage = 3,

        /// <summary>
        /// The band only prints on the first page.
        /// </summary>
		OnlyFirstPage = 4,

        /// <summary>
        /// The band only prints on the last page.
        /// </summary>
        OnlyLastPage = 8,

        /// <summary>
        /// The band only prints on the first and last pages.
        /// </summary>
		OnlyFirstAndLastPage = 12
        #endregion
	}
}
