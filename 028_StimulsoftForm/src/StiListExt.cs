using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Stimulsoft.Form;

/// <summary>
/// List helpers of the form library.
/// </summary>
internal static class StiListExt
{
    /// <summary>
    /// A new list with a clone of each item that can be cloned (the others are shared).
    /// </summary>
    internal static List<T> CloneList<T>(this List<T> list)
    {
        var result = new List<T>(list.Count);
        foreach (var item in list)
            result.Add(item is ICloneable cloneable ? (T)cloneable.Clone() : item);

        return result;
    }

    /// <summary>
    /// Brings the list to the given count: new items (made from their index) are added at the end, the
    /// items past the count are removed.
    /// </summary>
    internal static void AdjustListSize<T>(this List<T> list, int count, Func<int, T> createItem)
    {
        if (list.Count > count)
            list.RemoveRange(count, list.Count - count);

        while (list.Count < count)
            list.Add(createItem(list.Count));
    }

    /// <summary>
    /// A read-only view of the list.
    /// </summary>
    internal static ReadOnlyCollection<T> AsReadOnly<T>(this IList<T> list)
    {
        return new ReadOnlyCollection<T>(list);
    }
}
