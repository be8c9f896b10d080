/*
 * Base for components holding one text string that starts at a default and reports changes, with
 * subclasses choosing how to expose it.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal abstract class StiTextComponentBase : StiChangeReportingComponent
    {
        #region Fields
        private string text;
        private readonly string defaultText;
        #endregion

        #region Properties
        /// <summary>
        /// private protected limits access to subclasses in this assembly, so each subclass sets
        /// the visibility of its own Text.
        /// </summary>
        private protected string TextInternal
        {
            get => text;
            set => SetEquatableValue(ref text, value);
        }
        #endregion

        #region Constructors
        private protected StiTextComponentBase(string defaultText)
        {
            this.defaultText = defaultText;
            this.text = defaultText;
        }
        #endregion
    }
}
