/*
 * Holds a style's old and new names as a mutable pair, both set by the constructor.
 */
namespace ObtaFen.Styles
{
    internal sealed class StiStyleDesignerChangeName
    {
        public string OldName { get; set; }

        public string NewName { get; set; }

        public StiStyleDesignerChangeName(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }
    }
}
