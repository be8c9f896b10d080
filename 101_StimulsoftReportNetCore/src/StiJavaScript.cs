/*
 * Builds one HTML script tag: Render emits an external reference when Link is non-empty, otherwise
 * an inline block holding whatever text Append accumulated.
 */
using System.Text;

namespace Stimulsoft.Report.NetCore
{
    internal class StiJavaScript
    {
        #region Methods

        public void Append(string value)
		{
			if (this.script == null)
			{
				this.script = new StringBuilder();
			}
			this.script.Append(value);
		}

		public void Render(StringBuilder html)
		{
			// A non-empty Link wins, and any appended text is then ignored.
			if (!string.IsNullOrEmpty(this.Link))
			{
				html.Append(string.Format("<script type='text/javascript' src='{0}'></script>", this.Link));
			}
			else
			{
				html.Append("<script type='text/javascript'>");
				// With no Append calls the inline tag is emitted empty.
				if (this.script != null)
				{
					html.Append(this.script);
				}
				html.Append("</script>");
			}
		}

        #endregion

        #region Properties

        public string Link { get; set; } = string.Empty;

        #endregion

        #region Variables

        private StringBuilder script;

        #endregion
    }
}
