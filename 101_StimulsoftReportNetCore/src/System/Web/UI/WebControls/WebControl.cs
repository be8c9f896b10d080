using System.Drawing;

namespace Stimulsoft.System.Web.UI.WebControls
{
    /// <summary>
    /// Look-alike of System.Web's WebControl: a control with a size, a back color and inline styles.
    /// </summary>
    public class WebControl : Control
    {
        public virtual Unit Width { get; set; }

        public virtual Unit Height { get; set; }

        public virtual Color BackColor { get; set; }

        public CssStyleCollection Style { get; } = new CssStyleCollection();
    }
}
