/*
 * Groups three text box settings, password mode, multiline mode and line count. Each is stored
 * next to its default and changed through the base equatable setter, so only an assignment that
 * differs opens a transaction and is reported.
 */
using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiTextBoxSettingsComponent : StiChangeReportingComponent
    {
        #region Fields
        private bool isPassword;
        private readonly bool defaultIsPassword;

        private bool isMultiline;
        private readonly bool defaultIsMultiline;

        private int linesCount;
        private readonly int defaultLinesCount;
        #endregion

        #region Properties
        internal bool IsPassword
        {
            get => isPassword;
            // bool and int implement IEquatable of themselves, which meets the setter's
            // constraint.
            set => SetEquatableValue(ref isPassword, value);
        }

        internal bool IsMultiline
        {
            get => isMultiline;
            set => SetEquatableValue(ref isMultiline, value);
        }

        internal int LinesCount
        {
            get => linesCount;
            // No range is enforced here, so zero or negative counts are stored as given.
            set => SetEquatableValue(ref linesCount, value);
        }
        #endregion

        #region Constructors
        public StiTextBoxSettingsComponent(bool defaultIsPassword, bool defaultIsMultiline, int defaultLinesCount)
        {
            this.defaultIsPassword = defaultIsPassword;
            this.isPassword = defaultIsPassword;

            this.defaultIsMultiline = defaultIsMultiline;
            this.isMultiline = defaultIsMultiline;

            this.defaultLinesCount = defaultLinesCount;
            this.linesCount = defaultLinesCount; 
        }
        #endregion
    }
}
