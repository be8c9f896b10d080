using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.System.Web.UI
{
    /// <summary>
    /// Look-alike of System.Web's CssStyleCollection: the inline styles of a control.
    /// </summary>
    public class CssStyleCollection
    {
        private readonly Dictionary<string, string> styles = new Dictionary<string, string>();

        public void Add(string key, string value)
        {
            styles[key] = value;
        }

        public string Value => string.Join(";", styles.Select(s => s.Key + ":" + s.Value));
    }
}
