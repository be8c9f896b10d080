// Stand-in: a request command of the AI service's client (Stimulsoft.AI, which no part holds): the command is sent as its
// JSON. The AI service is not reached: its address answers nothing here, so the run gives no answer (null).
using Newtonsoft.Json;

namespace Stimulsoft.AI.Objects.Commands.Request
{
    public abstract class StiRequestCommand
    {
        public string SaveToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
