using System;
using System.Threading;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Base of the core's processors. Each runs on a background thread of its own: Process, then
    /// ThreadSleep for SuspendTime, until it is stopped; a paused processor sleeps without processing.
    /// </summary>
    public abstract class StiProcessor : IStiProcessor
    {
        #region Fields
        private Thread thread;
        #endregion

        #region Properties
        public abstract string Name { get; }

        protected abstract TimeSpan SuspendTime { get; }

        public IStiCore Core { get; set; }

        public int? ProcessorIndex { get; }

        /// <summary>
        /// The name of this instance: the processor's name with its index when the core runs several.
        /// </summary>
        public string ProcessorName => ProcessorIndex == null ? Name : $"{Name}-{ProcessorIndex}";

        public StiProcessorStatus ProcessorStatus { get; set; } = StiProcessorStatus.NotInitialized;

        /// <summary>
        /// What the processor does now (BeginTask to EndTask), which the monitor shows.
        /// </summary>
        public string CurrentTask { get; private set; }

        protected bool StopRequired { get; private set; }
        #endregion

        #region Methods
        protected abstract void Process();

        protected virtual void ThreadSleep()
        {
            Thread.Sleep(SuspendTime);
        }

        private void ThreadProc()
        {
            while (!StopRequired)
            {
                if (ProcessorStatus == StiProcessorStatus.Started)
                    Process();

                if (!StopRequired)
                    ThreadSleep();
            }
        }

        public void Start()
        {
            StopRequired = false;
            ProcessorStatus = StiProcessorStatus.Started;
            thread = new Thread(ThreadProc) { IsBackground = true, Name = ProcessorName };
            thread.Start();
            StiMonitorWorker.ProcessorUpdate(this);
        }

        public void Pause()
        {
            ProcessorStatus = StiProcessorStatus.Paused;
            StiMonitorWorker.ProcessorUpdate(this);
        }

        public void Continue()
        {
            ProcessorStatus = StiProcessorStatus.Started;
            StiMonitorWorker.ProcessorUpdate(this);
        }

        /// <summary>
        /// Asks the thread to end after its current pass.
        /// </summary>
        public void Stop()
        {
            StopRequired = true;
            ProcessorStatus = StiProcessorStatus.Stopped;
            StiMonitorWorker.ProcessorUpdate(this);
        }

        /// <summary>
        /// Ends the thread at once.
        /// </summary>
        public void Break()
        {
            StopRequired = true;
            ProcessorStatus = StiProcessorStatus.Stopped;
            thread?.Abort();
            StiMonitorWorker.ProcessorUpdate(this);
        }

        public StiProcessorInfo GetProcessorInfo()
        {
            return new StiProcessorInfo
            {
                Name = Name,
                ProcessorName = ProcessorName,
                ProcessorStatus = ProcessorStatus,
                CurrentTask = CurrentTask
            };
        }

        protected void BeginTask(string task)
        {
            CurrentTask = task;
            StiMonitorWorker.ProcessorUpdate(this);
        }

        protected void EndTask()
        {
            CurrentTask = null;
            StiMonitorWorker.ProcessorUpdate(this);
        }
        #endregion

        protected StiProcessor(IStiCore core, int? processorIndex)
        {
            Core = core;
            ProcessorIndex = processorIndex;
        }
    }
}
