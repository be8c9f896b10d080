/*
 * Plain data record for one search-matched template: its key, name and content, where it came
 * from, the product line and a numeric score.
 */
namespace Stimulsoft.Server.Objects.AI
{
    public class StiAISearchTemplate
    {
        #region Properties
        public string Key { get; set; }

        public string Name { get; set; }

        public string Content { get; set; }

        public string Origin { get; set; }

        public string ProductLine { get; set; }

        public double Scores { get; set; }
        #endregion
    }
}
