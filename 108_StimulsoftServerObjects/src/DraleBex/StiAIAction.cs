using Stimulsoft.Base.DraleBex;

namespace Stimulsoft.Server.Objects.DraleBex
{
    /// <summary>
    /// An action is identified by ActionId; subclasses supply UserMessage and build the AI message
    /// from param.
    /// </summary>
    public abstract class StiAIAction
    { 
        #region Properties
        public abstract StiAIButtonActionId ActionId { get; }

        public abstract string UserMessage { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a message to be sent to the AI assistant.
        /// </summary>
        /// <param name="param">
        /// Depending on the ActionId, the parameter can be a string, an object, a lambda, an enumeration, etc.
        /// </param>
        public abstract string GetAIMessage(object param);
        #endregion
    }
}
