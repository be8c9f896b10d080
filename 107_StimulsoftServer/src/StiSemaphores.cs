using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Semaphores that a command leaves for a running task (a stop semaphore under the task's key), kept as JSON since
    /// their kind is known only from their Ident.
    /// </summary>
    internal class StiSemaphores : StiTable<StiSemaphore>, IStiJsonTable
    {
        #region Consts
        /// <summary>
        /// A semaphore older than this has outlived the task it was left for.
        /// </summary>
        private static readonly TimeSpan LifeTime = TimeSpan.FromDays(1);
        #endregion

        #region Fields
        private static StiSemaphores table;
        #endregion

        #region Properties
        public static StiSemaphores Table => table ?? (table = new StiSemaphores());

        public override string Name => "Semaphores";
        #endregion

        #region Methods
        public void DeleteAllObsoleted()
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.Created, Op.Less, DateTime.UtcNow - LifeTime).Execute();
        }
        #endregion
    }
}
