/*
 * Bundles the two outputs of an AI search, knowledge entries and templates; either list may be
 * null.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects.AI;

namespace Stimulsoft.Server.Objects
{
    public class StiAISearchResult
    {
        #region Properties
        public List<StiAISearchKnowledge>? Knowledge { get; set; }
        public List<StiAISearchTemplate>? Templates { get; set; }
        #endregion
    }
}
