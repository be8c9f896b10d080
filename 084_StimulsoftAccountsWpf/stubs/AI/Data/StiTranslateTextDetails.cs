// Stand-in: a numbered line of text that the AI service's globalization request asks to translate (Stimulsoft.AI, which
// no part holds).
namespace Stimulsoft.AI.Objects.Data
{
    public class StiTranslateTextDetails
    {
        public int Index { get; set; }

        public string Text { get; set; }

        public StiTranslateTextDetails(int index, string text)
        {
            this.Index = index;
            this.Text = text;
        }
    }
}
