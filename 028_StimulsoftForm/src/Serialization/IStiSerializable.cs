/*
 * Save and load pair implemented by StiFormObject and every subclass.
 */
namespace Stimulsoft.Form.Serialization
{
    public interface IStiSerializable
    {
        void SaveToSerializedObject(IStiSerializedObject objectToSaveInto);

        void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom);
    }
}
