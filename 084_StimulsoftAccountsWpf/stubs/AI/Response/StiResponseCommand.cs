// Stand-in: the answer of the AI service (Stimulsoft.AI, which no part holds), read from its JSON. The service is not
// reached, so no answer is read here.
namespace Stimulsoft.AI.Objects.Commands.Response
{
    public class StiResponseCommand
    {
        public object ResultNotice { get; set; }

        public string History { get; set; }

        public string Text { get; set; }
    }
}
