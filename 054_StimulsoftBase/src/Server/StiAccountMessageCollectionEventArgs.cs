/*
 * Event data that carries several account message event arguments as one list.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.Server
{
    public class StiAccountMessageCollectionEventArgs : EventArgs
    {
        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<StiAccountMessageEventArgs> Messages { get; set; }
    }
}
