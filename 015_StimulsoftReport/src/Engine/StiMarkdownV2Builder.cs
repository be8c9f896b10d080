using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    public class StiMarkdownV2Builder : StiComponentV2Builder
    {
        #region Methods
        public override StiComponent InternalRender(StiComponent masterComp)
        {
            var markdown = (StiMarkdown)base.InternalRender(masterComp);

            // In interpretation mode the {…} expressions of the text are evaluated here, in the context of the
            // master component; a markdown-only text is taken as it is.
            if (!markdown.OnlyText && !string.IsNullOrEmpty(markdown.Text) &&
                masterComp.Report?.CalculationMode == StiCalculationMode.Interpretation)
            {
                markdown.TextValue = StiParser.ParseTextValue(markdown.Text, masterComp)?.ToString();
            }

            return markdown;
        }
        #endregion
    }
}
