/*
 * Supplies the company, product and trademark names as compile-time string constants.
 */
namespace Stimulsoft.System
{
	#region StiSystemPublicName
    public class StiSystemPublicName
	{
		#region Public fields
		/// <summary>
		/// Const values are embedded in callers, so changes require recompiling them.
		/// </summary>
		public const string Company = "Stimulsoft";
		public const string Product = "Stimulsoft Reports";
		public const string Trademark = "Stimulsoft";
		#endregion
    }
    #endregion
}
