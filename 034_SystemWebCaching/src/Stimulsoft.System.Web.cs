/*
 * Declares empty classes, which make the System.Web.Caching and System.Web.UI.WebControls
 * namespaces exist, plus a class of public naming string constants.
 */
namespace System.Web.Caching
{
    public class Caching
    {
    }
}
namespace System.Web.UI.WebControls
{
    public class WebControls
    {
    }
}
namespace Stimulsoft.System
{
    public class StiSystemPublicName
    {
        /// <summary>
        /// These const strings are copied into each assembly that references them when that
        /// assembly is compiled.
        /// </summary>
        public const string Company = "Stimulsoft";
        public const string Product = "Stimulsoft Reports";
        public const string Trademark = "Stimulsoft";
    }
}
