// Stand-in: a data column as the AI service's requests describe it (Stimulsoft.AI, which no part holds).
namespace Stimulsoft.AI.Objects.Data
{
    public class StiColumnDetail
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public StiColumnDetail(string name, string type)
        {
            this.Name = name;
            this.Type = type;
        }
    }
}
