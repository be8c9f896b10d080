/*
 * Tests whether the Server Worker can reach the configured database, and sends its command on
 * every run. ProcessCheck calls the private Check, which sends a monitor Check command for the
 * SystemWorkerDatabase part through StiServer.RunCommand and copies the reply's success flag and
 * notice into a task result. On failure it returns a new instance that carries the converted
 * notice as its custom message and the same database edit action used by the Navigator.Web
 * database check. On success it returns null.
 */
namespace Stimulsoft.Server.Check
{
    public class StiSystemWorkerCannotAccessDatabaseCheck : StiServerCheck
    {
        /// <summary>
        /// Null unless the one-argument constructor sets it; LongMessage adds it in quotes only
        /// when it is non-null.
        /// </summary>
        private string customMessage;

        public override string ShortMessage
        {
            get
            {
                return "The Server Worker cannot access Database!";
            }
        }

        public override string LongMessage
        {
            get
            {
                var message = $"The Server Worker cannot access Database! Please check selected type of the Database and Database connection string.";

                if (this.customMessage != null)
                {
                    message = $"{message} \"{this.customMessage}\"";
                }

                return message;
            }
        }

        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }

        private Objects.StiResult Check()
        {
            try
            {
                var command = new Objects.StiMonitorCommands.Check
                {
                    Part = Objects.StiServerPart.SystemWorkerDatabase,
                };
                // A reply that is not a Check command casts to null, and the exception raised by
                // the next line is caught below and becomes a failed result.
                command = StiServer.RunCommand(command) as Objects.StiMonitorCommands.Check;

                return new Objects.StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (System.Exception ex)
            {
                // The exception message becomes the notice, so a failed call surfaces as this
                // problem, with its reason in the long message.
                return Objects.StiTaskResult.MakeWrong(ex.Message);
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var checkResult = this.Check();

            if (!checkResult.ResultSuccess)
            {
                return new StiSystemWorkerCannotAccessDatabaseCheck(Connect.StiNoticeConverter.Convert(checkResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditDatabaseConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public StiSystemWorkerCannotAccessDatabaseCheck(string customMessage)
        {
            this.customMessage = customMessage;
        }

        public StiSystemWorkerCannotAccessDatabaseCheck()
        {
        }
    }
}
