// Stand-in: a product of the get-started list, whose pages and library downloads are on the maker's site. That site is
// not reached: nothing lists a product, and a product has no download address (GetUrlLib answers null) nor pages.
using Stimulsoft.Base;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    public class StiGetStartedProduct
    {
        #region Properties
        public StiAccountProductIdent Ident { get; set; }

        public string UrlGetNuget1 { get; set; }

        public string UrlGetNuget2 { get; set; }

        public string UrlGetNpm { get; set; }

        public string UrlGetMaven { get; set; }

        public string UrlSamples { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The version of the libraries, the program's version.
        /// </summary>
        public static string GetVersion()
        {
            return StiVersion.Version;
        }

        /// <summary>
        /// The product's name, its ident (the same in a file name).
        /// </summary>
        public string GetProductName(bool inFileName)
        {
            return Ident.ToString();
        }

        /// <summary>
        /// The address of the product's libraries: none here (the maker's site is not reached).
        /// </summary>
        public string GetUrlLib()
        {
            return null;
        }
        #endregion
    }
}
