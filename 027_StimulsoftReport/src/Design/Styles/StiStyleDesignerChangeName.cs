/*
 * Holds an old and a new style name, set together by the constructor and both writable afterward.
 */
namespace Stimulsoft.Report.Design.Styles
{
    public sealed class StiStyleDesignerChangeName
    {
        #region Properties
        public string OldName { get; set; }

        public string NewName { get; set; }
        #endregion

        #region Methods
        public StiStyleDesignerChangeName(string oldName, string newName)
        {
            this.OldName = oldName;
            this.NewName = newName;
        }
        #endregion
    }
}
