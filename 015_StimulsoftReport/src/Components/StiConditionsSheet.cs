using System.IO;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The conditions of components as text (the XML that StiSerializing writes for them, with "StiConditions" as its
    /// application, as the styles sheet writes styles): the designer copies the conditions of the selected components to
    /// the clipboard so and pastes them from it.
    /// </summary>
    public class StiConditionsSheet
    {
        #region Consts
        public const string Application = "StiConditions";
        #endregion

        #region Properties
        /// <summary>
        /// Gets the conditions that the sheet saves and loads into.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiConditionsCollection Conditions { get; }
        #endregion

        #region Methods
        public string SaveToString()
        {
            using (var writer = new StringWriter())
            {
                CreateSerializing().Serialize(this, writer, Application);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Replaces the conditions with the conditions of the text.
        /// </summary>
        public void LoadFromString(string text)
        {
            Conditions.Clear();

            using (var reader = new StringReader(text))
            {
                CreateSerializing().Deserialize(this, reader, Application);
            }
        }

        private static StiSerializing CreateSerializing()
        {
            return new StiSerializing(new StiReportObjectStringConverter());
        }
        #endregion

        #region this
        public StiConditionsSheet(StiConditionsCollection conditions)
        {
            this.Conditions = conditions;
        }
        #endregion
    }
}
