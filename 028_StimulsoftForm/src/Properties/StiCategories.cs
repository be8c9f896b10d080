/*
 * Holds ten settable string properties, one per category name such as general, validation,
 * appearance, columns or fields. Nothing here sets them, so each stays null until a caller assigns
 * it.
 */
namespace Stimulsoft.Form.Properties
{
    public class StiCategories
    {
        #region Properties
        public string General { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public string Options { get; set; }
        public string Validation { get; set; }
        public string Visibility { get; set; }
        public string Appearance { get; set; }
        public string Behavior { get; set; }
        public string Columns { get; set; }
        public string Fields { get; set; }
        #endregion
    }
}
