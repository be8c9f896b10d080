using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds the rendered copy of a component for the second engine.
    /// </summary>
    public class StiComponentV2Builder
    {
        #region Methods
        /// <summary>
        /// Returns the rendered copy of the master component; the master itself stays unchanged.
        /// </summary>
        public virtual StiComponent InternalRender(StiComponent masterComp)
        {
            return masterComp.Clone() as StiComponent;
        }
        #endregion
    }
}
