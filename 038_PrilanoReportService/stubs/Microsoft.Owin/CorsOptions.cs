// Stand-in for Microsoft.Owin.Cors (not served by NuGet in a version that restores): the cross-origin options the service
// uses, AllowAll (any origin, header and method, with credentials).
namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static CorsOptions AllowAll { get; } = new CorsOptions();
    }
}
