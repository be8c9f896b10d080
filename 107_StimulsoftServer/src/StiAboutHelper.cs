/*
 * Builds the product description for the server, with name, logo and favicon from the license key
 * and the home URL and creation stamp from configuration and the base library.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiAboutHelper
    {
        public static StiSoftwareRelease About()
        {
            // Each of the three license getters below loads and validates the license key again,
            // so one call here does that work three times.
            var product = new StiSoftwareRelease
            {
                ProductName = StiServerLicenseKey.GetProductName(),
                HomeUrl = StiServerConfig.Web.HomeUrl,
                Created = Stimulsoft.Base.StiVersion.Created,
                Version = "2022.3.5.0",
                Logo = StiServerLicenseKey.GetProductLogo(),
                FavIcon = StiServerLicenseKey.GetProductFavIcon(),
            };

            return product;
        }
    }
}
