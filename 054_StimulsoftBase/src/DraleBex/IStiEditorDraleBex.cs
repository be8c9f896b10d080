/*
 * The base of the editor interfaces that extend it; ApplyValue hands the editor a text value.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiEditorDraleBex
    {
        void ApplyValue(string text);
    }
}
