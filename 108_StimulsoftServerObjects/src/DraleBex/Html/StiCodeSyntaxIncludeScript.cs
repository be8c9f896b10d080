/*
 * Records the distinct code-highlighting script kinds a page needs. Once at least one kind is
 * registered, it emits the Prism highlighter includes: a theme stylesheet for the head, and the
 * core and autoloader scripts for the end of the body. The list only switches the output on or
 * off, because the markup is the same whichever kinds were added. Both getters return an empty
 * string while nothing is registered.
 */
using System.Collections.Generic;
using System.Text;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public sealed class StiCodeSyntaxIncludeScript
    {
        #region Properties
        public List<StHtmlScriptType> Scripts { get; set; } = new List<StHtmlScriptType>();
        #endregion

        #region Methods
        /// <summary>
        /// A linear Contains check keeps each kind in the list only once.
        /// </summary>
        public void AddScript(StHtmlScriptType script)
        {
            if (this.Scripts.Contains(script) == false)
                this.Scripts.Add(script);
        }

        public string GetHeadCode()
        {
            if (this.Scripts.Count == 0)
                return string.Empty;

            var sb = new StringBuilder();
            // The dark UI state selects the tomorrow variant of the theme stylesheet; otherwise
            // the default Prism theme is used.
            sb.AppendFormat("<link href=\"https://cdnjs.cloudflare.com/ajax/libs/prism/1.29.0/themes/prism{0}.min.css\" rel=\"stylesheet\" />", StiUX.IsDark ? "-tomorrow" : "");
            sb.AppendLine();

            return sb.ToString();
        }

        public string GetBodyCode()
        {
            if (this.Scripts.Count == 0)
                return string.Empty;

            var sb = new StringBuilder();
            sb.AppendLine("<script src=\"https://cdnjs.cloudflare.com/ajax/libs/prism/1.29.0/components/prism-core.min.js\"></script>");
            sb.AppendLine("<script src=\"https://cdnjs.cloudflare.com/ajax/libs/prism/1.29.0/plugins/autoloader/prism-autoloader.min.js\"></script>");

            return sb.ToString();
        }
        #endregion
    }
}
