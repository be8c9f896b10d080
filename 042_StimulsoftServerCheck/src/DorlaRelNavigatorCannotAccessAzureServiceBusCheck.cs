/*
 * Tests whether the 'Navigator.Web' site can reach Azure Service Bus, and does so only when the
 * configured service bus type is AzureServiceBus. ProcessCheck calls the private Check, which
 * sends a monitor Check command for the WebWorkerAzureServiceBus part through StiServer.RunCommand
 * and copies the reply's success flag and notice into a task result. On failure it returns a new
 * instance that carries the converted notice as its custom message, together with the Service Bus
 * connection-string edit action. On success it returns null.
 */
namespace Stimulsoft.Server.Check
{
    public class DorlaRelNavigatorCannotAccessAzureServiceBusCheck : StiServerCheck
    {
        /// <summary>
        /// Stays null unless the one-argument constructor sets it; LongMessage adds it in quotes
        /// only when it is non-null.
        /// </summary>
        private string customMessage;

        public override string ShortMessage
        {
            get
            {
                return "Navigator.Web cannot access Azure Service Bus!";
            }
        }

        public override string LongMessage
        {
            get
            {
                var message = $"Website 'Navigator.Web' cannot Azure Service Bus! Please check Azure Service Bus connection string.";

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
            // Any other service bus type is treated as a pass, so this problem is reported only
            // for setups using Azure Service Bus.
            if (StiServerConfig.Storage.ServiceBusType != Objects.StiServiceBusType.AzureServiceBus)
            {
                return Objects.StiTaskResult.MakeFine();
            }

            try
            {
                var command = new Objects.StiMonitorCommands.Check
                {
                    Part = Objects.StiServerPart.WebWorkerAzureServiceBus,
                };
                // A reply that is not a Check command casts to null, and the exception raised when
                // its fields are read is caught below and becomes a failed result.
                command = StiServer.RunCommand(command) as Objects.StiMonitorCommands.Check;

                return new Objects.StiTaskResult
                {
                    ResultSuccess = command.ResultSuccess,
                    ResultNotice = command.ResultNotice,
                };
            }
            catch (System.Exception ex)
            {
                // Exceptions are turned into a failed result with the exception message, so a
                // failed call is reported as this problem instead of escaping ProcessCheck.
                return Objects.StiTaskResult.MakeWrong(ex.Message);
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var checkResult = this.Check();

            if (!checkResult.ResultSuccess)
            {
                return new DorlaRelNavigatorCannotAccessAzureServiceBusCheck(Connect.StiNoticeConverter.Convert(checkResult.ResultNotice))
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditAzureServiceBusConnectionStringAction()
                    }
                };
            }

            return null;
        }

        public DorlaRelNavigatorCannotAccessAzureServiceBusCheck(string customMessage)
        {
            this.customMessage = customMessage;
        }

        public DorlaRelNavigatorCannotAccessAzureServiceBusCheck()
        {
        }
    }
}
