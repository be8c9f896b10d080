/*
 * Holds settable static branding for the product (name, logo bytes, favicon bytes) and returns a
 * display name with a built-in default.
 */
namespace Stimulsoft.Server.Objects
{
	internal class StiProductInfo
	{
		#region Properties
		internal static string ProductName { get; set; }
		internal static byte[] ProductLogo { get; set; }
		internal static byte[] ProductFavIcon { get; set; }
		#endregion

		internal static string GetName()
		{
			// A null, empty or whitespace-only name falls back to the built-in default.
			if (!string.IsNullOrWhiteSpace(StiProductInfo.ProductName)) return StiProductInfo.ProductName;
			else return "Stimulsoft Server";
        }
	}
}
