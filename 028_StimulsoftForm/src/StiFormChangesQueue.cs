using Stimulsoft.Form.Items;

namespace Stimulsoft.Form;

/// <summary>
/// Represents a queue of form item changes.
/// </summary>
internal sealed class StiFormChangesQueue
{
    #region Private Fields
    private readonly List<StiFormItem> changes = [];
    #endregion

    /// <summary>
    /// Gets number of changes in the queue.
    /// </summary>
    internal int Count => changes.Count;

    /// <summary>
    /// This is the live list, not a copy; changes made through it alter the queue.
    /// </summary>
    internal List<StiFormItem> ChangedItems => changes;

    internal void Add(StiFormItem changedItem)
    {
        // An item already queued is not added again, so it keeps its original position.
        if (!changes.Contains(changedItem))
            changes.Add(changedItem);
    }

    /// <summary>
    /// Changes come out newest first (last added is returned first), and each is removed as it is
    /// taken.
    /// </summary>
    public bool TryGetNextChange(out StiFormItem nextChange)
    {
        if (changes.Count == 0)
        {
            nextChange = null;

            return false;
        }

        nextChange = changes[changes.Count - 1];
        changes.RemoveAt(changes.Count - 1);

        return true;
    }

    /// <summary>
    /// Clears this change queue.
    /// </summary>
    internal void ClearChanges()
    {
        changes.Clear();
    }
}
