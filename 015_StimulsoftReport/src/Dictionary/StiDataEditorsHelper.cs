using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Gives the designer's dialogs of the connections. They live in the designer assembly, so they are found by name.
    /// </summary>
    public static class StiDataEditorsHelper
    {
        #region Consts
        private const string EditorsTypeName = "Stimulsoft.Report.Dictionary.Design.StiDataEditors, Stimulsoft.Report.Design";
        #endregion

        #region Fields
        private static IStiDataEditors editors;
        #endregion

        #region Methods
        /// <summary>
        /// Throws when the designer assembly cannot be found.
        /// </summary>
        public static IStiDataEditors Get()
        {
            return editors ?? (editors = (IStiDataEditors)Activator.CreateInstance(Type.GetType(EditorsTypeName, true)));
        }
        #endregion
    }
}
