/*
 * Resolves the key of the app reached from a component, dictionary or data source, storing the key
 * produced by StiKeyHelper back on the app before returning it.
 */
using System.Xml.Serialization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    public static class StiAppKey
    {
        public static string GetOrGeneratedKey(IStiReportComponent component)
        {
            return GetOrGeneratedKey(component?.GetApp());
        }
        
        public static string GetOrGeneratedKey(IStiApp app)
        {
            // Writing the result back means a later call reads the stored key; a null app skips
            // both steps and yields null.
            app?.SetKey(StiKeyHelper.GetOrGeneratedKey(app.GetKey()));
            return app?.GetKey();
        }

        public static string GetOrGeneratedKey(IStiAppDictionary dictionary)
        {
            return GetOrGeneratedKey(dictionary?.GetApp());
        }

        public static string GetOrGeneratedKey(IStiAppDataSource dataSource)
        {
            return GetOrGeneratedKey(dataSource?.GetDictionary());
        }
    }
}
