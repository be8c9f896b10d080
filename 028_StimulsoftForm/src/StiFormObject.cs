using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form;

/// <summary>
/// Represents base class for every form library object. 
/// </summary>
public abstract class StiFormObject :
    IStiSerializable,
    ICloneable
{
    #region Protected Consts
    protected static readonly string TypeIdPropertyName = "Type";
    #endregion
    #region IStiSerializable
    /// <summary>
    /// Saves <see cref="StiFormObject"/> to a specified serialized object.
    /// </summary>
    /// <param name="objectToSaveInto">Specified object.</param>
    public virtual void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
    {
        // The type id is written first so LoadAsBase can pick the concrete type before loading the
        // rest.
        objectToSaveInto.WriteTypeId(TypeIdPropertyName, StiTypeIdResolver.GetIdFromType(GetType()));
    }

    /// <summary>
    /// Loads <see cref="StiFormObject"/> from a specified serialized object.
    /// </summary>
    /// <param name="objectToLoadFrom">Specified object.</param>
    public virtual void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
    {
    }
    #endregion

    #region ICloneable
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>Cloned object.</returns>
    public virtual object Clone()
    {
        // A shallow copy; reference fields are shared with the original unless an override copies
        // them.
        return MemberwiseClone();
    }
    #endregion

    #region Static serialization helpers
    /// <summary>
    /// The concrete type comes from the stored type id, so the result may be any subclass of TBase.
    /// </summary>
    public static TBase LoadAsBase<TBase>(IStiSerializedObject serializedObject)
        where TBase : StiFormObject
    {
        string typeId = serializedObject.ReadTypeId(TypeIdPropertyName);
        Type type = StiTypeIdResolver.GetTypeFromId(typeId);

        // The type needs a parameterless constructor, which may be non-public; a type not derived
        // from TBase fails the cast.
        var ret = (TBase)Activator.CreateInstance(type, nonPublic: true);
        ret.LoadFromSerializedObject(serializedObject);

        return ret;
    }

    /// <summary>
    /// Ignores the stored type id and always creates exactly TSpecific.
    /// </summary>
    internal static TSpecific LoadAsSpecific<TSpecific>(IStiSerializedObject serializedObject)
        where TSpecific : StiFormObject
    {
        var ret = (TSpecific)Activator.CreateInstance(typeof(TSpecific), nonPublic: true);
        ret.LoadFromSerializedObject(serializedObject);
        return ret;
    }
    #endregion
}
