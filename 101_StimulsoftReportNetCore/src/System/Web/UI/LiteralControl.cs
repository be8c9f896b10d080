namespace Stimulsoft.System.Web.UI
{
    /// <summary>
    /// Look-alike of System.Web's LiteralControl: its Text is written as it is.
    /// </summary>
    public class LiteralControl : Control
    {
        public string Text { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(Text);
        }
    }
}
