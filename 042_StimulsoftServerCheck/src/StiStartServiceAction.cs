/*
 * Offers a "Start" action that runs the base Invoke and then blocks the calling thread until the
 * asynchronous service start completes.
 */
namespace Stimulsoft.Server.Check
{
    public class StiStartServiceAction : StiServerCheckerAction
    {
        public override string Name
        {
            get
            {
                return "Start";
            }
        }

        public override string Description
        {
            get
            {
                return "Start Stimulsoft Server Agent.";
            }
        }

        public override void Invoke(object element, string elementName)
        {
            base.Invoke(element, elementName);

            // Wait makes the action synchronous; a fault in the task is rethrown here wrapped in
            // an AggregateException.
            Agent.StiServerController.StartServiceAsync().Wait();
        }
    }
}
