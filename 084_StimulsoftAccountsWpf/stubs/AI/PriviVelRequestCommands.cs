// Stand-in: the request commands of the AI service's database assistant (Stimulsoft.AI, which no part holds): each is
// sent as its JSON. The AI service is not reached, so no command gets an answer.
namespace Stimulsoft.AI.Objects.Commands.Request
{
    public static class PriviVelRequestCommands
    {
        public sealed class Create : StiRequestCommand
        {
            public string Message { get; set; }

            public string History { get; set; }

            public string SessionKey { get; set; }
        }
    }
}
