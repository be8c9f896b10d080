using System.Collections.Generic;

namespace Stimulsoft.System.Web.UI
{
    /// <summary>
    /// Look-alike of System.Web's Control: an id, child controls and the Render step that writes them as HTML.
    /// </summary>
    public class Control
    {
        public virtual string ID { get; set; }

        public List<Control> Controls { get; } = new List<Control>();

        protected virtual void CreateChildControls()
        {
        }

        protected virtual void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }

        protected virtual void RenderChildren(HtmlTextWriter writer)
        {
            foreach (var control in Controls) control.Render(writer);
        }

        public void RenderControl(HtmlTextWriter writer)
        {
            Render(writer);
        }
    }
}
