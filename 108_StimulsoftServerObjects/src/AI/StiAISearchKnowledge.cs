/*
 * Plain data record for one knowledge-search result: its location (Url, Path), title and content,
 * where it came from, the product line and product, an index level and a numeric score.
 */
namespace Stimulsoft.Server.Objects.AI
{
    public class StiAISearchKnowledge
    {
        #region Properties
        public string Url { get; set; }

        public string Title { get; set; }

        public string Path { get; set; }

        public string Content { get; set; }
        
        public string Origin { get; set; }
        
        public string ProductLine { get; set; }
        
        public string Product { get; set; }

        public int IndexLevel0 { get; set; }

        public double Scores { get; set; }
        #endregion
    }
}
