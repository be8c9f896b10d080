// Stand-in: a variable of the report as the AI service's requests describe it (Stimulsoft.AI, which no part holds).
namespace Stimulsoft.AI.Objects.Data
{
    public class StiVariableDetail
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public StiVariableDetail(string name, string type)
        {
            this.Name = name;
            this.Type = type;
        }
    }
}
