using System;
using System.Drawing;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The pictures of the types that the type pickers of the dictionary's forms list: those of the dictionary's tree
    /// for a variable or a data column of the type.
    /// </summary>
    public static class StiComboBoxTypeItemPainter
    {
        #region Methods
        public static Image GetImageFromType(Type type, StiDictionaryType dictionaryType)
        {
            return dictionaryType == StiDictionaryType.Variable
                ? StiDataImages.Get(StiDataImages.GetImageKeyFromVariable(new StiVariable(string.Empty, string.Empty, string.Empty, type, string.Empty, false)))
                : StiDataImages.GetImageFromColumn(new StiDataColumn(string.Empty, type));
        }
        #endregion
    }
}
