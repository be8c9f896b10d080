/*
 * Tests whether the 'Navigator.Web' site can reach Azure Redis, but only when the configured
 * signals type is Azure. ProcessCheck calls the private Check, which sends a monitor Check command
 * for the WebWorkerAzureRedis part through StiServer.RunCommand and copies the reply's success
 * flag and notice into a task result. On failure it returns a new instance that carries the
 * converted notice as its custom message and offers the Redis connection-string edit action. On
 * success it returns null, and the instance it was called on only records the element.
 */
namespace Stimulsoft.Server.Check
{
    public class DorlaRelNavigatorCannotAccessAzureRedisCheck : StiServerCheck
    {
        /// <summary>
        /// Stays null unless the one-argument constructor sets it; LongMessage appends it in quotes
        /// only when it is non-null.
        /// </summary>
        private string customMessage;

        public override string ShortMessage
        {
            get
            {
                return "Navigator.Web cannot access Azure Redis!";
            }
        }

        public override string LongMessage
        {
            get
            {
                var message = $"Website 'Navigator.Web' cannot access Azure Redis! Please check Azure Redis connection string.";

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
            // Any other signals type counts as a pass, so a setup that does not use Azure signals
            // never reports this problem.
            if (StiServerConfig.Storage.SignalsType != Objects.StiSignalsType.Azure)
            {
                return Objects.StiTaskResult.MakeFine();
            }

            try
            {
                var command = new Objects.StiMonitorCommands.Check
                {
                    Part = Objects.StiServerPart.WebWorkerAzureRedis,
                };
                // If the reply is not a Check command, the cast yields null, and the exception
                // raised by the next line is turned into a failed result by the catch below.
                command = StiServer.RunCommand(command) as Objects.StiMonitorCommands.Check;

                return new Objects.StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (System.Exception ex)
            {
                // Any failure on the way, including a failed call, becomes a failed result
                // carrying the exception message, so ProcessCheck reports it rather than throwing.
                return Objects.StiTaskResult.MakeWrong(ex.Message);
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var checkResult = this.Check();

            if (!checkResult.ResultSuccess)
            {
                return new DorlaRelNavigatorCannotAccessAzureRedisCheck(Connect.StiNoticeConverter.Convert(checkResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureRedisConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public DorlaRelNavigatorCannotAccessAzureRedisCheck(string customMessage)
        {
            this.customMessage = customMessage;
        }

        public DorlaRelNavigatorCannotAccessAzureRedisCheck()
        {
        }
    }
}
