/*
 * Tests whether the 'Navigator.Web' site can reach the configured database, and sends its command
 * on every run without first checking the configuration. ProcessCheck calls the private Check,
 * which sends a monitor Check command for the WebWorkerDatabase part through StiServer.RunCommand
 * and copies the reply's success flag and notice into a task result. On failure it returns a new
 * instance that carries the converted notice as its custom message and the database
 * connection-string edit action. On success it returns null.
 */
namespace Stimulsoft.Server.Check
{
    public class DorlaRelNavigatorCannotAccessDatabaseCheck : StiServerCheck
    {
        /// <summary>
        /// Null unless the one-argument constructor sets it; LongMessage quotes it after the fixed
        /// text only when non-null.
        /// </summary>
        private string customMessage;

        public override string ShortMessage
        {
            get
            {
                return "Navigator.Web cannot access Database!";
            }
        }

        public override string LongMessage
        {
            get
            {
                var message = $"Website 'Navigator.Web' cannot access Database! Please check selected type of the Database and Database connection string.";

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
                    Part = Objects.StiServerPart.WebWorkerDatabase,
                };
                // A reply of another command type casts to null, and the exception raised by the
                // next line becomes a failed result in the catch.
                command = StiServer.RunCommand(command) as Objects.StiMonitorCommands.Check;

                return new Objects.StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (System.Exception ex)
            {
                // Failures are reported with the exception message as the notice rather than
                // thrown out of ProcessCheck.
                return Objects.StiTaskResult.MakeWrong(ex.Message);
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var checkResult = this.Check();

            if (!checkResult.ResultSuccess)
            {
                return new DorlaRelNavigatorCannotAccessDatabaseCheck(Connect.StiNoticeConverter.Convert(checkResult.ResultNotice))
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

        public DorlaRelNavigatorCannotAccessDatabaseCheck(string customMessage)
        {
            this.customMessage = customMessage;
        }

        public DorlaRelNavigatorCannotAccessDatabaseCheck()
        {
        }
    }
}
