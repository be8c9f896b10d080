/*
 * Task status result tagged with the Processors ident that also carries a list of processor info;
 * the manifest constructor copies the common fields through the base constructor.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiProcessorsStatusResult : StiStatusResult
    {
        #region Properties
        public override StiStatusResultIdent Ident => StiStatusResultIdent.Processors;

        public List<StiProcessorInfo> Processors { get; set; }
        #endregion

        #region Methods
        public StiProcessorsStatusResult()
        {

        }

        public StiProcessorsStatusResult(StiTaskManifest manifest) 
            : base(manifest)
        {

        }
        #endregion
    }
}
