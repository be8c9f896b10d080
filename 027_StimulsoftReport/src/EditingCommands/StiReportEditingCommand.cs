using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.EditingCommands
{
    /// <summary>
    /// A command that edits the report open in the designer. The report description commands
    /// (SetComponentPosition and the others) read themselves from their JSON description and apply
    /// themselves to the report; the commands of the AI assistant (StiReportEditingCommands) are read
    /// from the batch by their CommandId and applied by the designer's wrapper.
    /// </summary>
    [JsonConverter(typeof(StiReportEditingCommandConverter))]
    public abstract class StiReportEditingCommand
    {
        #region Properties
        /// <summary>
        /// Gets the kind of the assistant's command; the report description commands have none.
        /// </summary>
        [JsonIgnore]
        public virtual StiReportEditingCommandType? CommandId => null;

        /// <summary>
        /// Gets the group of the assistant's command: the report and its dictionary, or the page.
        /// </summary>
        [JsonIgnore]
        public virtual StiReportEditingCommandGroup? Group => null;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the values of the command from its JSON description.
        /// </summary>
        internal virtual void LoadFrom(JObject jObject)
        {
        }

        /// <summary>
        /// Returns whether the command can change the report as the earlier commands left it.
        /// </summary>
        internal virtual bool CanBeAppliedTo(StiReport targetReport)
        {
            return false;
        }

        /// <summary>
        /// Changes the report; called only when CanBeAppliedTo answers true.
        /// </summary>
        internal virtual void ApplyTo(StiReport targetReport)
        {
        }
        #endregion
    }
}
