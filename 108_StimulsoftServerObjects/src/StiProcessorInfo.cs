using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes one processor by its technical name, display name, current task and status.
    /// </summary>
    public class StiProcessorInfo : StiKeyObject
    {
        #region Properties
        /// <summary>
        /// Get and set the processor technical name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the display name of the processor.
        /// </summary>
        public string ProcessorName { get; set; }

        /// <summary>
        /// The current task of the processor.
        /// </summary>
        public string CurrentTask { get; set; }

        /// <summary>
        /// The current status of the processor.
        /// </summary>
        [DefaultValue(StiProcessorStatus.NotInitialized)]
        public StiProcessorStatus ProcessorStatus { get; set; }
        #endregion

        #region Methods.StiObject override
        /// <summary>
        /// Returns the display name, so a processor with no display name gives null.
        /// </summary>
        public override string ToString()
        {
            return ProcessorName;
        }

        /// <summary>
        /// Two null references count as equal, and a single null as unequal; otherwise all four
        /// properties must match, while the key from StiKeyObject is not compared.
        /// </summary>
        public static bool Compare(StiProcessorInfo element1, StiProcessorInfo element2)
        {
            if (ReferenceEquals(element1, element2))
                return true;

            if (ReferenceEquals(element1, null) || ReferenceEquals(element2, null))
                return false;

            if (element1.Name != element2.Name) return false;
            if (element1.ProcessorName != element2.ProcessorName) return false;
            if (element1.CurrentTask != element2.CurrentTask) return false;
            if (element1.ProcessorStatus != element2.ProcessorStatus) return false;
            
            return true;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Sets the status explicitly so a new instance matches its DefaultValue attribute.
        /// </summary>
        public StiProcessorInfo()
        {
            ProcessorStatus = StiProcessorStatus.NotInitialized;
        }
        #endregion
    }
}
