namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;
using System.Collections.Generic;

/// <summary>
/// Keeps the registered items of type TItem. An item's value is set from the entry under its full
/// name, when there is one, and put into the output under that name.
/// </summary>
internal abstract class StiNamedItemValueSubsystem<TItem> : IStiNamedItemValueSubsystem
    where TItem : StiFormItem
{
    private readonly List<TItem> items = [];

    #region IStiNamedItemValueSubsystem

    public void Register(StiFormItem item)
    {
        if (item is TItem specificItem)
            this.items.Add(specificItem);
    }

    public void Forget(StiFormItem item)
    {
        if (item is TItem specificItem)
            this.items.Remove(specificItem);
    }

    public void SetNamedValuesFrom(Dictionary<string, object> nameValueDictionary)
    {
        foreach (var item in this.items)
        {
            if (nameValueDictionary.TryGetValue(item.GetFullName(), out var value))
                TrySetValue(item, value);
        }
    }

    public void PutNamedValuesInto(Dictionary<string, object> nameValueDictionary)
    {
        foreach (var item in this.items)
            nameValueDictionary[item.GetFullName()] = GetValue(item);
    }

    #endregion

    private protected abstract void TrySetValue(TItem item, object valueToSet);

    private protected abstract object GetValue(TItem item);
}
