/*
 * Carries data for a service action event: the action kind, fixed at construction, plus a service
 * list and a Processed flag that stay settable afterwards.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.Services
{
    public class StiServiceActionEventArgs : EventArgs
    {
        #region Properties
        public List<StiService> Services { get; set; }
        public bool Processed { get; set; }
        /// <summary>
        /// Read-only after construction, unlike Services and Processed.
        /// </summary>
        public StiServiceActionType ActionType { get; }
        #endregion

        #region Constructor
        public StiServiceActionEventArgs(StiServiceActionType type)
        {
            ActionType = type;
        }
        #endregion
    }
}
