namespace PRIRONOR.ValueMap.EnumConverting
{
    /// <summary>
    /// Converts the values of an enum to their names and back.
    /// </summary>
    public interface IEnumConverter<T> where T : struct
    {
        string ConvertToString(T value);

        bool TryConvertToEnum(string text, out T value);
    }
}
