using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Helper
{
	/// <summary>
	/// Gives the texts of the report tools (check, compare, property names) from the loaded
	/// localization. While no language is loaded, a text is its key.
	/// </summary>
	public static class StiLocalizationExt
	{
		#region Methods
		/// <summary>
		/// Returns the text of the key in the category, or the key when there is no text.
		/// </summary>
		public static string Get(string category, string key)
		{
			return StiLocalization.Get(category, key);
		}

		/// <summary>
		/// Returns the text of the key in the category. A missing text gives the key when
		/// returnKey is true and null when it is false.
		/// </summary>
		public static string Get(string category, string key, bool returnKey)
		{
			return StiLocalization.Get(category, key, returnKey);
		}
		#endregion
	}
}
