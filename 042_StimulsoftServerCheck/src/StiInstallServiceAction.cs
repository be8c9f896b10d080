/*
 * Offers an "Install" action that runs the base Invoke and then blocks the calling thread until
 * the asynchronous service install finishes.
 */
namespace Stimulsoft.Server.Check
{
    public class StiInstallServiceAction : StiServerCheckerAction
    {
        public override string Name
        {
            get
            {
                return "Install";
            }
        }

        public override string Description
        {
            get
            {
                return "Install Stimulsoft Server Agent.";
            }
        }

        public override void Invoke(object element, string elementName)
        {
            base.Invoke(element, elementName);

            // Wait blocks until the task completes; an exception from the task is rethrown here
            // wrapped in an AggregateException.
            Agent.StiServerController.InstallServiceAsync().Wait();
        }
    }
}
