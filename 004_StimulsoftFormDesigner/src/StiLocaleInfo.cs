/*
 * Holds the four descriptive strings of one designer locale, set once in the constructor.
 * GetLocalizationsList turns each locale into a table for the page, appending .xml to Name to form
 * the file name.
 */
namespace Stimulsoft.Form.Designer
{
    internal readonly struct StiLocaleInfo
    {
        #region Constructors

        internal StiLocaleInfo(string name, string language, string description, string cultureName)
        {
            Name = name;
            Language = language;
            Description = description;
            CultureName = cultureName;
        }

        #endregion Constructors

        #region Properties

        internal string Name { get; }

        internal string Language { get; }

        internal string Description { get; }

        internal string CultureName { get; }

        #endregion Properties
    }
}
