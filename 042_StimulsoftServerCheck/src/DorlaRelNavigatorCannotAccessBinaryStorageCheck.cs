/*
 * Tests whether the 'Navigator.Web' site can reach the Binary Storage database, with no gate on
 * the configuration, so the command is sent on every run. ProcessCheck calls the private Check,
 * which sends a monitor Check command for the WebWorkerBinaryStorage part through
 * StiServer.RunCommand and copies the reply's success flag and notice into a task result. On
 * failure it returns a new instance that carries the converted notice as its custom message and
 * the Binary Storage connection-string edit action. On success it returns null.
 */
namespace Stimulsoft.Server.Check
{
    public class DorlaRelNavigatorCannotAccessBinaryStorageCheck : StiServerCheck
    {
        /// <summary>
        /// Null unless set by the one-argument constructor; LongMessage quotes it after the fixed
        /// text only when it is non-null.
        /// </summary>
        private string customMessage;

        public override string ShortMessage
        {
            get
            {
                return "Navigator.Web cannot access Binary Storage!";
            }
        }

        public override string LongMessage
        {
            get
            {
                var message = $"Website 'Navigator.Web' cannot access Binary Storage database! Please check selected type of the Binary Storage and Binary Storage connection string.";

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
                    Part = Objects.StiServerPart.WebWorkerBinaryStorage,
                };
                // If the reply is not a Check command, the cast gives null and reading its fields
                // throws, which the catch below turns into a failed result.
                command = StiServer.RunCommand(command) as Objects.StiMonitorCommands.Check;

                return new Objects.StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (System.Exception ex)
            {
                // Every exception becomes a failed result holding the exception message, so an
                // unreachable service is reported as this problem.
                return Objects.StiTaskResult.MakeWrong(ex.Message);
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var checkResult = this.Check();

            if (!checkResult.ResultSuccess)
            {
                return new DorlaRelNavigatorCannotAccessBinaryStorageCheck(Connect.StiNoticeConverter.Convert(checkResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditBinaryStorageConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public DorlaRelNavigatorCannotAccessBinaryStorageCheck(string customMessage)
        {
            this.customMessage = customMessage;
        }

        public DorlaRelNavigatorCannotAccessBinaryStorageCheck()
        {
        }
    }
}
