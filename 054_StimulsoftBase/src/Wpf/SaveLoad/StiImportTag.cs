/*
 * Couples display text with an import type value and shows itself as that text when converted to a
 * string.
 */
namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public sealed class StiImportTag
    {
        #region Properties
        public string Text { get; set; }
        
        /// <summary>
        /// Holds the import type paired with Text.
        /// </summary>
        public StiRibbon22ImportType Tag { get; set; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return this.Text;
        }
        #endregion
    }
}
