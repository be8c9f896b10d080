/*
 * Declares a worker that starts, stops and turns tasks into results.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal interface IStiWorker
    {
        void Start();
        void Stop();
        StiTaskResult Do(StiTask task);
    }
}
