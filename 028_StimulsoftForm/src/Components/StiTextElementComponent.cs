/*
 * Holds the state of a text element: a plain text, a separate string, an HTML text string and a
 * horizontal alignment. Each property has its own default captured at construction. Every setter
 * compares first and reports through a change transaction only when the value differs.
 */
using Stimulsoft.Form.Components.Base;
using System;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiTextElementComponent : StiChangeReportingComponent
    {
        #region Fields
        private string text;
        private readonly string defaultText;

        private string textString;
        private readonly string defaultString;

        private string htmlTextString;
        private readonly string defaultHtmlTextString;

        private StiTextHorAlignment alignment;
        private readonly StiTextHorAlignment defaultAlignment;
        #endregion

        #region Properties
        /// <summary>
        /// The string properties go through SetEquatableValue, so the stored string's Equals
        /// decides whether a transaction is opened.
        /// </summary>
        internal string HtmlTextString
        {
            get => htmlTextString;
            set => SetEquatableValue(ref htmlTextString, value);
        }

        internal string Text
        {
            get => text;
            set => SetEquatableValue(ref text, value);
        }

        internal string String
        {
            get => textString;
            set => SetEquatableValue(ref textString, value);
        }

        internal StiTextHorAlignment Alignment
        {
            get => alignment;
            // The enum setter compares through EqualityComparer rather than a direct Equals call.
            set => SetEnumValue(ref alignment, value);
        }
        #endregion

        #region Constructors
        public StiTextElementComponent(
            string defaultText, string defaultString,
            string defaultHtmlTextString, StiTextHorAlignment defaultAlignment)
        {

            this.defaultText = defaultText;
            this.text = defaultText;

            this.defaultString = defaultString;
            textString = defaultString;

            this.defaultHtmlTextString = defaultHtmlTextString;
            htmlTextString = defaultHtmlTextString;

            // The chained assignment stores the same default in both the current and the default
            // alignment fields.
            this.alignment = this.defaultAlignment = defaultAlignment;
        }
        #endregion
    }
}
