using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The server's core: its processors (tasks, e-mails, housekeeping) and the session key under
    /// which the core runs commands. A core made to run one task in the calling thread starts no
    /// processor threads.
    /// </summary>
    public class StiCore : IStiCore
    {
        #region Fields
        private readonly bool allowTasksProcessors;
        private readonly bool allowElementsProcessor;
        #endregion

        #region Properties
        public string SessionKey { get; set; }

        public List<IStiProcessor> Processors { get; set; } = new List<IStiProcessor>();

        public StiTasksProcessor TasksProcessor { get; private set; }

        public StiEmailsProcessor EmailsProcessor { get; private set; }

        public StiElementsProcessor ElementsProcessor { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the processors; with startProcessors they start their threads.
        /// </summary>
        public void Start(bool startProcessors)
        {
            SessionKey = StiKeyHelper.GenerateKey();

            TasksProcessor = new StiTasksProcessor(this, null);
            Processors.Add(TasksProcessor);

            if (allowTasksProcessors)
            {
                for (var index = 1; index < StiServerConfig.System.TaskProcessorsCount; index++)
                    Processors.Add(new StiTasksProcessor(this, index));

                EmailsProcessor = new StiEmailsProcessor(this, null);
                Processors.Add(EmailsProcessor);
            }

            if (allowElementsProcessor)
            {
                ElementsProcessor = new StiElementsProcessor(this, null);
                Processors.Add(ElementsProcessor);
            }

            if (startProcessors)
                Processors.ForEach(p => p.Start());
        }

        public void Stop()
        {
            Processors.ForEach(p => p.Stop());
        }
        #endregion

        public StiCore(bool allowTasksProcessors, bool allowElementsProcessor)
        {
            this.allowTasksProcessors = allowTasksProcessors;
            this.allowElementsProcessor = allowElementsProcessor;
        }
    }
}
